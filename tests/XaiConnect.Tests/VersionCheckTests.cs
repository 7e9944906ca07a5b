/*
 * Serves a server-info XML from a temp folder through Python's http.server on a free loopback
 * port. It points AppConfig's ServerUrl at the file and checks that GetServerInfo parses all four
 * fields. It then kills the server and checks that the same call returns null. Dispose stops a
 * still-running server and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using Xunit;

namespace PeltaLio.XaiConnect.Tests
{
    /// <summary>
    /// Top's version check and contents link: CommonXaiConnectUtil.GetServerInfo reads the server-info XML
    /// from AppConfig's ServerUrl, here a python http.server on 127.0.0.1.
    /// </summary>
    public class VersionCheckTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "server-" + Guid.NewGuid().ToString("N"));
        private Process server;

        public void Dispose()
        {
            // HasExited is checked first because killing a process that has already exited throws.
            if (this.server != null && !this.server.HasExited) this.server.Kill();
            Directory.Delete(this.root, true);
        }

        private static int FreePort()
        {
            // Port 0 lets the OS choose an unused port. The listener is stopped at once so Python
            // can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static AppInfo App(string url)
        {
            // Only ServerUrl is set, so this test feeds GetServerInfo nothing else from the
            // config.
            return new AppInfo { AppConfigInfo = new AppConfigInfo { ServerUrl = url } };
        }

        [Fact]
        public void ServerInfoIsReadFromServerUrlAndNullWhenUnreachable()
        {
            Directory.CreateDirectory(this.root);
            File.WriteAllText(Path.Combine(this.root, "server.xml"),
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><ServerInfo><VersionStandalone>2.1.0.0</VersionStandalone>" +
                "<VersionNetwork>2.0.5.0</VersionNetwork><ContentsUrl>http://127.0.0.1/contents</ContentsUrl>" +
                "<DownloadUrl>http://127.0.0.1/download</DownloadUrl></ServerInfo>");
            int port = FreePort();
            this.server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "-m http.server " + port + " --bind 127.0.0.1 --directory \"" + this.root + "\"") { UseShellExecute = false, RedirectStandardError = true });
            string url = "http://127.0.0.1:" + port + "/server.xml";

            ServerInfo info = null;
            // The server starts asynchronously, and an unreachable URL gives null, so the call is
            // retried every 100 ms. After 50 tries (about 5 seconds) the NotNull assertion reports
            // the failure.
            for (int i = 0; i < 50 && info == null; i++)
            {
                System.Threading.Thread.Sleep(100);
                info = CommonXaiConnectUtil.GetServerInfo(App(url));
            }

            Assert.NotNull(info);
            Assert.Equal("2.1.0.0", info.VersionStandalone);
            Assert.Equal("2.0.5.0", info.VersionNetwork);
            Assert.Equal("http://127.0.0.1/contents", info.ContentsUrl);
            Assert.Equal("http://127.0.0.1/download", info.DownloadUrl);

            // WaitForExit after Kill makes sure the server has stopped before the null check, so
            // the request cannot still be answered.
            this.server.Kill();
            this.server.WaitForExit();
            Assert.Null(CommonXaiConnectUtil.GetServerInfo(App(url)));
        }
    }
}
