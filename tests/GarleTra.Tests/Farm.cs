using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarleTra.Tests
{
    // A working folder with its garletra.config (all addresses on 127.0.0.0/8) made the current
    // directory, and the stand-in miners started in it.
    public class Farm : IDisposable
    {
        /// <summary>
        /// Resolved once per test run. Every Farm uses it to find stubs/miner.py.
        /// </summary>
        public static readonly string Root = FindRoot();
        public readonly string Dir;
        private readonly string olddir = Environment.CurrentDirectory;
        private readonly SynchronizationContext oldcontext = SynchronizationContext.Current;
        private readonly List<Process> miners = new List<Process>();
        private readonly List<TcpListener> listeners = new List<TcpListener>();

        public Farm(params string[] settings)
        {
            // Each Farm gets a new GUID-named folder, so files left by one test never reach
            // another.
            Dir = Path.Combine(Path.GetTempPath(), "garletra-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            // Every address is on loopback. IPRange is empty, so there is no range to scan unless
            // a test passes one.
            var conf = new Dictionary<string, string> { { "IPRange", "" }, { "ChgIP_Next", "127.0.0.50" }, { "ScanTimeOut", "20" }, { "UpdateServer", "http://127.0.0.1:8099/pub/" } };
            // Settings are read as key, value pairs and override the defaults with the same key.
            // An odd last key is ignored.
            for (int i = 0; i + 1 < settings.Length; i += 2)
                conf[settings[i]] = settings[i + 1];
            // Keys and values go into the XML as written. Settings must hold no quotes, ampersands
            // or angle brackets.
            File.WriteAllText(Path.Combine(Dir, "garletra.config"), "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<configuration><appSettings>\n"
                + string.Concat(conf.Select(kv => "<add key=\"" + kv.Key + "\" value=\"" + kv.Value + "\" />\n")) + "</appSettings></configuration>\n");
            // Made current so files the program opens by relative path stay in Dir, which Dispose
            // deletes.
            Environment.CurrentDirectory = Dir;
            // the forms' awaits come back to this thread, as in the program's message loop
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        private static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs one folder at a time. If no ancestor holds stubs/miner.py, GetDirectoryName
            // returns null at the root and Path.Combine throws.
            while (!File.Exists(Path.Combine(dir, "stubs", "miner.py")))
                dir = Path.GetDirectoryName(dir);
            return dir;
        }

        // starts a stand-in miner and waits until its web page answers
        public Process StartMiner(string ip, string type, params string[] args)
        {
            // python3 must be on PATH. Paths are quoted for spaces, but args are joined unquoted.
            var p = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", "miner.py") + "\" --ip " + ip + " --type " + type
                + " --dir \"" + MinerDir(ip) + "\" " + string.Join(" ", args)) { UseShellExecute = false });
            // Added before the wait, so Dispose kills the process even if the wait times out.
            miners.Add(p);
            // The miner counts as up once port 80 on its own IP accepts a connection. After 10 s
            // this throws TimeoutException.
            WaitFor(() => Listening(ip, 80), 10000);
            return p;
        }

        // a device at ip:port that answers every connection with the same bytes, once it has read the request
        // and waited delay ms
        public void Answer(string ip, int port, string reply, int delay = 0)
        {
            var listener = new TcpListener(System.Net.IPAddress.Parse(ip), port);
            // Kept so Dispose can Stop it. That makes AcceptTcpClient throw SocketException, which
            // ends the thread below.
            listener.Start();
            listeners.Add(listener);
            new Thread(() =>
            {
                try
                {
                    while (true)
                        using (TcpClient c = listener.AcceptTcpClient())
                        {
                            // A single read of up to 64 KiB, never parsed. A request split over
                            // packets is answered after its first part.
                            c.GetStream().Read(new byte[65536], 0, 65536);
                            Thread.Sleep(delay);
                            byte[] bytes = System.Text.Encoding.UTF8.GetBytes(reply);
                            c.GetStream().Write(bytes, 0, bytes.Length);
                        }
                }
                catch (SocketException)
                {
                }
            }) { IsBackground = true }.Start();
        }

        public string MinerDir(string ip)
        {
            return Path.Combine(Dir, "miner-" + ip);
        }

        // the stand-in's state.json
        public Dictionary<string, object> State(string ip)
        {
            return new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(File.ReadAllText(Path.Combine(MinerDir(ip), "state.json")));
        }

        public static bool Listening(string ip, int port)
        {
            try
            {
                using (var c = new TcpClient())
                {
                    // A completed connect only proves something listens. The connection is closed
                    // at once.
                    c.Connect(ip, port);
                    return true;
                }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        // waits, keeping the forms' messages going
        public static void WaitFor(Func<bool> done, int ms = 30000)
        {
            var sw = Stopwatch.StartNew();
            while (!done())
            {
                // Checked only between polls, so a slow done() can run past ms.
                if (sw.ElapsedMilliseconds > ms)
                    throw new TimeoutException();
                // Pumps messages so continuations posted to the WindowsFormsSynchronizationContext
                // run on this thread. Sleeping alone would leave the forms' awaits stuck.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        // what a thread left unhandled (which ends the program) while act ran and for ms after it,
        // the forms' messages kept going
        public static Exception Unhandled(Action act, int ms)
        {
            Exception thrown = null;
            // Only the last unhandled exception is kept.
            UnhandledExceptionEventHandler caught = (s, e) => thrown = (Exception)e.ExceptionObject;
            AppDomain.CurrentDomain.UnhandledException += caught;
            act();
            DateTime settled = DateTime.Now.AddMilliseconds(ms);
            // Waits until ms have passed after act returned, not after it started.
            WaitFor(() => DateTime.Now > settled);
            AppDomain.CurrentDomain.UnhandledException -= caught;
            return thrown;
        }

        // CustConf as Program.CreateMainWindow makes it: its first read on this thread, since Mono's
        // System.Configuration throws when two threads make the first read of garletra.config at once
        public static CustConf Conf(LogFile df)
        {
            var cf = new CustConf(df);
            df.SetEnable(cf.logfileenable);
            return cf;
        }

        // a string of the Chinese resources, the default language
        public static string Ch(string name)
        {
            return new ShareData(0).res_language.GetString(name);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // With several matches, the first one is taken. With none, indexing [0] throws
            // IndexOutOfRangeException.
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
        }

        // acts on the next modal window (dialog or message box) once it is open
        public static void OnDialog(Action<Form> act)
        {
            // A Windows Forms timer ticks on the UI thread and keeps ticking inside a modal loop.
            // So act runs while the Click that opened the dialog has not yet returned. Call this
            // before that Click.
            var t = new System.Windows.Forms.Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                // The newest visible modal form, so a message box raised by a dialog wins over the
                // dialog.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
                if (f != null)
                {
                    // Stopped before act, so a slow act or a nested dialog is not handled twice.
                    t.Stop();
                    act(f);
                }
            };
            t.Start();
        }

        // the text a message box shows, then closes it with the given answer
        public static void AnswerMessage(Action<string> check, DialogResult answer = DialogResult.OK)
        {
            OnDialog(f =>
            {
                // The text is read from a private msgbox_text field when the form has one, and
                // from the caption otherwise.
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                check(text == null ? f.Text : (string)text.GetValue(f));
                // Setting DialogResult on a modal form closes it.
                f.DialogResult = answer;
            });
        }

        public void Dispose()
        {
            // Copied first, because closing a form removes it from OpenForms during the loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                f.Close();
                f.Dispose();
            }
            foreach (TcpListener l in listeners)
                l.Stop();
            foreach (Process p in miners.Where(p => !p.HasExited))
            {
                p.Kill();
                // Waits so the process has let go of its files before Dir is deleted.
                p.WaitForExit();
            }
            // Restored before the delete, since a folder that is the current directory cannot be
            // deleted on Windows.
            Environment.CurrentDirectory = olddir;
            SynchronizationContext.SetSynchronizationContext(oldcontext);
            Directory.Delete(Dir, true);
        }
    }
}
