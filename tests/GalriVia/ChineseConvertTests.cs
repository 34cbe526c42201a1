using global::GalriVia;
using Xunit;

namespace Tests.GalriViaKit
{
    public class ChineseConvertTests
    {
        // Every chat message goes through ToSimplified (LCMapString, here libkernel32.so over OpenCC).
        [Fact]
        public void ToSimplifiedAndToTraditional_ConvertChatText()
        {
            Assert.Equal("点歌 听海", ChineseConvetBLL.ToSimplified("點歌 聽海"));
            Assert.Equal("點歌 聽海", ChineseConvetBLL.ToTraditional("点歌 听海"));
        }
    }
}
