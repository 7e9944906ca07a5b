/*
 * Exercises the report list and archive against a per-test temp folder used directly as the data
 * folder. NewAppInfo builds a bare AppInfo without running the config loader, and Dispose removes
 * the folder. The one test archives a measurement, links it to a report key, and saves a report
 * naming it. It then lists that report, builds a ReportRecord from it as the list screen does, and
 * checks that the dates parse under the display formats. Finally it moves the report to the
 * archive and back, checking that each list holds it exactly once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.MainFunc.Class;
using PeltaLio.XaiConnect.MainFunc.Class.Common;
using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;
using Xunit;

namespace PeltaLio.XaiConnect.Tests
{
    /// <summary>
    /// Report and archive screens: the report rows built from the store, and the messages they show.
    /// </summary>
    public class ReportTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "xai002r_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The Exists check matters because a test that fails before any save never creates the
            // folder, and Directory.Delete throws on a missing path.
            if (Directory.Exists(this.folder)) Directory.Delete(this.folder, true);
        }

        private AppInfo NewAppInfo()
        {
            // The config loader is skipped, so no System files are written. The store works from
            // UseDataFolderPath, and since logs go to the test folder itself, Dispose removes them
            // too.
            return new AppInfo
            {
                TerminalConfigInfo = new TerminalConfigInfo { UseDataFolderPath = this.folder, TempFolderPath = Path.Combine(this.folder, "Temp"), LogFolderPath = this.folder, OutputLogVariableName = "T" },
                AppConfigInfo = new AppConfigInfo(),
                AppKeyInfo = new AppKeyInfo(),
            };
        }

        /// <summary>
        /// A report saved the way the report editors save it (its measurement archived under the
        /// report's key) is listed with that measurement, its dates read back under the list's
        /// filter format and the archive's age format, and it moves to the archive list and back.
        /// </summary>
        [Fact]
        public void SavedReportIsListedArchivedAndMovedBack()
        {
            AppInfo appInfo = NewAppInfo();
            var xml = new XmlOperatorLibrary(appInfo);
            var files = new FileOperatorLibrary(appInfo);
            // The key carries the current time in the full DB format, so separate runs produce
            // different report keys.
            string reportKey = "Report_" + DateTime.Now.ToString(CommonString.DB_DATE_FULL_FORMAT);

            // The measurement goes into the live list first and is then moved to the archive,
            // where a report's measurements are loaded from.
            xml.SaveMeasureInfo(new MeasureInfo { MeasureKey = "M1", Profile = new ProfileInfo { DetectorType = (int)CommonEnum.DataTypes.Type702, DetectorModelName = "XP-702" } });
            files.MoveMeasureToArchive("M1");
            MeasureInfo archived = xml.LoadArchiveMeasureInfo("M1");
            // Writing the report key into the archived copy is what links the measurement to the
            // report. The key is checked again after the report is listed.
            archived.ReportKey = reportKey;
            xml.SaveArchiveMeasureInfo(archived);
            // ReportDate is now written in DATE_TIME_FORMAT, which the date assertions below must
            // be able to parse back to today.
            xml.SaveReportInfo(new ReportInfo
            {
                ReportKey = reportKey,
                ReportDate = DateTime.Now.ToString(CommonString.DATE_TIME_FORMAT),
                MeasurementStartDate = "2024/05/01 09:30:00",
                RapporteurName = "山田",
                MeasureKeyInfo = new MeasureKeyInfo { Keys = new List<KeyInfo> { new KeyInfo { Id = 1, Key = "M1" } } },
            });

            // Assert.Single checks that exactly one report is listed and returns it.
            ReportInfo listed = Assert.Single(xml.LoadReportInfoList());
            // The record gets the raw stored strings, as the list screen copies them. The parses
            // below show which formats those strings satisfy.
            var record = new ReportRecord(appInfo) { ReportKey = listed.ReportKey, ReportDate = listed.ReportDate, MeasureDate = listed.MeasurementStartDate, RapporteurName = listed.RapporteurName };
            MeasureInfo measure = xml.LoadArchiveMeasureInfo(listed.MeasureKeyInfo.Keys[0].Key);
            Assert.Equal(reportKey, measure.ReportKey);
            Assert.Equal(CommonEnum.DataTypes.Type702, (CommonEnum.DataTypes)measure.Profile.DetectorType);
            // The stored report date must parse under LocalizeCommon.DateFormat and land on
            // today's date. This holds only while the writing and reading formats agree.
            Assert.Equal(DateTime.Today, CommonUtil.ConvertFromStringDateTime(record.ReportDate, LocalizeCommon.DateFormat).Value.Date);
            Assert.NotNull(CommonUtil.ConvertFromStringDateTime(record.MeasureDate, LocalizeCommon.DateFormat));
            // The same string must also parse under the compact YYYYMMDD date-time format used for
            // the archive's age.
            Assert.NotNull(CommonUtil.ConvertFromStringDateTime(record.ReportDate, AppConst.StringFormat.STR_DATETIME_YYYYMMDD));

            // Moving to the archive must empty the live list. Moving back reverses this, and in
            // both states the other list holds the report exactly once.
            files.MoveReportToArchive(reportKey);
            Assert.Empty(xml.LoadReportInfoList());
            Assert.Equal(reportKey, Assert.Single(xml.LoadArchiveReportInfoList()).ReportKey);

            files.MoveReportToList(reportKey);
            Assert.Empty(xml.LoadArchiveReportInfoList());
            Assert.Equal(reportKey, Assert.Single(xml.LoadReportInfoList()).ReportKey);
        }
    }
}
