using System;
using System.IO;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using Xunit;

namespace PeltaLio.XaiConnect.Tests
{
    /// <summary>
    /// Part 003's common library: the log line a failure writes.
    /// </summary>
    public class CommonTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "xai003_" + Guid.NewGuid().ToString("N"));

        private AppInfo NewAppInfo(int logLevel)
        {
            return new AppInfo
            {
                TerminalConfigInfo = new TerminalConfigInfo { LogFolderPath = this.folder, OutputLogVariableName = "T01" },
                AppConfigInfo = new AppConfigInfo { OutputLogLevel = logLevel },
            };
        }

        public void Dispose()
        {
            if (Directory.Exists(this.folder)) Directory.Delete(this.folder, true);
        }

        [Fact]
        public void FailureIsLoggedAtOrBelowTheConfiguredLevel()
        {
            var lib = new OutputLogLibrary(NewAppInfo((int)OutputLogInfo.LogLevelTypes.Errorlog), "ledger");
            lib.WriteLog(new OutputLogInfo { Level = OutputLogInfo.LogLevelTypes.Info, DebugString = "skipped" });
            lib.WriteLog(new OutputLogInfo { Level = OutputLogInfo.LogLevelTypes.Errorlog, DebugString = "送信失敗", Excep = new InvalidOperationException("boom") });

            string text = File.ReadAllText(Path.Combine(this.folder, "ledger_T01.log"));
            string[] cols = text.Split('\t');
            Assert.Equal(3, cols.Length);
            Assert.True(DateTime.TryParseExact(cols[0], "yyyy/MM/dd HH:mm:ss.fff", null, System.Globalization.DateTimeStyles.None, out _));
            Assert.Equal("Errorlog", cols[1]);
            Assert.Equal("送信失敗\rboom\r" + Environment.NewLine, cols[2]);
        }
    }
}
