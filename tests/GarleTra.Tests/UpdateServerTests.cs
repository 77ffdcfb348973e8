/*
 * Runs nginx with a test configuration as a local update server on port 8099, then checks firmware
 * downloads and the new-version check through ComServer and the download windows. UpdateServer
 * writes each named file under the farm directory's update/www/pub tree, filled with
 * Content(name). It starts nginx and stops it on Dispose, waiting in each case for the port to
 * open or close. The tests compare downloaded bytes with Content of the same name and read the
 * type and file lists a window builds from the listing. They also cancel a running download from
 * the main window and parse links and versions with ComServer.FindItem.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GarleTra.Tests
{
    // The update server's stand-in (stubs/nginx.conf) on 127.0.0.1:8099, serving <dir>/www
    public class UpdateServer : IDisposable
    {
        /// <summary>
        /// The update directory path, always ending with a separator. It is given to nginx as its
        /// -p prefix, so relative paths in the configuration resolve inside this test's own farm
        /// directory.
        /// </summary>
        private readonly string prefix;

        public UpdateServer(Farm farm, params string[] files)
        {
            prefix = Path.Combine(farm.Dir, "update") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Path.Combine(prefix, "tmp"));
            foreach (string f in files)
            {
                string path = Path.Combine(prefix, "www", "pub", f);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // A name ending in a slash only creates its folder. In the first download test,
                // the empty folder and the program-version folder are both absent from the type
                // list the window shows.
                if (!f.EndsWith("/"))
                    File.WriteAllBytes(path, Content(f));
            }
            Nginx("");
            // Launching nginx does not by itself mean the port is open, so the constructor waits
            // up to ten seconds for it to listen before any test uses the server.
            Farm.WaitFor(() => Farm.Listening("127.0.0.1", 8099), 10000);
        }

        /// <summary>
        /// Gives the same bytes for the same name, because the random generator is seeded with the
        /// name's length. A 25-character name gives 1000 + 25 × 997 = 25925 bytes, and any other
        /// name of that length gives identical content.
        /// </summary>
        public static byte[] Content(string name)
        {
            byte[] data = new byte[1000 + name.Length * 997];
            new Random(name.Length).NextBytes(data);
            return data;
        }

        /// <summary>
        /// Each call runs nginx with the same prefix and configuration plus args: empty args start
        /// the server, and "-s stop" signals the running one. WaitForExit waits only for that
        /// command.
        /// </summary>
        private void Nginx(string args)
        {
            Process.Start(new ProcessStartInfo("nginx", "-p \"" + prefix + "\" -c \"" + Path.Combine(Farm.Root, "stubs", "nginx.conf") + "\" " + args) { UseShellExecute = false }).WaitForExit();
        }

        /// <summary>
        /// Waits until the port stops listening, so the next test's server can bind it again.
        /// </summary>
        public void Dispose()
        {
            Nginx("-s stop");
            Farm.WaitFor(() => !Farm.Listening("127.0.0.1", 8099), 10000);
        }
    }

    // Firmware download and the new-version check, through ComServer as the program calls it
    public class UpdateServerTests
    {
        /// <summary>
        /// Builds a fresh LogFile, CustConf and ShareData and hands them back through out
        /// parameters. A test can then pass them to a window and afterwards read what the window
        /// left in sd.
        /// </summary>
        private static ComServer Server(out ShareData sd, out CustConf cf, out LogFile df)
        {
            df = new LogFile();
            cf = new CustConf(df);
            sd = new ShareData(0);
            new MinerDetector(cf, sd, df);
            return new ComServer(cf, sd, df);
        }

        [Fact]
        public void The_download_window_lists_each_type_and_a_chosen_file_is_downloaded()
        {
            using (var farm = new Farm())
            using (new UpdateServer(farm, "Simba_rom/Simba_fw_1.tar.gz", "Simba_rom/Simba_fw_2.tar.gz", "B2T_sdrecovery/B2T_sd.img", "Pumbaa_rom/", "GarleTra/GarleTra_v1.0.0.exe"))
            {
                ShareData sd; CustConf cf; LogFile df;
                ComServer cs = Server(out sd, out cf, out df);
                var fd = new Form_fwdownload(cf, sd, df, cs);
                fd.Show();
                var types = Farm.Find<ComboBox>(fd, "comboBox_miner");
                // The type list fills only after the window is shown, so the test waits for a
                // first entry before comparing the list.
                Farm.WaitFor(() => types.Items.Count > 0);
                Assert.Equal(new[] { "B2T" + Farm.Ch("res_s_sdr") + "/", "Simba" + Farm.Ch("res_s_fw") + "/" }, types.Items.Cast<string>());
                Farm.Click(fd, "button_ok");
                // Pressing OK with no type chosen leaves the window open with the select-firmware
                // message.
                Assert.Equal(Farm.Ch("res_msg_selectfwidle"), Farm.Find<Label>(fd, "label_fd_message").Text);

                // Selecting a type fills the file list with that folder's files. Switching back to
                // the first type and its first file makes the download that follows the disk
                // image.
                types.SelectedIndex = 1;
                Assert.Equal(new[] { "Simba_fw_1.tar.gz", "Simba_fw_2.tar.gz" }, Farm.Find<ComboBox>(fd, "comboBox_filename").Items.Cast<string>());
                types.SelectedIndex = 0;
                Farm.Find<ComboBox>(fd, "comboBox_filename").SelectedIndex = 0;
                Farm.Click(fd, "button_ok");
                var progress = new List<int>();
                // off the UI thread, as the main window runs it
                Assert.True(System.Threading.Tasks.Task.Run(() => cs.FwDownLoad(sd.fwtype, sd.filename, farm.Dir + Path.DirectorySeparatorChar, (ok, per) => progress.Add(ok ? per : -1))).Result);

                Assert.Contains(101, progress);
                // The file is saved directly under the chosen directory with its bare name, not
                // its folder path.
                Assert.Equal(UpdateServer.Content("B2T_sdrecovery/B2T_sd.img"), File.ReadAllBytes(Path.Combine(farm.Dir, "B2T_sd.img")));
            }
        }

        [Fact]
        public void Closing_the_download_window_before_the_server_answers_is_harmless()
        {
            using (var farm = new Farm("UpdateServer", "http://127.0.18.9/pub/"))
            {
                // The listing reply is held back by the one-second delay noted below, so it
                // arrives after the window has been closed.
                farm.Answer("127.0.18.9", 80, "HTTP/1.0 200 OK\r\n\r\n<a href=\"Simba_rom/\">Simba_rom/</a>", 1000);
                Form_main main = Program.CreateMainWindow();
                main.Show();
                // The dialog handler closes the download window as soon as it appears. The test
                // passes only if Farm.Unhandled yields null over the three seconds after the
                // click.
                Farm.OnDialog(fd => fd.Close());
                // the server answers a second after the window is gone
                Assert.Null(Farm.Unhandled(() => Farm.Click(main, "button_download"), 3000));
            }
        }

        [Fact]
        public void Pressing_download_again_while_it_runs_cancels_it()
        {
            using (var farm = new Farm())
            using (new UpdateServer(farm, "Simba_rom/"))
            {
                // eight seconds from the stand-in
                File.WriteAllBytes(Path.Combine(farm.Dir, "update", "www", "pub", "Simba_rom", "Simba_big.tar.gz"), new byte[8000000]);
                Form_main main = Program.CreateMainWindow();
                main.Show();
                // The handler picks the first type and file, then sets up a second handler for the
                // folder browser before pressing OK, because OK is what opens it.
                Farm.OnDialog(fd =>
                {
                    var types = Farm.Find<ComboBox>(fd, "comboBox_miner");
                    Farm.WaitFor(() => types.Items.Count > 0);
                    types.SelectedIndex = 0;
                    Farm.Find<ComboBox>(fd, "comboBox_filename").SelectedIndex = 0;
                    // Mono's FolderBrowserDialog shows a form whose owner is the dialog
                    Farm.OnDialog(folder =>
                    {
                        ((FolderBrowserDialog)folder.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(folder)).SelectedPath = farm.Dir;
                        // The path is set on the FolderBrowserDialog reached through the form's
                        // private owner field, then the form is closed with OK so the farm
                        // directory is used as the target.
                        folder.DialogResult = DialogResult.OK;
                    });
                    Farm.Click(fd, "button_ok");
                });
                Farm.Click(main, "button_download");
                var button = Farm.Find<Button>(main, "button_download");
                var label = Farm.Find<Label>(main, "label_scanresult");
                // While a download runs, the main window's download button reads as cancel, and
                // pressing it again is what cancels.
                Assert.Equal(Farm.Ch("string_button_cancel"), button.Text);
                Farm.WaitFor(() => label.Text.StartsWith(Farm.Ch("res_msg_fwdownloading")));

                button.PerformClick();
                Farm.WaitFor(() => button.Text == Farm.Ch("string_button_download"), 3000);
                Farm.WaitFor(() => label.Text == Farm.Ch("res_msg_fwdownloadfail"), 1000);
                string file = Path.Combine(farm.Dir, "Simba_big.tar.gz");
                // A partial file may remain after the cancel. The test fails only if the whole
                // 8,000,000 bytes arrived.
                Assert.False(File.Exists(file) && new FileInfo(file).Length == 8000000);
            }
        }

        [Fact]
        public void Without_the_server_the_download_window_says_it_cannot_connect()
        {
            using (new Farm())
            {
                ShareData sd; CustConf cf; LogFile df;
                ComServer cs = Server(out sd, out cf, out df);
                var fd = new Form_fwdownload(cf, sd, df, cs);
                fd.Show();
                var message = Farm.Find<Label>(fd, "label_fd_message");
                // No server is started here, so the listing request fails and the label is
                // expected to show the cannot-connect message.
                Farm.WaitFor(() => message.Text == Farm.Ch("res_msg_canNOTcnectserver"));
            }
        }

        [Fact]
        public void At_start_a_newer_version_is_asked_for_and_downloaded_on_yes()
        {
            using (var farm = new Farm())
            using (new UpdateServer(farm, "GarleTra/GarleTra_v0.9.exe", "GarleTra/GarleTra_v9.1.2.exe", "GarleTra/GarleTra_v9.1.exe"))
            {
                string asked = null, told = null;
                // The first handler records the question, answers Yes, and sets up a second
                // handler for the completion notice, so both texts are caught in order.
                Farm.AnswerMessage(text => { asked = text; Farm.AnswerMessage(done => told = done); }, DialogResult.Yes);
                Program.CreateMainWindow().Show();
                Farm.WaitFor(() => told != null);

                // Of 0.9, 9.1 and 9.1.2, System.Version ranks 9.1.2 highest, since 9.1 has no
                // build part and compares below 9.1.2. That is why only this file is offered and
                // downloaded.
                Assert.Equal("GarleTra_v9.1.2.exe\n" + Farm.Ch("res_msg_asknewversion"), asked);
                Assert.Equal("GarleTra_v9.1.2.exe" + Farm.Ch("res_msg_dwload_to") + farm.Dir + Path.DirectorySeparatorChar, told);
                Assert.Equal(UpdateServer.Content("GarleTra/GarleTra_v9.1.2.exe"), File.ReadAllBytes(Path.Combine(farm.Dir, "GarleTra_v9.1.2.exe")));
            }
        }

        [Fact]
        public void An_equal_or_older_version_asks_nothing()
        {
            using (var farm = new Farm())
            using (new UpdateServer(farm, "GarleTra/GarleTra_v0.9.exe", "GarleTra/GarleTra_v1.0.0.exe"))
            {
                ShareData sd; CustConf cf; LogFile df;
                ComServer cs = Server(out sd, out cf, out df);
                bool asked = false;
                // The callback only sets a flag. Nothing signals that the check has finished, so
                // the test can only sleep two seconds and then require that the callback never
                // ran.
                cs.checkAppNewVersion((ret, message) => asked = true, typeof(Program).Assembly.GetName().Version);
                System.Threading.Thread.Sleep(2000);
                Assert.False(asked);
            }
        }

        [Fact]
        public void Links_and_versions_are_read_from_a_listing()
        {
            using (new Farm())
            {
                ShareData sd; CustConf cf; LogFile df;
                ComServer cs = Server(out sd, out cf, out df);
                // The three anchors give three LinkItems in listing order. The text after the
                // version-bearing link's closing tag does not appear in its Text. Its v1.2.3 part
                // becomes appver 1.2.3, and a name with no version part gets 0.0.0.
                List<ComServer.LinkItem> links = cs.FindItem("<pre><a href=\"../\">../</a>\n<a href=\"GarleTra_v1.2.3.exe\">GarleTra_v1.2.3.exe</a>   11-Dec-2026\n<a href=\"GarleTra.exe\">GarleTra.exe</a></pre>");
                Assert.Equal(new[] { "../", "GarleTra_v1.2.3.exe", "GarleTra.exe" }, links.Select(l => l.Href));
                Assert.Equal("GarleTra_v1.2.3.exe", links[1].Text);
                Assert.Equal(new Version(1, 2, 3), links[1].appver);
                Assert.Equal(new Version(0, 0, 0), links[2].appver);
            }
        }
    }
}
