using System.IO;
using MusicProtocol;
using Xunit;
using static MusicProtocol.Result;

namespace Tests.MusicProtocol
{
    public class GiftTests
    {
        [Fact]
        public void Ledger_DepositQueryDrawBalance()
        {
            var g = new GiftStat();
            var gift = new global::Platforms.GiftItem { userName = "小明", giftNumber = 3, gift = new global::Platforms.PlatformGift { price = 0.5, isFree = false } };
            Assert.Equal(DepositResult.Success, g.deposit(gift));
            Assert.Equal(DepositResult.Success, g.deposit("小明", 2, true));
            Assert.Equal("2/1.5", g.balance("小明"));
            Assert.Equal(DrawResult.Success, g.query("小明", 1.5, false));
            Assert.Equal(DrawResult.余额不足, g.query("小明", 3, true));
            Assert.Equal(DrawResult.Success, g.draw("小明", 1, false));
            Assert.Equal(DrawResult.余额不足, g.draw("小明", 1, false));
            Assert.Equal(DrawResult.消费金额错误, g.draw("小明", 0, true));
            Assert.Equal("2/0.5", g.balance("小明"));
            Assert.Equal(DrawResult.余额不足, g.draw("路人", 1, true));
            Assert.Equal("0/0", g.balance("路人"));
        }

        [Fact]
        public void Ledger_SavedAndLoaded()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mp-gift-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "gift.json");
                var ms = new MusicSystem();
                ms.giftStat.deposit("小明", 5, true);
                ms.giftStat.deposit("小红", 2.5, false);
                ms.saveGiftStat2File(file, false);
                var ms2 = new MusicSystem();
                ms2.loadGiftStat(dir, file, false);
                Assert.Equal("5/0", ms2.giftStat.balance("小明"));
                Assert.Equal("0/2.5", ms2.giftStat.balance("小红"));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
