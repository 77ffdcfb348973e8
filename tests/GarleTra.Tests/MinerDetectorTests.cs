/*
 * Checks what MinerDetector reports, through a callback, for miners started by a Farm. The first
 * test scans an IPRange with MinerScan and keeps every reported MinerProperty under its IP,
 * whether detected or not. The second posts auto-tuning and mining codes to each miner's
 * configuration page, names those miners in ShareData.ipSelectedMiners, and checks the work-mode
 * name SpMinerScan reports. Each test disposes its Farm when it ends.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace GarleTra.Tests
{
    public class MinerDetectorTests
    {
        [Fact]
        public void MinerScan_reads_each_stand_in_and_skips_empty_addresses()
        {
            using (var farm = new Farm())
            {
                farm.StartMiner("127.0.3.2", "Simba");
                farm.StartMiner("127.0.3.3", "B2T");
                farm.StartMiner("127.0.3.4", "Pumbaa", "--compile-time", "\"Jun  9 2020\"");
                farm.StartMiner("127.0.3.5", "B2T", "--chains", "0");
                var df = new LogFile();
                var md = new MinerDetector(Farm.Conf(df), new ShareData(1), df);
                var ipr = new IPRange(df);
                // The range spans five addresses but only four miners are started. So the count of
                // five below includes one undetected record, while the detected filter must yield
                // exactly the four started miners.
                ipr.Add("127.0.3.2~6");
                var found = new ConcurrentDictionary<string, MinerProperty>();

                // The scan runs on a pool thread, and the callback stores each record under its
                // IP. Wait returns false after sixty seconds, which fails the assertion instead of
                // hanging the test.
                Assert.True(Task.Run(() => md.MinerScan(ipr.ranges, m => found[m.IP] = m)).Wait(60000));

                Assert.Equal(5, found.Count);
                Assert.Equal(new[] { "127.0.3.2", "127.0.3.3", "127.0.3.4", "127.0.3.5" }, found.Values.Where(m => m.detected).Select(m => m.IP).OrderBy(ip => ip));
                MinerProperty simba = found["127.0.3.2"];
                Assert.Equal("SIMBA", simba.type);
                Assert.Equal("14.14 T", simba.rthashrate);
                Assert.Equal("14.00 T", simba.avhashrate);
                Assert.Equal("50|51|52", simba.tempboard);
                Assert.Equal("75|76|77", simba.tempMax);
                Assert.Equal("None|None|0x21(7)", simba.ErrorCode);
                Assert.Equal("20261201 10:20:30", simba.fwversion);
                Assert.Equal("cgminer4.11.1-simba", simba.swversion);
                Assert.Equal("worker1", simba.account1);
                Assert.Equal("B2T", found["127.0.3.3"].type);
                Assert.Equal("B2T", found["127.0.3.5"].type);
                MinerProperty pumbaa = found["127.0.3.4"];
                Assert.Equal("B2S", pumbaa.type);
                // The compile-time argument given when this miner started is what appears in
                // fwversion, rewritten into the same digits-then-time form the first miner
                // reports.
                Assert.Equal("20200609 00:00:00", pumbaa.fwversion);
                Assert.Equal("None|None|None|0x21(7)", pumbaa.ErrorCode);
            }
        }

        [Fact]
        public void Work_mode_names_follow_auto_tuning_and_mining_codes()
        {
            using (var farm = new Farm())
            {
                // Each entry holds the miner type to start, the _ant_auto_tuning and _ant_mm
                // values posted to it, and the work-mode name expected back for that pair of
                // codes.
                var modes = new Dictionary<string, string[]> {
                    { "127.0.3.2", new[] { "Simba", "1", "2", "Performance" } },
                    { "127.0.3.3", new[] { "B2T", "0", "0", "Manual" } },
                    { "127.0.3.4", new[] { "Pumbaa", "3", "0", "Efficiency" } },
                    { "127.0.3.5", new[] { "Pumbaa", "2", "0", "FixFreq" } } };
                var df = new LogFile();
                var sd = new ShareData(1);
                var md = new MinerDetector(Farm.Conf(df), sd, df);
                foreach (var m in modes)
                {
                    farm.StartMiner(m.Key, m.Value[0]);
                    MinerDetector.POST("http://" + m.Key + "/cgi-bin/set_miner_conf.cgi",
                        new Dictionary<string, string> { { "_ant_auto_tuning", m.Value[1] }, { "_ant_mm", m.Value[2] } });
                }
                // SpMinerScan takes its miners from ShareData.ipSelectedMiners rather than from a
                // range, so the list must be set before the call.
                sd.ipSelectedMiners = modes.Keys.ToList();
                var found = new ConcurrentDictionary<string, string>();

                // There is no wait here: found is read straight after, so the test depends on
                // SpMinerScan returning only after its callbacks have run.
                md.SpMinerScan(m => found[m.IP] = m.workmode);

                foreach (var m in modes)
                    Assert.Equal(m.Value[3], found[m.Key]);
            }
        }
    }
}
