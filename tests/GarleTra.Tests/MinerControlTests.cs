/*
 * Runs each MinerControl job directly, as the main window calls it, against miners that Farm
 * starts on loopback addresses. The results are read from each miner's state.json. Miners starts
 * the miners and also fills ShareData.ipSelectedMiners, which holds the IPs the jobs act on. Each
 * job reports per IP through Done into a concurrent map that the test then asserts on. Every test
 * wraps the Farm built by the constructor in using, so its folder, config and miners are removed
 * when the test ends.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace GarleTra.Tests
{
    // The miner jobs, through MinerControl as the main window calls it, against stand-ins
    public class MinerControlTests
    {
        private readonly LogFile df;
        private readonly CustConf cf;
        private readonly ShareData sd;
        private readonly MinerControl mc;
        /// <summary>
        /// Keyed by IP and written from the job callbacks. A later call for the same IP overwrites
        /// the earlier result, which the password test relies on when it runs the job twice.
        /// </summary>
        private readonly ConcurrentDictionary<string, bool> done = new ConcurrentDictionary<string, bool>();

        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own Farm. Farm comes
        /// first because it writes garletra.config and makes its folder current before CustConf
        /// reads it. ShareData is built with language 1.
        /// </summary>
        public MinerControlTests()
        {
            farm = new Farm();
            df = new LogFile();
            cf = Farm.Conf(df);
            sd = new ShareData(1);
            new MinerDetector(cf, sd, df);
            mc = new MinerControl(cf, sd, df);
        }

        private readonly Farm farm;

        private void Miners(params string[] ipTypes)
        {
            for (int i = 0; i < ipTypes.Length; i += 2)
                farm.StartMiner(ipTypes[i], ipTypes[i + 1]);
            sd.ipSelectedMiners = Enumerable.Range(0, ipTypes.Length / 2).Select(i => ipTypes[2 * i]).ToList();
        }

        private void Done(string ip, bool ok)
        {
            done[ip] = ok;
        }

        /// <summary>
        /// Walks parsed JSON: an int indexes a list, and any other step is a key into an object.
        /// For example, path ("conf", "pools", 0, "url") reads the url of the first pool.
        /// </summary>
        private static object At(Dictionary<string, object> state, params object[] path)
        {
            object o = state;
            foreach (object p in path)
                o = p is int ? ((System.Collections.IList)o)[(int)p] : ((Dictionary<string, object>)o)[(string)p];
            return o;
        }

        [Fact]
        public void Config_sends_the_pools_with_their_account_suffixes()
        {
            using (farm)
            {
                Miners("127.0.10.2", "Simba");
                cf.PoolSel_1 = true;
                cf.Pool_1 = "stratum+tcp://p1.test:3333";
                cf.Account_1 = "farm";
                cf.suffix_ip_1 = true;
                cf.PoolSel_2 = true;
                cf.Account_2 = "farm2";
                cf.suffix2 = "rack";
                cf.suffix_ip_2 = true;
                cf.PoolSel_3 = false;

                mc.config_miners(Done);

                Assert.True(done["127.0.10.2"]);
                var state = farm.State("127.0.10.2");
                Assert.Equal("stratum+tcp://p1.test:3333", At(state, "conf", "pools", 0, "url"));
                // suffix_ip appends the IP, with its dots as x, after the account and a dot:
                // farm.127x0x10x2. Where suffix2 is also set, it comes before the IP:
                // farm2.rackx127x0x10x2.
                Assert.Equal("farm.127x0x10x2", At(state, "conf", "pools", 0, "user"));
                Assert.Equal("farm2.rackx127x0x10x2", At(state, "conf", "pools", 1, "user"));
                // Pool 3 is not selected, so the miner's third pool keeps its own user, worker3.
                Assert.Equal("worker3", At(state, "conf", "pools", 2, "user"));
                // With ShareData's debug settings left as built, the miner ends with debug false
                // and BCdebug_lvl 3.
                Assert.Equal(false, At(state, "conf", "debug"));
                Assert.Equal("3", At(state, "conf", "BCdebug_lvl"));
            }
        }

        [Fact]
        public void Config_of_a_miner_whose_conf_cannot_be_read_fails_and_the_job_ends()
        {
            using (farm)
            {
                // Every connection gets JSON that stops partway through. The job must return
                // within 30 s and report false for that IP.
                farm.Answer("127.0.10.4", 80, "HTTP/1.0 200 OK\r\nContent-Type: application/json\r\n\r\n{\"pools\": [{\"url\": ");
                sd.ipSelectedMiners = new List<string> { "127.0.10.4" };
                Assert.True(Task.Run(() => mc.config_miners(Done)).Wait(30000));
                Assert.False(done["127.0.10.4"]);
            }
        }

        [Fact]
        public void Config_sets_debug_fan_and_the_work_mode_of_the_chosen_type_only()
        {
            using (farm)
            {
                Miners("127.0.10.2", "Simba", "127.0.10.3", "Pumbaa");
                // Each keep flag is set to false, so the matching setting is sent.
                sd.keepdebugorg = false;
                sd.LogEnable = true;
                sd.SetLogLvl = "4";
                sd.keepfanctrlorg = false;
                sd.AutoFan = true;
                sd.targetTemp = 65;
                sd.minFanSpeed = 50;
                sd.keepworkmode = false;
                sd.ConfigMinerType = "SIMBA";
                sd.SetWorkMode = "Performance";
                mc.config_miners(Done);

                // In the second run ConfigMinerType is B2S, which the Pumbaa miner matches. The
                // Simba values asserted below are those left after both runs.
                sd.AutoFan = false;
                sd.ConfigMinerType = "B2S";
                sd.SetWorkMode = "Efficiency";
                mc.config_miners(Done);

                var simba = farm.State("127.0.10.2");
                Assert.Equal(true, At(simba, "conf", "debug"));
                Assert.Equal("4", At(simba, "conf", "BCdebug_lvl"));
                Assert.Equal("0", At(simba, "conf", "BCauto_fan"));
                Assert.Equal("65", At(simba, "conf", "BCtemp_target"));
                Assert.Equal("50", At(simba, "conf", "BCfan_limit"));
                Assert.Equal("2", At(simba, "conf", "BCmining"));
                Assert.Equal("1", At(simba, "conf", "BCauto_tuning"));
                var pumbaa = farm.State("127.0.10.3");
                Assert.Equal("3", At(pumbaa, "conf", "BCauto_tuning"));
                Assert.Equal("0", At(pumbaa, "conf", "BCmining"));
            }
        }

        [Fact]
        public void Reboot_waits_until_the_miner_is_back()
        {
            using (farm)
            {
                Miners("127.0.11.2", "B2T");
                mc.reboot_miners(Done);
                // reboot_miners returns only after the miner is back, so port 4028 is checked at
                // once, with no wait.
                Assert.True(done["127.0.11.2"]);
                Assert.True(Farm.Listening("127.0.11.2", 4028));
            }
        }

        [Fact]
        public void Power_off_leaves_the_miner_gone()
        {
            using (farm)
            {
                Miners("127.0.11.3", "Simba");
                mc.poweroff_miners(Done);
                Assert.True(done["127.0.11.3"]);
                Assert.Equal("off", farm.State("127.0.11.3")["power"]);
                // After power off, port 80 no longer accepts connections.
                Assert.False(Farm.Listening("127.0.11.3", 80));
            }
        }

        [Fact]
        public void Stop_mining_ends_the_api_and_a_scan_shows_why()
        {
            using (farm)
            {
                Miners("127.0.11.4", "Pumbaa");
                mc.stop_miners(Done);
                Assert.True(done["127.0.11.4"]);
                // Port 4028 may close a little after the job reports, so the test polls for up to
                // 5 s.
                Farm.WaitFor(() => !Farm.Listening("127.0.11.4", 4028), 5000);
                var found = new ConcurrentDictionary<string, MinerProperty>();
                // A scan of the selected miners still detects this one and carries the miner's
                // stop reason in ErrorCode.
                new MinerDetector(cf, sd, df).SpMinerScan(m => found[m.IP] = m);
                Assert.True(found["127.0.11.4"].detected);
                Assert.Equal("bmminer stopped by kill_bmminer.cgi", found["127.0.11.4"].ErrorCode);
            }
        }

        [Fact]
        public void Password_changes_only_with_the_right_current_one()
        {
            using (farm)
            {
                Miners("127.0.12.2", "Simba");
                // A wrong current password makes the job report false and leaves the password as
                // root.
                sd.chgpsd_old = "wrong";
                sd.chgpsd_new = "n3w";
                mc.changepassword_miners(Done);
                Assert.False(done["127.0.12.2"]);
                Assert.Equal("root", farm.State("127.0.12.2")["password"]);

                sd.chgpsd_old = "root";
                mc.changepassword_miners(Done);
                Assert.True(done["127.0.12.2"]);
                Assert.Equal("n3w", farm.State("127.0.12.2")["password"]);
                // Once the password is no longer root, a GET to check_miner.cgi returns null.
                Assert.Null(MinerDetector.GET("http://127.0.12.2/cgi-bin/check_miner.cgi"));
            }
        }

        [Fact]
        public void Dhcp_switches_the_network_type()
        {
            using (farm)
            {
                Miners("127.0.12.3", "B2T");
                mc.config_miners_dhcp(Done);
                Assert.True(done["127.0.12.3"]);
                // The network type sits under net in the miner's state and reads DHCP after the
                // job.
                Assert.Equal("DHCP", At(farm.State("127.0.12.3"), "net", "nettype"));
            }
        }

        [Fact]
        public void Logs_are_saved_as_a_tar_per_miner()
        {
            using (farm)
            {
                Miners("127.0.12.4", "Simba", "127.0.12.5", "Pumbaa");
                // Logs are written into this folder, passed with its trailing separator.
                string folder = Path.Combine(farm.Dir, "logs") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(folder);
                mc.getlog_miners(Done, folder);
                Assert.True(done.Values.All(ok => ok));
                string[] tars = Directory.GetFiles(folder, "*.tar").Select(Path.GetFileName).OrderBy(n => n).ToArray();
                Assert.Equal(2, tars.Length);
                // File names start with the type and the IP with dots as underscores. Sorted,
                // Pumbaa comes before Simba.
                Assert.StartsWith("Pumbaa-127_0_12_5-", tars[0]);
                Assert.StartsWith("Simba-127_0_12_4-", tars[1]);
                // A tar header starts with its first entry's name, so the first 9 bytes show that
                // miner.log is the first entry.
                Assert.Equal("miner.log", Encoding.ASCII.GetString(File.ReadAllBytes(Path.Combine(folder, tars[1])), 0, 9));
            }
        }

        [Theory]
        [InlineData("Simba", true)]
        [InlineData("Simba", false)]
        [InlineData("B2T", true)]
        [InlineData("B2T", false)]
        [InlineData("Pumbaa", true)]
        [InlineData("Pumbaa", false)]
        public void Upgrade_uploads_the_file_and_applies_it_as_chosen(string type, bool keep)
        {
            using (farm)
            {
                Miners("127.0.13.2", type);
                byte[] fw = new byte[300000];
                // Seed 7 makes the 300000 bytes the same in every run.
                new Random(7).NextBytes(fw);
                sd.strFirmwareFile = Path.Combine(farm.Dir, "fw.tar.gz");
                File.WriteAllBytes(sd.strFirmwareFile, fw);
                sd.FwUpKpSt = keep;
                var uploaded = new ConcurrentDictionary<string, bool>();

                // The second callback reports the upload for each IP separately from the job's
                // final result.
                mc.upgrade_miners(Done, (ip, ok) => uploaded[ip] = ok);

                Assert.True(done["127.0.13.2"]);
                Assert.True(uploaded["127.0.13.2"]);
                // The miner keeps the received file as firmware, which is compared byte for byte
                // with what was sent. FwUpKpSt picks keep or clear.
                Assert.Equal(fw, File.ReadAllBytes(Path.Combine(farm.MinerDir("127.0.13.2"), "firmware")));
                Assert.Equal(keep ? "keep" : "clear", At(farm.State("127.0.13.2"), "firmware", "applied"));
            }
        }

        [Fact]
        public void Led_blinks_and_stops()
        {
            using (farm)
            {
                Miners("127.0.13.3", "B2T");
                // The led choice and blink cycle are passed as text, and the cycle arrives as 0.5.
                sd.LedSelect = "1";
                sd.LedBlinkCycle = "0.5";
                // true starts blinking and false stops it, both on the same selected miner.
                mc.led_blink_miners(true, Done);
                Assert.Equal("Start", At(farm.State("127.0.13.3"), "led", "cmd"));
                Assert.Equal("0.5", At(farm.State("127.0.13.3"), "led", "cycle"));
                mc.led_blink_miners(false, Done);
                Assert.Equal("Stop", At(farm.State("127.0.13.3"), "led", "cmd"));
            }
        }
    }
}
