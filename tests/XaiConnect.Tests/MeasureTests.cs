/*
 * Saves four measurements, one of each detector type, through XmlOperatorLibrary into a temp
 * folder. It reloads them with LoadMeasureInfoList and turns each into a MeasureRecord with
 * MapFileExporter.TryLoadRecord. The first test checks the row values derived for each type and
 * the 707 row's map lists, then serialises all rows into the four map strings with
 * BuildGpsOutputs. The second test drives Data304ChartDrawer.GetChartRange, adding one field at a
 * time to show which value wins.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using App.MeasureCharts;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;
using Xunit;

namespace PeltaLio.XaiConnect.Tests
{
    /// <summary>
    /// Part 002's measurement list: rows built from measures saved through the store, their map
    /// entries and CSV columns, and the 304 chart's range rule.
    /// </summary>
    public class MeasureTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "xai002m_" + Guid.NewGuid().ToString("N"));

        private AppInfo NewAppInfo(int startingMode)
        {
            // Only the root is created here; the Data and Temp subfolders are just named.
            Directory.CreateDirectory(this.folder);
            return new AppInfo
            {
                TerminalConfigInfo = new TerminalConfigInfo { UseDataFolderPath = Path.Combine(this.folder, "Data"), TempFolderPath = Path.Combine(this.folder, "Temp") },
                AppConfigInfo = new AppConfigInfo { AppStartingMode = startingMode },
            };
        }

        public void Dispose()
        {
            if (Directory.Exists(this.folder)) Directory.Delete(this.folder, true);
        }

        private static MeasureInfo Measure(string key, CommonEnum.DataTypes type)
        {
            // Serial, model name and user are derived from the key, so each row can be matched to
            // its measure. Bump test result 0 is later expected to read as 合格.
            return new MeasureInfo
            {
                MeasureKey = key,
                Profile = new ProfileInfo { DetectorType = (int)type, DetectorSN = "SN-" + key, DetectorModelName = "XP-" + key, UserInfo3 = "利用者" + key, FinalBumpTestResult = 0, FinalBumpTestDate = "2026/12/01 09:00:00" },
            };
        }

        /// <summary>
        /// Rows are built from what survives a save and load through the store, not from the
        /// in-memory objects. Every loaded measure must pass TryLoadRecord, or the assert inside
        /// fails the test.
        /// </summary>
        private List<MeasureRecord> SaveAndList(AppInfo appInfo)
        {
            var m702 = Measure("M702", CommonEnum.DataTypes.Type702);
            // This model code makes StrDetectorModelName longer than the plain model name, as
            // asserted below.
            m702.Profile.DetectorModel = "000200000000000000";
            m702.MData702 = new Data702 { StartDateTime = "2026/12/10 10:00:00", EndDateTime = "2026/12/10 10:05:00", PeekLevel = 3, Longitude = 139.6, Latitude = 35.5, DataRecords = new List<Data702Detail>
            {
                new Data702Detail { Id = 1, SensitivityLevel = 3, ConcentrationLevel = 4 },
                new Data702Detail { Id = 2, SensitivityLevel = 3, ConcentrationLevel = 1 },
                new Data702Detail { Id = 3, SensitivityLevel = 2, ConcentrationLevel = 2 },
            } };
            var m707 = Measure("M707", CommonEnum.DataTypes.Type707);
            // The two display blocks produce one marker at the first block's peak, two alarm lines
            // (two points and none) and a normal line of all three points.
            m707.MData707 = new Data707 { StartDateTime = "2026/12/11 10:00:00", EndDateTime = "2026/12/11 11:00:00", DataRecords = new List<Data707Detail>(), DataDisp = new List<Data707Disp>
            {
                new Data707Disp { Id = 1, DispPeekAlertDateTime = "2026/12/11 10:30:00", DispPeekLongitude = 139.7, DispPeekLatitude = 35.6, DispPeekLevel = (int)CommonEnum.Range707.S, DispPeekConcentrationLevel = 2,
                    DataDispRecords = new List<Data707DetailDisp> { new Data707DetailDisp { Id = 1, Longitude = 139.7, Latitude = 35.6 }, new Data707DetailDisp { Id = 2, Longitude = 139.71, Latitude = 35.61 } } },
                new Data707Disp { Id = 2, DataDispRecords = new List<Data707DetailDisp> { new Data707DetailDisp { Id = 3, Longitude = 139.72, Latitude = 35.62 } } },
            } };
            var m333 = Measure("M333", CommonEnum.DataTypes.Type333);
            m333.MData333 = new Data333 { StartDateTime = "2026/12/12 10:00:00", EndDateTime = "2026/12/12 10:10:00", DataMode = CommonEnum.DataModes333.Monitor };
            var m304 = Measure("M304", CommonEnum.DataTypes.Type304);
            m304.MData304 = new Data304 { StartDateTime = "2026/12/13 10:00:00", EndDateTime = "2026/12/13 10:20:00" };

            var store = new XmlOperatorLibrary(appInfo);
            // All four measures are saved before any are loaded, so the list holds every type.
            foreach (var m in new[] { m702, m707, m333, m304 }) store.SaveMeasureInfo(m);

            var rows = new List<MeasureRecord>();
            foreach (MeasureInfo m in store.LoadMeasureInfoList())
            {
                var row = new MeasureRecord(appInfo, false);
                Assert.True(new MapFileExporter().TryLoadRecord(m, ref row));
                rows.Add(row);
            }
            return rows;
        }

        [Fact]
        public void ListRowsComeFromStoredMeasuresOfEachDetectorType()
        {
            // ToDictionary throws on a repeated key, so it also shows that each measure loads
            // once.
            Dictionary<string, MeasureRecord> rows = SaveAndList(NewAppInfo((int)CommonEnum.AppStartingModes.Normal)).ToDictionary(r => r.MeasureKey);

            Assert.Equal(new[] { "M304", "M333", "M702", "M707" }, rows.Keys.OrderBy(k => k));
            Assert.Equal((int)CommonEnum.DataTypes.Type702, rows["M702"].DataType);
            Assert.Equal("2026/12/10 10:00:00", rows["M702"].MeasureStartDate);
            Assert.Equal("2回", rows["M702"].StrWarningCountCalc);
            Assert.StartsWith("XP-M702", rows["M702"].StrDetectorModelName);
            // The model name is extended, not replaced.
            Assert.NotEqual("XP-M702", rows["M702"].StrDetectorModelName);
            Assert.Equal("2026/12/12 10:10:00", rows["M333"].MeasureEndDate);
            Assert.Equal("2026/12/13 10:00:00", rows["M304"].MeasureStartDate);
            Assert.Equal("合格", rows["M304"].StrFinalBumpTestResult);

            MeasureRecord row707 = rows["M707"];
            Assert.Single(row707.markerList);
            Assert.Equal(2, row707.alarmLineList.Count);
            Assert.Equal(2, row707.alarmLineList[0].Count);
            Assert.Empty(row707.alarmLineList[1]);
            Assert.Equal(3, row707.normalLine.Count);

            // The map strings the list page hands to the browser.
            var markers = new StringBuilder();
            var alarmLines = new StringBuilder();
            var lines = new StringBuilder();
            var flags = new StringBuilder();
            // Rows are sorted by key, so the marker order is M702 then M707.
            new MapFileExporter().BuildGpsOutputs(new ObservableCollection<MeasureRecord>(rows.Values.OrderBy(r => r.MeasureKey)), markers, alarmLines, lines, flags);
            // Splitting on "},{" counts objects in the comma-joined text. The first piece keeps
            // its opening brace and the last its closing brace.
            string[] marks = markers.ToString().Split(new[] { "},{" }, StringSplitOptions.None);
            // Only the 702 and 707 rows yield markers.
            Assert.Equal(2, marks.Length);
            Assert.StartsWith("{\"key\":\"M702\",\"id\":1,\"lon\":139.6,\"lat\":35.5,\"label\":\"レベル：1\"", marks[0]);
            Assert.StartsWith("\"key\":\"M707\",\"id\":1,\"lon\":139.7,\"lat\":35.6,", marks[1]);
            Assert.EndsWith("}", marks[1]);
            Assert.Equal(2, alarmLines.ToString().Split(new[] { "},{" }, StringSplitOptions.None).Length);
            // Three normal-line objects, matching the 707 row's three-point normalLine.
            Assert.Equal(3, lines.ToString().Split(new[] { "},{" }, StringSplitOptions.None).Length);
        }

        [Fact]
        public void Chart304RangeFallsBackFromChartToTotalToAutoRange()
        {
            // GetChartRange takes ChartRange first, then TotalRange, then the details' AutoRange,
            // as the steps below show.
            var drawer = new Data304ChartDrawer(NewAppInfo((int)CommonEnum.AppStartingModes.Normal));
            var data = new Data304 { DataRecords = new List<Data304Detail> { new Data304Detail { AutoRange = 0 } } };
            var mi = new MeasureInfo { MData304 = data };
            Assert.Equal(0, drawer.GetChartRange(mi));
            data.DataRecords.Add(new Data304Detail { AutoRange = 1 });
            // Adding a second detail with AutoRange 1 changes the result from 0 to 1.
            Assert.Equal(1, drawer.GetChartRange(mi));
            data.TotalRange = 0;
            // Once TotalRange is set, its 0 is returned instead of the details' 1.
            Assert.Equal(0, drawer.GetChartRange(mi));
            data.ChartRange = 1;
            // ChartRange 1 in turn overrides TotalRange 0.
            Assert.Equal(1, drawer.GetChartRange(mi));
        }
    }
}
