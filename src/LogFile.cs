/*
 * Appends timestamped debug lines to a log file in a "debug" folder under the current working
 * directory. The constructor names the file from the start time, creates the folder if needed,
 * writes a version header and switches logging on. The path, name and enable flag are static, so
 * all instances and the static writer share one file and one switch. The instance writers format a
 * line and pass it to write2file, while excepstaticwrite formats and writes by itself.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace GarleTra
{
    // Debug文件，用于记录代码执行情况，出现异常时方便排查
    public class LogFile
    {
        /// <summary>
        /// Shared by every instance; constructing another LogFile replaces them, so later writes
        /// from any instance go to the newest file.
        /// </summary>
        private static string logpath, logname;
        private static string EXCEPT = "<Exception>";
        private static bool enable;

        // 初始化Debug文件：新建日志文件夹，记录程序版本号
        public LogFile()
        {
            logpath = Path.Combine(Directory.GetCurrentDirectory(), "debug") + Path.DirectorySeparatorChar;

            // The name has one-second resolution, so two instances built within the same second
            // get the same file name.
            logname = "appLog-" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".log";

            DirectoryInfo info = new DirectoryInfo(logpath);
            if (!info.Exists) info.Create();

            System.Diagnostics.FileVersionInfo fvi =
                System.Diagnostics.FileVersionInfo.GetVersionInfo(
                    System.Reflection.Assembly.GetExecutingAssembly().Location);

            // WriteAllText overwrites any existing file, so a same-second second instance resets
            // the log to just the header.
            File.WriteAllText(logpath + logname, "RalveMex Version : " + fvi.ToString() + "\n\n");

            enable = true;
        }

        private void write2file(string str)
        {
            if (!enable)
                return;
            // Locks on the current name string so that concurrent writers append one line at a
            // time.
            lock (logname)
            {
                try
                {
                    // Append mode; the file is opened and closed for every line, so each line is
                    // on disk once this returns.
                    using (StreamWriter sw = new StreamWriter(logpath + logname, true))
                    {
                        sw.WriteLine(str);
                    }
                }
                catch (Exception e)
                {
                    // A failed write is reported in a message box and the line is dropped; the
                    // exception does not propagate.
                    MessageBox.Show("写入debug文件出错！Error while writing the debug file! " + e.Message + "\n 请在\"设置\"界面中关闭\"记录Debug信息\"\nPlease disable \"Enable debug\" in the Setting page",
                        "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        public void writeline(string log)
        {
            string logLine;
            // 添加时间记录
            logLine = "[" + DateTime.Now.ToString("HH:mm:ss.fff") + "] " + log;

            write2file(logLine);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void exceptionwrite(string log,
                                    [CallerFilePath] string filePath = "",
                                    [CallerMemberName] string callerMethod = "",
                                    [CallerLineNumber] int linenum = 0)
        {
            // The caller attributes are filled in by the compiler when omitted, giving for example
            // "[10:15:30.250] <Exception>Main.cs@42-Load() : msg".
            string logLine;
            // 添加时间记录
            logLine = "[" + DateTime.Now.ToString("HH:mm:ss.fff") + "] " + EXCEPT + Path.GetFileName(filePath) + "@" + linenum + "-" + callerMethod + "() : " + log;

            write2file(logLine);
        }
        
        public void SetEnable(bool en)
        {
            // After SetEnable(false), every writer returns at once until this is called with true
            // or a new LogFile is constructed.
            enable = en;
        }

        public static void excepstaticwrite(string log,
                                            [CallerFilePath] string filePath = "",
                                            [CallerMemberName] string callerMethod = "",
                                            [CallerLineNumber] int linenum = 0)
        {
            string logLine;
            // 添加时间记录
            logLine = "[" + DateTime.Now.ToString("HH:mm:ss.fff") + "] " + EXCEPT + Path.GetFileName(filePath) + "@" + linenum + "-" + callerMethod + "() : " + log;

            // If no LogFile has been constructed, enable is still false, so this returns before
            // the null logname is used.
            if (!enable)
                return;
            try
            {
                lock (logname)
                {
                    using (StreamWriter sw = new StreamWriter(logpath + logname, true))
                    {
                        sw.WriteLine(logLine);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("写入debug文件出错！Error while writing the debug file! " + e.Message + "\n 请在\"设置\"界面中关闭\"记录Debug信息\"\nPlease disable \"Enable debug\" in the Setting page",
                    "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }
    }
}
