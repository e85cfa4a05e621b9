/*
 * Serves a 5000-byte random file from a local HttpListener and checks webdata.downloadFromWeb. A
 * path the server has must give true and an identical file; a path it answers with 404 must give
 * false and no file. Progress events taken from the static bytesDownloaded event must start with
 * (0, 5000) and end with (5000, 5000). The first values of the events in between must add up to
 * 5000, so each of those carries the bytes of one read, not a running total.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using valnelia;
using Xunit;

namespace CommonLibrary.Tests
{
    public class DownloadTests
    {
        [Fact]
        public void DownloadWritesTheFileAndReportsProgress()
        {
            // Binding to port 0 lets the system choose an unused port, which is released at once
            // for HttpListener to claim.
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            byte[] content = new byte[5000];
            // The fixed seed gives the same content on every run.
            new Random(7).NextBytes(content);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            var server = new Thread(() =>
            {
                // The server thread answers exactly two requests, one per download, and the Join
                // below confirms both were served.
                for (int i = 0; i < 2; i++)
                {
                    HttpListenerContext context = listener.GetContext();
                    if (context.Request.Url.AbsolutePath == "/update.bin")
                    {
                        context.Response.ContentLength64 = content.Length;
                        context.Response.OutputStream.Write(content, 0, content.Length);
                    }
                    else
                    {
                        context.Response.StatusCode = 404;
                    }
                    context.Response.Close();
                }
            });
            server.Start();

            // The folder ends with a separator because the test joins it to file names by plain
            // concatenation.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);
            var events = new List<int[]>();
            BytesDownloadedEventHandler handler = e => events.Add(new[] { e.downloaded, e.total });
            webdata.bytesDownloaded += handler;
            try
            {
                string url = "http://127.0.0.1:" + port + "/";
                Assert.True(webdata.downloadFromWeb(url, "update.bin", folder));
                Assert.False(webdata.downloadFromWeb(url, "missing.bin", folder));
                Assert.True(server.Join(10000));

                Assert.Equal(content, File.ReadAllBytes(folder + "update.bin"));
                Assert.False(File.Exists(folder + "missing.bin"));
                Assert.Equal(new[] { 0, 5000 }, events[0]);
                Assert.Equal(new[] { 5000, 5000 }, events[events.Count - 1]);
                int read = 0;
                for (int i = 1; i < events.Count - 1; i++)
                {
                    read += events[i][0];
                }
                Assert.Equal(5000, read);
            }
            finally
            {
                // The event is static, so the handler is removed here to keep it from collecting
                // events raised by other tests.
                webdata.bytesDownloaded -= handler;
                listener.Stop();
                Directory.Delete(folder, true);
            }
        }
    }
}
