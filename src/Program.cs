/*
 * Starts a Windows Forms application by building its objects in dependency order and running the
 * main form that CreateMainWindow returns. The same configuration, shared data and log object are
 * handed to the detector, controller, server and form.
 */
using System;
using System.Windows.Forms;

namespace GarleTra
{
    public static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // This must run before any window is created, because WinForms throws once a control
            // exists.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateMainWindow());
        }

        // 按各部分的依赖关系创建程序对象，返回主界面
        public static Form_main CreateMainWindow()
        {
            LogFile debugfile = new LogFile();
            CustConf custconf = new CustConf(debugfile);
            // The log is created before CustConf so configuration can use it, but it is enabled
            // only after the settings are loaded.
            debugfile.SetEnable(custconf.logfileenable);

            ShareData shdata = new ShareData(custconf.language);
            MinerDetector mdetector = new MinerDetector(custconf, shdata, debugfile);
            MinerControl mctrl = new MinerControl(custconf, shdata, debugfile);
            ComServer comserver = new ComServer(custconf, shdata, debugfile);

            return new Form_main(custconf, shdata, debugfile, mdetector, mctrl, comserver);
        }
    }
}
