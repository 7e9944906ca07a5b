/*
 * Checks the CSV files FileOperatorLibrary writes, read back as Shift_JIS lines. One test exports
 * measurement-list rows, whose columns depend on AppStartingMode. The other exports one
 * measurement as a profile block, a data block and a detail block, each a header line followed by
 * its rows. The data, temp and log folders all sit under one random root, which Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PeltaLio.XaiConnect.Common.Class.Csv;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Format;
using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;
using Xunit;

namespace PeltaLio.XaiConnect.Tests
{
    /// <summary>
    /// CSV export (FileOperatorLibrary -> CsvWriter) of the measurement list and of one measurement's edit screen.
    /// </summary>
    public class CsvTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "csv-" + Guid.NewGuid().ToString("N"));
        private readonly AppInfo appInfo;

        public CsvTests()
        {
            // AppConfigInfo keeps its defaults, so AppStartingMode starts at the value that gives
            // the column set asserted first.
            this.appInfo = new AppInfo
            {
                TerminalConfigInfo = new TerminalConfigInfo { UseDataFolderPath = this.root + "\\Data", TempFolderPath = this.root + "\\Temp", LogFolderPath = this.root + "\\Log" },
                AppConfigInfo = new AppConfigInfo(),
            };
        }

        public void Dispose()
        {
            // Directory.Delete throws if root is missing; both tests write a file under it before
            // Dispose runs.
            Directory.Delete(this.root, true);
        }

        private static string[] Read(string path)
        {
            // The files are decoded as Shift_JIS so that the Japanese headers and values compare
            // equal to the literals.
            return File.ReadAllLines(path, Encoding.GetEncoding("Shift_JIS"));
        }

        [Fact]
        public void MeasureListCsvHasColumnsOfTheStartingModeInAttributeOrder()
        {
            // The comment holds a comma and quotes to check CSV quoting.
            var rec707 = new MeasureRecord(this.appInfo) { SerialNo = "SN707", DetectorModelName = "XP-707", DataType = (int)CommonEnum.DataTypes.Type707, WarningCount = 3, FinalBumpTestDate = "2024/01/01", Comment = "a,\"b\"" };
            var rec304 = new MeasureRecord(this.appInfo) { SerialNo = "SN304", DetectorModelName = "XP-304", DataType = (int)CommonEnum.DataTypes.Type304, WarningCount = 3, FinalBumpTestDate = "2024/01/02", CompanyName = "ペルタ商事" };
            var fol = new FileOperatorLibrary(this.appInfo);

            // This overload takes only the rows and returns the path it wrote, which Read then
            // opens.
            string[] lines = Read(fol.WriteMeasureListCsv(new object[] { rec707, rec304 }));

            // One header line plus one line per row.
            Assert.Equal(3, lines.Length);
            Assert.Equal("検知器S/N,検知器機種,会社名,部署名,利用者,社員コード番号,測定開始,測定終了,警報回数（編集前）,警報回数（編集後）,ピーク鳴動レベル,コメント", lines[0]);
            // The warning count gets the 回 suffix and the edited count shows -. The comment is
            // wrapped in quotes with each inner quote doubled. FinalBumpTestDate does not appear
            // because this mode has no bump-test columns.
            Assert.Equal("SN707,XP-707,,,,,,,3回,-,,\"a,\"\"b\"\"\"", lines[1]);
            // The 304 row shows - in both warning-count columns even though WarningCount is 3.
            Assert.Equal("SN304,XP-304,ペルタ商事,,,,,,-,-,,", lines[2]);

            // the maintenance and administrator modes also get the bump test columns, in their place
            this.appInfo.AppConfigInfo.AppStartingMode = (int)CsvInfoAttribute.OutputModes.Admin;
            // After switching to Admin, the overload that takes a file name is used, and the bump
            // test date and result columns sit right after the model name.
            lines = Read(fol.WriteMeasureListCsv("list.csv", new object[] { rec304 }));
            Assert.StartsWith("検知器S/N,検知器機種,最終日常点検日時,結果,会社名", lines[0]);
            Assert.StartsWith("SN304,XP-304,2024/01/02,,ペルタ商事", lines[1]);
        }

        [Fact]
        public void EditScreenCsvWritesProfileDataAndDetailBlocks()
        {
            var mi = new MeasureInfo
            {
                MeasureKey = "M707_20240101100000",
                Profile = new ProfileInfo { DetectorSN = "SN707", DetectorType = (int)CommonEnum.DataTypes.Type707, DetectorModel = "0A", DetectorModelName = "XP-707" },
                MData707 = new Data707 { StartDateTime = "2024/01/01 10:00:00", EndDateTime = "2024/01/01 11:00:00", FinalBumpTestDate = "2023/12/31 09:00:00", FinalProofreadingDate = "2023/06/01 09:00:00", CumulativeMileage = 1200, DataRecords = new List<Data707Detail>() },
            };
            mi.MData707.DataRecords.Add(new Data707Detail { Id = 1, AlertTime = "2024/01/01 10:00:01", ConcentrationLevel = 4 });
            mi.MData707.DataRecords.Add(new Data707Detail { Id = 2, AlertTime = "2024/01/01 10:00:02", ConcentrationLevel = 9 });
            // Each detail record is wrapped in a Csv707Detail, so the writer emits one detail line
            // per record in list order.
            var details = mi.MData707.DataRecords.Select(d => new Csv707Detail { detail = d }).ToList();

            // The profile, data and detail objects are passed in the order their blocks appear in
            // the file; the slot between profile and data is null for this measurement.
            string[] lines = Read(new FileOperatorLibrary(this.appInfo).WriteMeasureCsv("m.csv",
                new Csv707Profile { measureInfo = mi }, null, new Csv707 { measureInfo = mi }, details));

            // The profile and data blocks give a header and one row each, and the detail block
            // gives a header and two rows.
            Assert.Equal(2 + 2 + 3, lines.Length);
            Assert.StartsWith("本体S/N,本体型式,検知器機種コード,検知器機種名", lines[0]);
            Assert.StartsWith("SN707," + (int)CommonEnum.DataTypes.Type707 + ",", lines[1]);
            Assert.StartsWith("開始時刻,終了時刻", lines[2]);
            Assert.StartsWith("2024/01/01 10:00:00,2024/01/01 11:00:00", lines[3]);
            // The cumulative mileage 1200 appears as a whole field somewhere inside the data row.
            Assert.Contains(",1200,", lines[3]);
            Assert.StartsWith("時刻データ,出力濃度レベル", lines[4]);
            Assert.StartsWith("2024/01/01 10:00:01,4", lines[5]);
            Assert.StartsWith("2024/01/01 10:00:02,9", lines[6]);
        }
    }
}
