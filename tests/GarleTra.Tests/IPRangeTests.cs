/*
 * Checks IPRange.Add on a range over the last octet and on a range that spans the last two octets,
 * checks that malformed text adds nothing, and checks that Remove takes back the entries a text
 * produced.
 */
using Xunit;

namespace GarleTra.Tests
{
    public class IPRangeTests
    {
        [Fact]
        public void Add_reads_both_range_forms_and_Remove_takes_them_back()
        {
            using (new Farm())
            {
                var r = new IPRange(new LogFile());
                r.Add("10.0.0.5~20");
                Assert.Equal("10.0.0.5", r.ranges[0].head);
                Assert.Equal("10.0.0.20", r.ranges[0].tail);
                r.Add("10.0.1.5~3.20");
                r.Add("10.0.0.5~20");
                // The two-octet form becomes one entry for each third octet (1, 2 and 3). With the
                // first range that makes 4, and adding the first range again adds nothing.
                Assert.Equal(4, r.count);
                Assert.Equal("10.0.3.20", r.ranges[3].tail);
                // Each of the 4 entries covers last octets 5 through 20, which is 16 addresses
                // each.
                Assert.Equal(4 * 16, r.totalip);

                // All three entries from the two-octet form go, leaving the first range.
                r.Remove("10.0.1.5~3.20");
                Assert.Equal(1, r.count);
            }
        }

        [Theory]
        [InlineData("10.0.0~20")]
        [InlineData("10.0.x.5~20")]
        [InlineData("10.0.0.5~y")]
        [InlineData("10.0.0.5~1.y")]
        [InlineData("10.0.0.5~300")]
        [InlineData("10.0.0.5")]
        public void Add_leaves_out_a_malformed_range(string range)
        {
            using (new Farm())
            {
                var r = new IPRange(new LogFile());
                r.Add(range);
                Assert.Equal(0, r.count);
            }
        }
    }
}
