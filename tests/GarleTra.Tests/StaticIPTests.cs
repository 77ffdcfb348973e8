/*
 * Checks the change-IP window that the main window's auto IP button opens. Each miner process is
 * sent SIGUSR1 to make it send an IP report, and the window then rejects a bad mask, asks before
 * moving the miner, or moves it automatically. Each test waits for the window's next-IP box to
 * advance by one per moved miner. It then checks the result rows, a listener on port 80 at the new
 * address, and the ip the miner itself records through Farm.State. The last test also reads the
 * next address and auto flag through a fresh CustConf after the window closes.
 */
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GarleTra.Tests
{
    // Static IP on IP Report: Form_changeIP opened from the main window, SendARP's stand-in
    public class StaticIPTests
    {
        /// <summary>
        /// The main window must be shown before the click. Single throws if the click opened no
        /// Form_changeIP or more than one, which fails the test at once.
        /// </summary>
        private static Form OpenChangeIP()
        {
            Form_main main = Program.CreateMainWindow();
            main.Show();
            Farm.Click(main, "button_IPAuto");
            return Application.OpenForms.OfType<Form_changeIP>().Single();
        }

        // the miner's IP Report button
        private static void IpReport(Process miner)
        {
            // Runs the external kill command to send SIGUSR1 to the miner process and waits for
            // that command to exit, so the signal is out before the caller starts waiting on the
            // window.
            Process.Start("kill", "-USR1 " + miner.Id).WaitForExit();
        }

        [Fact]
        public void A_report_asks_then_moves_the_miner_to_the_next_address()
        {
            using (var farm = new Farm("ChgIP_Next", "127.0.16.50"))
            {
                Process miner = farm.StartMiner("127.0.16.2", "Simba");
                Process other = farm.StartMiner("127.0.16.3", "B2T");
                Form chg = OpenChangeIP();
                // The mask has a non-numeric octet, so with auto-change on, the report is met by
                // the wrong-mask message. The handler captures that message instead of letting it
                // block.
                Farm.Find<TextBox>(chg, "textBox_mask").Text = "255.255.x.0";
                Farm.Find<CheckBox>(chg, "checkBox_autochange").Checked = true;
                string said = null;
                Farm.AnswerMessage(text => said = text);
                IpReport(other);
                Farm.WaitFor(() => said != null);
                Assert.Equal(Farm.Ch("res_msg_inputwrongmask"), said);

                Farm.Find<TextBox>(chg, "textBox_mask").Text = "255.0.0.0";
                Farm.Find<CheckBox>(chg, "checkBox_autochange").Checked = false;
                // With a valid mask and auto-change off, the window asks before moving the miner.
                // The Yes answer lets the move go ahead, and said is overwritten with the question
                // text.
                Farm.AnswerMessage(text => said = text, DialogResult.Yes);
                IpReport(miner);
                // The next-IP box reads one above the configured start, in the last octet, only
                // once the change has been taken, so waiting on it marks the end of the move.
                Farm.WaitFor(() => Farm.Find<TextBox>(chg, "textBox_nextIP").Text == "127.0.16.51");

                Assert.Equal(Farm.Ch("res_msg_chgIP_1") + "127.0.16.2" + Farm.Ch("res_msg_chgIP_2") + "127.0.16.50", said);
                Assert.Equal(Farm.Ch("res_s_complate"), Farm.Find<ListView>(chg, "listView_IPchanged").Items[0].SubItems[2].Text);
                // The window's update and the miner answering at its new address are awaited
                // separately, the latter for up to five seconds, before the miner's own state is
                // read.
                Farm.WaitFor(() => Farm.Listening("127.0.16.50", 80), 5000);
                Assert.Equal("127.0.16.50", farm.State("127.0.16.2")["ip"]);
            }
        }

        [Fact]
        public void Two_reports_close_together_move_the_miners_one_after_the_other()
        {
            using (var farm = new Farm("ChgIP_Next", "127.0.18.50", "ChgIP_Auto", "True"))
            {
                Process first = farm.StartMiner("127.0.18.2", "Simba");
                Process second = farm.StartMiner("127.0.18.3", "B2T");
                Form chg = OpenChangeIP();
                IpReport(first);
                IpReport(second);
                // Each of the two back-to-back reports takes one address. The box therefore ends
                // two above the configured start, and the listing holds two completed rows.
                Farm.WaitFor(() => Farm.Find<TextBox>(chg, "textBox_nextIP").Text == "127.0.18.52");

                var rows = Farm.Find<ListView>(chg, "listView_IPchanged").Items.Cast<ListViewItem>();
                Assert.Equal(new[] { Farm.Ch("res_s_complate"), Farm.Ch("res_s_complate") }, rows.Select(r => r.SubItems[2].Text));
                Farm.WaitFor(() => Farm.Listening("127.0.18.50", 80) && Farm.Listening("127.0.18.51", 80), 5000);
                // Which miner receives which address is not fixed, so the recorded addresses are
                // sorted before they are compared.
                Assert.Equal(new[] { "127.0.18.50", "127.0.18.51" }, new[] { "127.0.18.2", "127.0.18.3" }.Select(ip => (string)farm.State(ip)["ip"]).OrderBy(ip => ip));
            }
        }

        [Fact]
        public void With_auto_on_a_taken_address_is_passed_over_and_closing_keeps_the_fields()
        {
            using (var farm = new Farm("ChgIP_Next", "127.0.17.50", "ChgIP_Auto", "True"))
            {
                // A miner already holds the configured next address, so with auto on it is passed
                // over. The moved miner gets the address one higher, and the box ends two above
                // the start.
                farm.StartMiner("127.0.17.50", "Pumbaa");
                Process miner = farm.StartMiner("127.0.17.2", "B2T");
                Form chg = OpenChangeIP();
                IpReport(miner);
                Farm.WaitFor(() => Farm.Find<TextBox>(chg, "textBox_nextIP").Text == "127.0.17.52");

                Farm.WaitFor(() => Farm.Listening("127.0.17.51", 80), 5000);
                Assert.Equal("127.0.17.51", farm.State("127.0.17.2")["ip"]);
                chg.Close();
                // The fresh CustConf is built after Close, so these asserts check that the
                // window's next address and auto flag outlive the window.
                var cf = new CustConf(new LogFile());
                Assert.Equal("127.0.17.52", cf.chgip_next);
                Assert.True(cf.chgip_auto);
            }
        }
    }
}
