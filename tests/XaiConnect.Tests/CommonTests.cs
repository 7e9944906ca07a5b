/*
 * Exercises the shared utility and library classes against a throwaway temp folder. Each test
 * builds an AppInfo whose log, data and temp paths all point at that folder, so log files and the
 * read log land there, and Dispose removes the whole tree afterwards. The tests cover the log line
 * format and level filter, the start date for times that cross midnight, the distance calculation,
 * moving 707 dates after a GPS error, and writing then reading back the read log. Log file names
 * join a base name and OutputLogVariableName with an underscore, as the expected names
 * ledger_T01.log and RepairGpsData_T01.log show.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using Xunit;

namespace PeltaLio.XaiConnect.Tests
{
    /// <summary>
    /// Part 003's common library: the log line a failure writes, and the 707 date and distance rules, archiving and the read log.
    /// </summary>
    public class CommonTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own random folder and
        /// runs never share files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "xai003_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// logLevel is the threshold each entry's level is compared against, and the variable name
        /// T01 becomes the suffix of every log file name asserted below.
        /// </summary>
        private AppInfo NewAppInfo(int logLevel)
        {
            return new AppInfo
            {
                TerminalConfigInfo = new TerminalConfigInfo { LogFolderPath = this.folder, OutputLogVariableName = "T01", UseDataFolderPath = this.folder, TempFolderPath = this.folder },
                AppConfigInfo = new AppConfigInfo { OutputLogLevel = logLevel },
            };
        }

        /// <summary>
        /// The existence check is needed because a test that writes nothing never creates the
        /// folder.
        /// </summary>
        public void Dispose()
        {
            if (Directory.Exists(this.folder)) Directory.Delete(this.folder, true);
        }

        [Fact]
        public void GasKind702ReadsTheDetectorGasAndTheSecondGas()
        {
            // ATD model (bit 5 set), CO in the low byte; CH4 in the top byte of the last 8 digits.
            Assert.Equal("(CO" + PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition.CommonConst.Comma + "CH4)", CommonXaiConnectUtil.getStrGasKind702("0x0400000501000000"));
        }

        [Fact]
        public void FailureIsLoggedAtOrBelowTheConfiguredLevel()
        {
            // Errorlog is the configured threshold, so the Info entry written next is expected to
            // be dropped and only the Errorlog entry reaches the file.
            var lib = new OutputLogLibrary(NewAppInfo((int)OutputLogInfo.LogLevelTypes.Errorlog), "ledger");
            lib.WriteLog(new OutputLogInfo { Level = OutputLogInfo.LogLevelTypes.Info, DebugString = "skipped" });
            lib.WriteLog(new OutputLogInfo { Level = OutputLogInfo.LogLevelTypes.Errorlog, DebugString = "送信失敗", Excep = new InvalidOperationException("boom") });

            string text = File.ReadAllText(Path.Combine(this.folder, "ledger_T01.log"));
            string[] cols = text.Split('\t');
            // Exactly three tab-separated fields proves only one entry was written, since a second
            // line would add more fields.
            Assert.Equal(3, cols.Length);
            Assert.True(DateTime.TryParseExact(cols[0], "yyyy/MM/dd HH:mm:ss.fff", null, System.Globalization.DateTimeStyles.None, out _));
            Assert.Equal("Errorlog", cols[1]);
            // The message and the exception message are each followed by a bare carriage return,
            // and the entry ends with Environment.NewLine, so all of it falls in the last field.
            Assert.Equal("送信失敗\rboom\r" + Environment.NewLine, cols[2]);
        }
            [Fact]
        public void StartTimeLaterThanEndTimeFallsOnTheDayBefore()
        {
            // 23:50 is later than the end time 00:10, so the start is placed before midnight and
            // the date steps back from 2020/01/02 to 2020/01/01. With 08:00 before 09:00, the
            // given date is kept.
            Assert.Equal("2020/01/01 23:50:00", CommonXaiConnectUtil.GetStartDateTime("2020/01/02", "23:50:00", "00:10:00"));
            Assert.Equal("2020/01/02 08:00:00", CommonXaiConnectUtil.GetStartDateTime("2020/01/02", "08:00:00", "09:00:00"));
        }

        [Fact]
        public void DistanceShrinksEastWestWithLatitude()
        {
            // 0.001 degrees of latitude gives 111. At latitude 60 the same 111 needs 0.002 degrees
            // of longitude, because east-west distance scales with the cosine of latitude, which
            // is 0.5 there.
            Assert.Equal(111, CommonXaiConnectUtil.CalcDistance(139.0, 35.0, 139.0, 35.001));
            Assert.Equal(111, CommonXaiConnectUtil.CalcDistance(139.0, 60.0, 139.002, 60.0));
        }

        /// <summary>
        /// ImportKey is set to the start time, and MeasureKey is left unset so that the repair has
        /// to build it.
        /// </summary>
        private static MeasureInfo Record707(string start, string end)
        {
            return new MeasureInfo
            {
                Profile = new ProfileInfo { DetectorSN = "SN1" },
                MData707 = new Data707 { StartDateTime = start, EndDateTime = end, ImportKey = start },
            };
        }

        [Fact]
        public void GpsErrorDatesAreMovedIntoOneMonth()
        {
            // The first record starts a month before its end, the second ends a month before its
            // start, and the third starts on the 31st of the month before a February end.
            var data = new List<MeasureInfo>
            {
                Record707("2020/02/03 10:00:00", "2020/03/05 12:00:00"),
                Record707("2020/03/10 10:00:00", "2020/02/05 11:00:00"),
                Record707("2020/01/31 10:00:00", "2020/02/02 12:00:00"),
            };
            CommonXaiConnectUtil.RepairGpsErrorData(NewAppInfo((int)OutputLogInfo.LogLevelTypes.Debug), ref data);

            // The start moves into the end's month (February 3rd becomes March 3rd), and
            // MeasureKey is rebuilt from the detector serial and the new start as yyyyMMddHHmmss.
            Assert.Equal("2020/03/03 10:00:00", data[0].MData707.StartDateTime);
            Assert.Equal("measure_SN1_20200303100000", data[0].MeasureKey);
            // For this record the end moves forward into the start's month instead: February 5th
            // becomes March 5th.
            Assert.Equal("2020/03/05 11:00:00", data[1].MData707.EndDateTime);
            // February has no 31st: the start goes to its last day.
            Assert.Equal("2020/02/29 10:00:00", data[2].MData707.StartDateTime);
            Assert.Contains("GPSエラー", File.ReadAllText(Path.Combine(this.folder, "RepairGpsData_T01.log")));
        }
            [Fact]
        public void ReadLogIsReadBack()
        {
            AppInfo app = NewAppInfo(0);
            // MainWindow names the terminal by its start time, yyyyMMdd_HHmmss.
            app.TerminalConfigInfo.OutputLogVariableName = "20240102_030405";
            // GetReadLog only formats the line, WriteReadLog stores it, and ReadReadLog returns
            // the stored text. The overwrite count, never set here, appears as 0, and the line
            // ends with CRLF.
            var files = new FileOperatorLibrary(app);
            string line = files.GetReadLog(new ReadLogInfo { ReadType = ReadLogInfo.ReadTypes.Comu, Result = true, DetectorSN = "SN1", ReadCount = 3 });
            files.WriteReadLog(line);

            Assert.Equal("読込成功 機器番号:SN1 読込件数:3件 上書件数:0件\r\n", files.ReadReadLog());
        }
    }
}
