/*
 * Pins how StreamBuffer frames text that arrives in pieces. HasCompleteMessage is true only once a
 * whole frame has arrived. ExtractMessage returns one frame's body and removes it, so frames come
 * out in the order they arrived. In these cases the body is the text after a bar and the 12 that
 * follows it, up to the next semicolon. For example, ok|12SEATS,anna/0; gives SEATS,anna/0.
 */
using App;
using Xunit;

namespace CSApp.Tests
{
    public class StreamBufferTests
    {
        [Fact]
        public void AFrameArrivingInTwoPiecesComesOutOnceWhenComplete()
        {
            StreamBuffer buffer = new StreamBuffer();

            // The frame is cut off in the middle of the name, so nothing is complete until the
            // rest and its semicolon arrive.
            buffer.Append("ok|12SEATS,an");
            Assert.False(buffer.HasCompleteMessage());

            buffer.Append("na/0;");
            Assert.True(buffer.HasCompleteMessage());
            // Extracting removes the frame, which is why the check that follows is false.
            Assert.Equal("SEATS,anna/0", buffer.ExtractMessage());
            Assert.False(buffer.HasCompleteMessage());
        }

        [Fact]
        public void TwoFramesInOnePayloadComeOutInOrder()
        {
            StreamBuffer buffer = new StreamBuffer();

            buffer.Append("ok|12CHAT,hi/0;|12LOBBY,3/0;");

            Assert.True(buffer.HasCompleteMessage());
            Assert.Equal("CHAT,hi/0", buffer.ExtractMessage());
            Assert.True(buffer.HasCompleteMessage());
            Assert.Equal("LOBBY,3/0", buffer.ExtractMessage());
            Assert.False(buffer.HasCompleteMessage());
        }

        [Fact]
        public void APayloadThatStopsBeforeTheFrameEndsIsNoCompleteMessage()
        {
            StreamBuffer buffer = new StreamBuffer();

            buffer.Append("o");
            Assert.False(buffer.HasCompleteMessage());

            // Everything but the closing semicolon has arrived, and that alone keeps the frame
            // incomplete.
            buffer.Append("k|12SEATS,anna/0");
            Assert.False(buffer.HasCompleteMessage());

            buffer.Append(";");
            Assert.True(buffer.HasCompleteMessage());
        }

        [Fact]
        public void ABarWithNoSlashAfterItIsNoCompleteMessage()
        {
            StreamBuffer buffer = new StreamBuffer();

            // The only slash comes before the bar and there is no semicolon, so this text must not
            // count as a frame.
            buffer.Append("ok/|12SEATS,anna");

            Assert.False(buffer.HasCompleteMessage());
        }
    }
}
