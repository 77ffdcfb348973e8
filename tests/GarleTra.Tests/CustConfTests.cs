/*
 * Checks how CustConf reads garletra.config. Keys that are absent or cannot be parsed fall back to
 * built-in defaults, and values set and flushed by one instance are read by a fresh one. Each test
 * works inside its own Farm, so the config file and the current directory belong to that test
 * alone.
 */
using Xunit;

namespace GarleTra.Tests
{
    public class CustConfTests
    {
        [Fact]
        public void Defaults_stand_in_for_missing_and_unreadable_values()
        {
            // AutoScanTime is given a value that is not a number, so the 300 asserted below is the
            // fallback and not a value from the file.
            using (new Farm("AutoScanTime", "soon"))
            {
                var cf = new CustConf(new LogFile());
                Assert.Equal("stratum+tcp://cn02.stratum.slushpool.eu:3333", cf.Pool_1);
                Assert.Equal("MelroFen", cf.Account_3);
                Assert.Equal(300, cf.autoscantime);
                // 20 is the ScanTimeOut entry that Farm writes into every config, so this value is
                // read from the file.
                Assert.Equal(20, cf.scantimeout);
                Assert.Equal(0, cf.language);
                Assert.False(cf.PoolSel_1);
                Assert.Equal(cf.noInit, cf.column_checked);
                Assert.Equal("root", cf.webpwd);
            }
        }

        [Fact]
        public void Flushed_values_are_read_back_by_the_next_start()
        {
            using (new Farm())
            {
                var cf = new CustConf(new LogFile());
                cf.Pool_2 = "stratum+tcp://pool.test:25";
                cf.PoolSel_3 = true;
                cf.autoscantime = 42;
                cf.language = 1;
                // The second instance below is built after flush and reads what flush wrote to
                // garletra.config in the current directory.
                cf.flush();

                var next = new CustConf(new LogFile());
                Assert.Equal("stratum+tcp://pool.test:25", next.Pool_2);
                Assert.True(next.PoolSel_3);
                Assert.Equal(42, next.autoscantime);
                Assert.Equal(1, next.language);
            }
        }
    }
}
