/*
 * Tests mail sending and FTP upload against a Python helper script started as a child process on
 * 127.0.0.1. Each test gets its own temp directory with a "served" subfolder, and the assertions
 * read from it the files the script wrote about what it received. The script prints its port as
 * the first line of its output. Dispose closes the script's input, waits up to three seconds,
 * kills it if it is still running, and then deletes the temp tree.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.Common.Class.SendMail;
using Xunit;

namespace PeltaLio.XaiConnect.Tests
{
    /// <summary>
    /// Mail (Smtp) and FTP upload (FtpUtil) against real servers on 127.0.0.1, called with the arguments
    /// CommonXaiConnectUtil.SendMail and UploadFtp pass.
    /// </summary>
    public class MailFtpTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so the GUID gives every test its own directory
        /// and no files are shared between tests.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "mailftp-" + Guid.NewGuid().ToString("N"));
        private readonly string served;
        /// <summary>
        /// Stays null until StartServer runs, and Dispose stops the process only when it is set.
        /// </summary>
        private Process server;

        public MailFtpTests()
        {
            this.served = Path.Combine(this.root, "served");
            Directory.CreateDirectory(this.served);
        }

        public void Dispose()
        {
            if (this.server != null)
            {
                this.server.StandardInput.Close();
                if (!this.server.WaitForExit(3000)) this.server.Kill();
                this.server.Dispose();
            }
            Directory.Delete(this.root, true);
        }

        /// <summary>Starts MailFtpServers.py and returns the port it listens on.</summary>
        private int StartServer(string args)
        {
            // Walks up from the test output directory until a folder holding MailFtpServers.py is
            // found.
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "MailFtpServers.py"))) dir = dir.Parent;
            this.server = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                "\"" + Path.Combine(dir.FullName, "MailFtpServers.py") + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
            // Blocks until the script prints its port, and int.Parse throws if that first line is
            // not a number.
            return int.Parse(this.server.StandardOutput.ReadLine());
        }

        [Fact]
        public void SendMailDeliversRecipientsSubjectBodyAndAttachment()
        {
            var port = this.StartServer("smtp \"" + this.served + "\"");
            var attachment = new byte[5000];
            // A fixed seed makes the attachment bytes the same on every run.
            new Random(1).NextBytes(attachment);
            // The non-ASCII file name checks that the attachment name survives MIME encoding.
            var file = Path.Combine(this.root, "測定データ一覧.csv");
            File.WriteAllBytes(file, attachment);

            var mail = new SmtpMailInfo
            {
                From = "admin@example.com",
                To = new List<string> { "user1@example.com", "user2@example.com" },
                Subject = "ガス検知器データ送信 測定データ一覧",
                // Longer than one SMTP line (998 characters) once base64-encoded.
                Body = "測定データ一覧を送信します。" + string.Concat(Enumerable.Repeat("\r\nご確認ください。", 60)),
                FilePath = new List<string> { file },
            };
            // The local server takes no authentication, so AuthMethod is None.
            new Smtp { SmtpServer = "127.0.0.1", SmtpPort = port, AuthMethod = SmtpAuthMethod.None }.Send(mail);

            // The server writes each recipient on its own line, in the order they were given.
            Assert.Equal("user1@example.com\nuser2@example.com", File.ReadAllText(Path.Combine(this.served, "rcpt.txt")));
            Assert.Equal(mail.Subject, File.ReadAllText(Path.Combine(this.served, "subject.txt"), Encoding.UTF8));
            Assert.Equal(mail.Body, File.ReadAllText(Path.Combine(this.served, "body.txt"), Encoding.UTF8));
            Assert.Equal(attachment, File.ReadAllBytes(Path.Combine(this.served, "att", "測定データ一覧.csv")));
        }

        [Fact]
        public void BinaryUploadOnlyStoresTheFileAndAWrongPasswordGivesTheFtpResponse()
        {
            var port = this.StartServer("ftp \"" + this.served + "\" xaiuser xaipass");
            // The upload goes to this existing directory, and the URI names the full target file.
            Directory.CreateDirectory(Path.Combine(this.served, "XaiIntegrationApp", "ledger"));
            var data = new byte[3000];
            new Random(2).NextBytes(data);
            var tempfile = Path.Combine(this.root, "123456C20240102.log");
            File.WriteAllBytes(tempfile, data);
            var ftpUri = "ftp://127.0.0.1:" + port + "/XaiIntegrationApp/ledger/" + "123456C20240102" + ".log";

            new FtpUtil().BinaryUploadOnly(ftpUri, tempfile, "xaiuser", "xaipass");
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(this.served, "XaiIntegrationApp", "ledger", "123456C20240102.log")));

            // A local file that cannot be read leaves the stored file as it was.
            Assert.Throws<FileNotFoundException>(() => new FtpUtil().BinaryUploadOnly(ftpUri, tempfile + ".missing", "xaiuser", "xaipass"));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(this.served, "XaiIntegrationApp", "ledger", "123456C20240102.log")));

            // UploadFtp logs ((FtpWebResponse)WebException.Response).StatusDescription.
            var we = Assert.Throws<WebException>(() => new FtpUtil().BinaryUploadOnly(ftpUri, tempfile, "xaiuser", "wrong"));
            // FtpStatusCode.NotLoggedIn is reply code 530, which the server sends when the login
            // fails.
            Assert.Equal(FtpStatusCode.NotLoggedIn, ((FtpWebResponse)we.Response).StatusCode);
            Assert.NotNull(((FtpWebResponse)we.Response).StatusDescription);
        }
    }
}
