using System;
using System.Collections.Generic;
using System.IO;
using Calabash.Net;
using Xunit;

namespace Tests.SmallLibs
{
    public class DownloadTests
    {
        [Fact]
        public void Start_SavesFileReportingProgressThenCompletion()
        {
            var body = new byte[5000];
            new Random(7).NextBytes(body);
            var dir = Path.Combine(Path.GetTempPath(), "dl_" + Guid.NewGuid().ToString("N"));
            using (var server = new LoopbackHttp(ctx =>
            {
                if (ctx.Request.Url.AbsolutePath.EndsWith("missing.zip")) { ctx.Response.StatusCode = 404; return; }
                if (ctx.Request.Url.AbsolutePath.EndsWith("chunked.zip")) ctx.Response.SendChunked = true;
                else ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
            }))
            {
                try
                {
                    var progress = new List<double>();
                    string completed = null;
                    var download = new Download(server.BaseUrl + "files/song.zip", dir, "song.zip");
                    download.OnProgressChanged = (d, p) => progress.Add(p);
                    download.OnDownloadCompleted = (d, path) => completed = path;

                    download.Start();

                    Assert.Equal(Path.Combine(dir, "song.zip"), completed);
                    Assert.Equal(body, File.ReadAllBytes(completed));
                    Assert.False(File.Exists(completed + ".tmp"));
                    Assert.True(progress.Count >= 5); // at most 1024 bytes a read
                    Assert.True(progress[0] > 0 && progress[0] < 100);
                    for (int i = 1; i < progress.Count; i++) Assert.True(progress[i] > progress[i - 1]);
                    Assert.Equal(100.0, progress[progress.Count - 1]);

                    // A reply without a length completes once the stream ends.
                    completed = null;
                    new Download(server.BaseUrl + "files/chunked.zip", dir, "chunked.zip") { OnDownloadCompleted = (d, path) => completed = path }.Start();
                    Assert.Equal(body, File.ReadAllBytes(Path.Combine(dir, "chunked.zip")));
                    Assert.Equal(Path.Combine(dir, "chunked.zip"), completed);

                    // A server that keeps answering with an error is reported to the caller, after the retries.
                    completed = null;
                    Assert.Throws<System.Net.WebException>(() => new Download(server.BaseUrl + "files/missing.zip", dir, "missing.zip") { OnDownloadCompleted = (d, path) => completed = path }.Start());
                    Assert.Null(completed);
                }
                finally
                {
                    if (Directory.Exists(dir)) Directory.Delete(dir, true);
                }
            }
        }
    }
}
