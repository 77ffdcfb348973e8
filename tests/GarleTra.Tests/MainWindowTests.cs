/*
 * Drives Form_main as Program.CreateMainWindow builds it, inside a Farm whose config supplies IP
 * ranges and options. Controls are found and clicked by name. Scans reach miners that the Farm
 * starts on loopback addresses. A dialog or message box is answered by a handler queued with
 * Farm.OnDialog or AnswerMessage before the click that opens it, because the handler runs from a
 * timer while the modal window waits. Several tests dispose the window and start a new one, to
 * show that a choice was written to garletra.config and is read back.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GarleTra.Tests
{
    // The jobs of the main window, started as Program starts it
    public class MainWindowTests
    {
        /// <summary>
        /// Showing the window and pumping messages once lets its load-time work run before a test
        /// reads any control.
        /// </summary>
        private static Form_main Start()
        {
            Form_main main = Program.CreateMainWindow();
            main.Show();
            Application.DoEvents();
            return main;
        }

        private static ListView Miners(Form main)
        {
            return Farm.Find<ListView>(main, "listView_miner");
        }

        /// <summary>
        /// button_scansp serves as the end-of-scan signal: it is disabled while a scan runs, and
        /// the wait lasts until it is enabled again, up to WaitFor's default of 30 s.
        /// </summary>
        private static void Scan(Form main)
        {
            Farm.Click(main, "button_scan");
            Farm.WaitFor(() => Farm.Find<Button>(main, "button_scansp").Enabled);
        }

        /// <summary>
        /// UI_Language 0 selects the Chinese resources and 1 the English ones. The first column
        /// header is IP in both.
        /// </summary>
        [Theory]
        [InlineData("0", "扫描", "IP段:")]
        [InlineData("1", "Scan", "IP range:")]
        public void Start_opens_in_the_configured_language(string language, string scan, string range)
        {
            using (new Farm("UI_Language", language))
            {
                Form_main main = Start();
                Assert.Equal(scan, Farm.Find<Button>(main, "button_scan").Text);
                Assert.Equal(range, Farm.Find<Label>(main, "label_IP_range").Text);
                Assert.Equal("IP", Miners(main).Columns[0].Text);
            }
        }

        [Fact]
        public void Ip_ranges_are_added_enabled_and_kept_across_starts()
        {
            using (new Farm())
            {
                Form_main main = Start();
                var fields = new Dictionary<string, string> { { "textBox_ipadd_1", "127" }, { "textBox_ipadd_2", "0" }, { "textBox_ipadd_3_head", "4" },
                    { "textBox_ipadd_4_head", "2" }, { "textBox_ipadd_3_tail", "5" }, { "textBox_ipadd_4_tail", "9" }, { "textBox_ipadd_remark", "lab" } };
                foreach (var f in fields)
                    Farm.Find<TextBox>(main, f.Key).Text = f.Value;
                Farm.Click(main, "button_setIP");
                // A new CustConf reads the file itself, so this shows that the click saved the
                // range right away.
                Assert.Equal("true#lab:127.0.4.2~5.9;", new CustConf(new LogFile()).iprange);

                // Adding the same range a second time is refused with a message box. The handler
                // queued before the click records the box's text.
                string said = null;
                Farm.AnswerMessage(text => said = text);
                Farm.Click(main, "button_setIP");
                Assert.Equal(Farm.Ch("res_msg_iprangealreadythere"), said);

                // Unchecking is expected to reach the config with no other action, since the
                // window is disposed and rebuilt right after.
                Farm.Find<CheckedListBox>(main, "checkedListBox_iprange").SetItemChecked(0, false);
                main.Dispose();
                main = Start();
                var ranges = Farm.Find<CheckedListBox>(main, "checkedListBox_iprange");
                Assert.Equal("lab:127.0.4.2~5.9", ranges.Items[0]);
                Assert.False(ranges.GetItemChecked(0));
                // The tail box shows 5 again, so the range entry fields also come back after the
                // restart.
                Assert.Equal("5", Farm.Find<TextBox>(main, "textBox_ipadd_3_tail").Text);
            }
        }

        [Fact]
        public void Scan_lists_the_running_miners_only()
        {
            // Only the first range is enabled. Miners run at .2 and .4 in it and nothing else
            // answers, so exactly these two rows are expected.
            using (var farm = new Farm("IPRange", "true#127.0.5.2~9;false#127.0.6.1~9;"))
            {
                farm.StartMiner("127.0.5.2", "Simba");
                farm.StartMiner("127.0.5.4", "B2T");
                Form_main main = Start();
                Scan(main);
                // Rows are keyed by IP in Name. Sorting keeps the check independent of the order
                // in which the scan finds them.
                Assert.Equal(new[] { "127.0.5.2", "127.0.5.4" }, Miners(main).Items.Cast<ListViewItem>().Select(i => i.Name).OrderBy(ip => ip));
                // SubItems[2] holds the miner type reported for that row.
                Assert.Equal("B2T", Miners(main).Items["127.0.5.4"].SubItems[2].Text);
            }
        }

        [Fact]
        public void Stop_ends_a_running_scan_and_no_range_says_so()
        {
            using (new Farm("IPRange", "true#127.0.7.1~60.254;false#127.0.6.1~9;"))
            {
                Form_main main = Start();
                // A click on button_scan starts a scan, and a second click while it runs stops it.
                // Stopping is given up to 15 s to re-enable button_scansp.
                Farm.Click(main, "button_scan");
                Assert.False(Farm.Find<Button>(main, "button_scansp").Enabled);
                Farm.Click(main, "button_scan");
                Farm.WaitFor(() => Farm.Find<Button>(main, "button_scansp").Enabled, 15000);

                // The second range is already disabled in the config, so unchecking the first
                // leaves no range. The scan click then shows the select-range message instead of
                // scanning.
                Farm.Find<CheckedListBox>(main, "checkedListBox_iprange").SetItemChecked(0, false);
                string said = null;
                Farm.AnswerMessage(text => said = text);
                Farm.Click(main, "button_scan");
                Farm.WaitFor(() => said != null);
                Assert.Equal(Farm.Ch("res_msg_selectIPrange"), said);
            }
        }

        [Fact]
        public void Auto_scan_repeats_until_stopped()
        {
            // AutoScanTime 1 makes repeated scans come soon enough for a miner started after the
            // first pass to appear within WaitFor's 30 s.
            using (var farm = new Farm("IPRange", "true#127.0.8.2~3;", "AutoScanTime", "1"))
            {
                farm.StartMiner("127.0.8.2", "Simba");
                Form_main main = Start();
                Farm.Click(main, "button_autoscan");
                Farm.WaitFor(() => Miners(main).Items.Count == 1);
                // The second miner exists only after the first pass has listed one row, so the
                // second row can only come from a later automatic scan.
                farm.StartMiner("127.0.8.3", "Pumbaa");
                Farm.WaitFor(() => Miners(main).Items.Count == 2);
                // A second click stops auto scan and restores the button's resource caption.
                Farm.Click(main, "button_autoscan");
                Assert.Equal(Farm.Ch("string_button_autoscan"), Farm.Find<Button>(main, "button_autoscan").Text);
            }
        }

        [Fact]
        public void Rescan_refreshes_the_selected_row()
        {
            // Both miners start with the same pool. After the scan their pool 1 url is changed
            // directly over HTTP, so only a row scanned again can show the new url.
            using (var farm = new Farm("IPRange", "true#127.0.9.2~3;"))
            {
                farm.StartMiner("127.0.9.2", "Simba");
                farm.StartMiner("127.0.9.3", "B2T");
                Form_main main = Start();
                Scan(main);
                foreach (string ip in new[] { "127.0.9.2", "127.0.9.3" })
                    MinerDetector.POST("http://" + ip + "/cgi-bin/set_miner_conf.cgi", new Dictionary<string, string> { { "_ant_pool1url", "stratum+tcp://new.pool:1" } });
                Miners(main).Items["127.0.9.3"].Selected = true;
                Farm.Click(main, "button_scansp");
                Farm.WaitFor(() => Farm.Find<Button>(main, "button_scansp").Enabled);
                Assert.Equal("stratum+tcp://new.pool:1", Miners(main).Items["127.0.9.3"].SubItems[17].Text);
                Assert.Equal("stratum+tcp://pool.example:3333", Miners(main).Items["127.0.9.2"].SubItems[17].Text);
            }
        }

        [Fact]
        public void Settings_take_effect_and_the_language_is_kept_for_the_next_start()
        {
            using (new Farm())
            {
                Form_main main = Start();
                // Queued before button_setting opens the settings dialog modally. Inside it, a
                // message box answer is queued before the language change and OK, so a message box
                // either of them opens is closed with OK.
                Farm.OnDialog(setting =>
                {
                    Farm.Find<TextBox>(setting, "textBox_autoscantime").Text = "20";
                    Farm.Find<CheckedListBox>(setting, "checkedListBox_column").SetItemChecked(1, false);
                    Farm.AnswerMessage(text => { });
                    Farm.Find<ComboBox>(setting, "comboBox_language").SelectedIndex = 1;
                    Farm.Click(setting, "button_ok");
                });
                Farm.Click(main, "button_setting");

                // One column unchecked in the dialog leaves the open list with one column fewer
                // than MinerlistColumnName names.
                Assert.Equal(ShareData.MinerlistColumnName.Length - 1, Miners(main).Columns.Count);
                var cf = new CustConf(new LogFile());
                Assert.Equal(20, cf.autoscantime);
                Assert.Equal(1, cf.language);
                main.Dispose();
                // A window started after the dispose shows English text, so the language choice
                // was written to the config.
                Assert.Equal("Scan", Farm.Find<Button>(Start(), "button_scan").Text);
            }
        }
    
        [Fact]
        public void Miner_jobs_say_when_no_miner_is_selected()
        {
            // With no row selected, the reboot click shows the select-miner message, which the
            // queued handler captures.
            using (new Farm())
            {
                Form_main main = Start();
                string said = null;
                Farm.AnswerMessage(text => said = text);
                Farm.Click(main, "button_reboot");
                Farm.WaitFor(() => said != null);
                Assert.Equal(Farm.Ch("res_msg_selectminer"), said);
            }
        }

        [Fact]
        public void Configure_asks_then_sends_the_fields_and_keeps_them()
        {
            using (var farm = new Farm("IPRange", "true#127.0.14.2~3;"))
            {
                farm.StartMiner("127.0.14.2", "B2T");
                farm.StartMiner("127.0.14.3", "Simba");
                Form_main main = Start();
                Scan(main);
                Miners(main).Items["127.0.14.2"].Selected = true;
                Farm.Find<CheckBox>(main, "checkBox_pool1").Checked = true;
                Farm.Find<TextBox>(main, "textBox_pool1").Text = "stratum+tcp://mine.test:3333";
                Farm.Find<TextBox>(main, "textBox_account1").Text = "crew";
                Farm.Find<TextBox>(main, "textBox_suffix1").Text = "a";
                // The work mode box is checked but no miner type or mode is chosen yet, so the
                // config click ends at a message asking for them.
                Farm.Find<CheckBox>(main, "checkBox_workmode").Checked = true;
                string said = null;
                Farm.AnswerMessage(text => said = text);
                Farm.Click(main, "button_minerconfig");
                Farm.WaitFor(() => said != null);
                Assert.Equal(Farm.Ch("res_msg_selectmode"), said);

                // With type and mode set, the click raises a confirm box. Answering Yes lets the
                // job run, and the status label then starts with the done text.
                Farm.Find<ComboBox>(main, "comboBox_minertype").SelectedItem = "B2T";
                Farm.Find<ComboBox>(main, "comboBox_workmode").SelectedItem = "Efficiency";
                Farm.AnswerMessage(text => said = text, DialogResult.Yes);
                Farm.Click(main, "button_minerconfig");
                Farm.WaitFor(() => Farm.Find<Label>(main, "label_scanresult").Text.StartsWith(Farm.Ch("res_msg_config_done")));
                Assert.StartsWith(Farm.Ch("res_msg_config"), said);
                // The account and suffix 1 are joined with a dot, giving crew.a. Efficiency chosen
                // for B2T is stored on the miner as BCmining 1.
                Assert.Contains("crew.a", File.ReadAllText(Path.Combine(farm.MinerDir("127.0.14.2"), "state.json")));
                Assert.Contains("\"BCmining\": \"1\"", File.ReadAllText(Path.Combine(farm.MinerDir("127.0.14.2"), "state.json")));
                Assert.DoesNotContain("crew", File.ReadAllText(Path.Combine(farm.MinerDir("127.0.14.3"), "state.json")));

                // After a restart the pool fields and pool checkbox come back from the config, so
                // the config click saved them as well.
                main.Dispose();
                main = Start();
                Assert.Equal("stratum+tcp://mine.test:3333", Farm.Find<TextBox>(main, "textBox_pool1").Text);
                Assert.True(Farm.Find<CheckBox>(main, "checkBox_pool1").Checked);
            }
        }

        [Fact]
        public void Closing_the_led_window_while_it_blinks_turns_the_leds_off()
        {
            // The led window is opened from main. button_start is enabled again once the start
            // request has finished, and the miner's state then holds cmd Start.
            using (var farm = new Farm("IPRange", "true#127.0.18.2~2;"))
            {
                farm.StartMiner("127.0.18.2", "Simba");
                Form_main main = Start();
                Scan(main);
                Miners(main).Items["127.0.18.2"].Selected = true;
                Farm.Click(main, "button_led");
                Form led = Application.OpenForms.OfType<Form_led>().Single();
                Farm.Click(led, "button_start");
                Farm.WaitFor(() => Farm.Find<Button>(led, "button_start").Enabled);
                Assert.Contains("\"cmd\": \"Start\"", File.ReadAllText(Path.Combine(farm.MinerDir("127.0.18.2"), "state.json")));

                // Closing while the leds blink is expected to send Stop. Farm.Unhandled confirms
                // that neither the close nor the second after it leaves an unhandled exception on
                // any thread.
                Assert.Null(Farm.Unhandled(() =>
                {
                    led.Close();
                    Farm.WaitFor(() => led.IsDisposed && File.ReadAllText(Path.Combine(farm.MinerDir("127.0.18.2"), "state.json")).Contains("\"cmd\": \"Stop\""));
                }, 1000));
            }
        }

        [Fact]
        public void Export_writes_the_shown_columns_and_rows_as_csv()
        {
            using (var farm = new Farm("IPRange", "true#127.0.14.4~5;"))
            {
                farm.StartMiner("127.0.14.4", "Pumbaa");
                farm.StartMiner("127.0.14.5", "Simba");
                Form_main main = Start();
                Scan(main);
                string csv = Path.Combine(farm.Dir, "miners.csv");
                Farm.AnswerMessage(text => { });
                // export_list is private, so it is reached by reflection with the target path. The
                // message box it shows is closed by the handler queued just before.
                typeof(Form_main).GetMethod("export_list", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, new object[] { csv });

                string[] lines = File.ReadAllLines(csv);
                // One header line plus one line per listed miner: 2 here.
                Assert.Equal(3, lines.Length);
                Assert.StartsWith("IP,状态,机型,", lines[0]);
                // Each data line starts with the IP of a listed row. Both sides are sorted, so row
                // order does not matter.
                Assert.Equal(Miners(main).Items.Cast<ListViewItem>().Select(i => i.Name + ",").OrderBy(n => n), lines.Skip(1).Select(l => l.Substring(0, l.IndexOf(',') + 1)).OrderBy(n => n));
                // The line for the Pumbaa miner carries the type text B2S between commas.
                Assert.Contains(",B2S,", lines.Single(l => l.StartsWith("127.0.14.4,")));
            }
        }
    }
}
