using System.Text;
using Utility.Common;
using Utility.Enums;
using Utility.Support;
using Xunit;

namespace Welrevan.Tests
{
    public class RSUtilityTests
    {
        [Fact]
        public void MessageTypeIsReadOffAKnownHeaderOnly()
        {
            byte[] data = Encoding.UTF8.GetBytes("CM:HB0042abc");
            Assert.Equal(RSMessage.Command_HeartBeat, RSUtility.GetMessageType(ref data));
            Assert.Equal("0042abc", Encoding.UTF8.GetString(data));

            byte[] touchUp = Encoding.UTF8.GetBytes("TC:HP");
            Assert.Equal(RSMessage.Touch_Up_H264, RSUtility.GetMessageType(ref touchUp));

            byte[] unknown = Encoding.UTF8.GetBytes("XX:YY1");
            Assert.Equal(RSMessage.None, RSUtility.GetMessageType(ref unknown));
            Assert.Equal("XX:YY1", Encoding.UTF8.GetString(unknown));
        }

        [Fact]
        public void FixedWidthFieldsAreReadInTurn()
        {
            byte[] data = Encoding.UTF8.GetBytes("0042abc12x");
            Assert.Equal(42, RSUtility.ReadInt(4, ref data));
            Assert.Equal("abc", RSUtility.ReadString(3, ref data));
            Assert.Equal(-1, RSUtility.ReadInt(3, ref data));
            Assert.Empty(data);
            Assert.Equal("0042", RSUtility.GetFormattedInt(4, 42));
            Assert.Equal("123", RSUtility.GetFormattedInt(2, 123));
        }

        [Fact]
        public void H264DataIsSplitOnStartCodes()
        {
            byte[] source = { 0, 0, 0, 1, 0xAA, 0, 0, 1, 0, 0, 0, 1, 0xBB };
            foreach (byte[][] parts in new[] { RSUtility.Separate(source), CalnevanUtility.Separate(source) })
            {
                Assert.Equal(3, parts.Length);
                Assert.Empty(parts[0]);
                Assert.Equal(new byte[] { 0xAA, 0, 0, 1 }, parts[1]);
                Assert.Equal(new byte[] { 0xBB }, parts[2]);
            }
        }
    }
}
