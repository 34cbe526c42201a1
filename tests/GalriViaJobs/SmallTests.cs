using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using global::GalriVia;
using global::GalriVia.IO;
using Xunit;

namespace Tests.GalriViaJobs
{
    public class SmallTests
    {
        [Fact]
        public void DirectoryScreening_ReturnsEveryFolderOfTheTreeThatPassesTheFilters()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var all = new[] { "a", "a/a1", "a/a2", "a/a2/deep", "a/a2/deep/deeper", "skip_b", "c", "c/skip_c1", "c/c2" }
                .Select(p => Path.Combine(root, p)).ToList();
            all.ForEach(d => Directory.CreateDirectory(d));
            try
            {
                var screening = new DirectoryScreening(root);
                screening.AddScreening(d => !Path.GetFileName(d).StartsWith("skip"));
                screening.AddScreening(d => Path.GetFileName(d) != "deep");
                var done = new ManualResetEventSlim();
                List<string> found = null;
                screening.OnScreeningCompleted = list => { lock (list) found = list.Select(d => d.FullName.TrimEnd('/')).ToList(); done.Set(); };
                screening.Start();
                Assert.True(done.Wait(10000));

                var want = all.Where(d => !Path.GetFileName(d).StartsWith("skip") && Path.GetFileName(d) != "deep").Concat(new[] { root });
                Assert.Equal(want.OrderBy(d => d), found.OrderBy(d => d));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void PluginTypeMapping_GivesEachPluginItsOwnTypeOnAPlatform()
        {
            // The plugins with a table per platform, on the platforms that vote, donation and gift animation share.
            foreach (int platform in new[] { 28, 501 })
            {
                var types = new[] { 2, 3, 5, 7, 17, 19, 1002, 1003 }.Select(p => global::GalriVia.Agent.PluginTypeMapping.MappingPluginToTypeId(p, platform)).ToList();
                if (platform == 501) types.Add(global::GalriVia.Agent.PluginTypeMapping.MappingPluginToTypeId(12, platform));
                Assert.Equal(types.Count, types.Distinct().Count());
            }
        }

        [Fact]
        public void AES_RoundTripsUtf8TextAndRefusesAnotherKey()
        {
            string cipher = AES.Encrypt("点歌 song 1", "0123456789abcdef");
            Assert.Equal(16, System.Convert.FromBase64String(cipher).Length);
            Assert.Equal(cipher, AES.Encrypt("点歌 song 1", "0123456789abcdef"));
            Assert.Equal("点歌 song 1", AES.Decrypt(cipher, "0123456789abcdef"));
            Assert.ThrowsAny<CryptographicException>(() => AES.Decrypt(cipher, "fedcba9876543210"));
        }

        [Fact]
        public void Lottery_DrawsWithoutRepeatUntilEveryValueIsUsed()
        {
            for (int round = 0; round < 20; round++)
            {
                var draw = Lottery.GenerateRandomArray(3, 7);
                Assert.Equal(7, draw.Count);
                Assert.Equal(new[] { 0, 1, 2 }, draw.Take(3).OrderBy(i => i));
                Assert.Equal(new[] { 0, 1, 2 }, draw.Skip(3).Take(3).OrderBy(i => i));
                Assert.InRange(draw[6], 0, 2);
                Assert.InRange(Lottery.GetRandomInt(3, 6), 3, 5);
            }
        }

        [Fact]
        public void GuidBLL_GivesFreshHexIdsOfEachLength()
        {
            var ids = new[] { GuidBLL.GetGuidLetters(), GuidBLL.GetGuidPrefix(), GuidBLL.GetGuidSuffix(), GuidBLL.GetGuidPresuffix() };
            Assert.Equal(new[] { 32, 8, 12, 20 }, ids.Select(s => s.Length));
            Assert.All(ids, s => Assert.Matches("^[0-9a-f]+$", s));
            Assert.NotEqual(GuidBLL.GetGuidPresuffix(), GuidBLL.GetGuidPresuffix());
        }
    }
}
