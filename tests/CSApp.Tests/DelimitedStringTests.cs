/*
 * Pins how DelimitedString reads a reply. Commas split it into parts, and @ splits each part into
 * sub-parts. Any index outside the text gives an empty string or a count of 0 instead of an
 * exception.
 */
using App;
using Xunit;

namespace CSApp.Tests
{
    public class DelimitedStringTests
    {
        [Fact]
        public void SplitsPartsOnCommasAndSubPartsOnAts()
        {
            DelimitedString reply = new DelimitedString("1@0@30,anna@12@40");

            Assert.Equal(2, reply.Count());
            Assert.Equal("anna@12@40", reply.GetPart(1));
            Assert.Equal(3, reply.PartCount(0));
            // Part 0 is 1@0@30, so sub-part 2 is 30, and part 1 begins with anna.
            Assert.Equal("30", reply.GetSubPart(0, 2));
            Assert.Equal("anna", reply.GetSubPart(1, 0));
        }

        [Fact]
        public void IndexOutOfRangeAndEmptyTextGiveEmptyAndZero()
        {
            DelimitedString reply = new DelimitedString("1@0");
            DelimitedString empty = new DelimitedString("");

            Assert.Equal("", reply.GetPart(1));
            Assert.Equal("", reply.GetPart(-1));
            Assert.Equal("", reply.GetSubPart(0, 2));
            Assert.Equal("", reply.GetSubPart(0, -1));
            // 1@0 has only part 0, so part 3 counts as 0 sub-parts.
            Assert.Equal(0, reply.PartCount(3));
            Assert.Equal(0, empty.Count());
            Assert.Equal("", empty.GetPart(0));
            Assert.Equal(0, empty.PartCount(0));
        }
    }
}
