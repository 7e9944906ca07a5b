using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
            if (Directory.Exists(this.folder)) Directory.Delete(this.folder, true);
        }

        private AppInfo NewAppInfo()
        {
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
            string reportKey = "Report_" + DateTime.Now.ToString(CommonString.DB_DATE_FULL_FORMAT);

            xml.SaveMeasureInfo(new MeasureInfo { MeasureKey = "M1", Profile = new ProfileInfo { DetectorType = (int)CommonEnum.DataTypes.Type702, DetectorModelName = "XP-702" } });
            files.MoveMeasureToArchive("M1");
            MeasureInfo archived = xml.LoadArchiveMeasureInfo("M1");
            archived.ReportKey = reportKey;
            xml.SaveArchiveMeasureInfo(archived);
            xml.SaveReportInfo(new ReportInfo
            {
                ReportKey = reportKey,
                ReportDate = DateTime.Now.ToString(CommonString.DATE_TIME_FORMAT),
                MeasurementStartDate = "2024/05/01 09:30:00",
                RapporteurName = "山田",
                MeasureKeyInfo = new MeasureKeyInfo { Keys = new List<KeyInfo> { new KeyInfo { Id = 1, Key = "M1" } } },
            });

            ReportInfo listed = Assert.Single(xml.LoadReportInfoList());
            var record = new ReportRecord(appInfo) { ReportKey = listed.ReportKey, ReportDate = listed.ReportDate, MeasureDate = listed.MeasurementStartDate, RapporteurName = listed.RapporteurName };
            MeasureInfo measure = xml.LoadArchiveMeasureInfo(listed.MeasureKeyInfo.Keys[0].Key);
            Assert.Equal(reportKey, measure.ReportKey);
            Assert.Equal(CommonEnum.DataTypes.Type702, (CommonEnum.DataTypes)measure.Profile.DetectorType);
            Assert.Equal(DateTime.Today, CommonUtil.ConvertFromStringDateTime(record.ReportDate, LocalizeCommon.DateFormat).Value.Date);
            Assert.NotNull(CommonUtil.ConvertFromStringDateTime(record.MeasureDate, LocalizeCommon.DateFormat));
            Assert.NotNull(CommonUtil.ConvertFromStringDateTime(record.ReportDate, AppConst.StringFormat.STR_DATETIME_YYYYMMDD));

            files.MoveReportToArchive(reportKey);
            Assert.Empty(xml.LoadReportInfoList());
            Assert.Equal(reportKey, Assert.Single(xml.LoadArchiveReportInfoList()).ReportKey);

            files.MoveReportToList(reportKey);
            Assert.Empty(xml.LoadArchiveReportInfoList());
            Assert.Equal(reportKey, Assert.Single(xml.LoadReportInfoList()).ReportKey);
        }

        /// <summary>
        /// Every message id the report and archive screens show has its text in the message
        /// resource (a missing one breaks the message box).
        /// </summary>
        [Fact]
        public void EveryReportScreenMessageIdHasItsText()
        {
            var holders = new[] { typeof(LocalizeCommon), typeof(CommonMessageData), typeof(AppConstMessage), typeof(MessageIDDefinition), typeof(CommonString), typeof(Literal), typeof(CommonEnum.DeteilMessage), typeof(PeltaLio.XaiConnect.CommonXaiConnect.Class.Common.CommonStringLibrary) };
            var ids = holders.SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)).Select(f => f.GetValue(null) as string).ToList();
            ids.AddRange(typeof(AppResources.ResourceKeys).GetMethods(BindingFlags.Public | BindingFlags.Static).Where(m => m.ReturnType == typeof(string) && m.GetParameters().Length == 0).Select(m => (string)m.Invoke(null, null)));
            var item = new PeltaLio.XaiConnect.CommonXaiConnect.Class.Item.Message();
            ids.AddRange(new[] { item.GetSystemErrorMessage(), item.GetBrowserError(), PeltaLio.XaiConnect.MainFunc.Properties.Resources.SD1001059_Msg1, PeltaLio.XaiConnect.MainFunc.Properties.Resources.SD1004014_Msg1 });

            var messageIds = ids.Where(id => id != null && System.Text.RegularExpressions.Regex.IsMatch(id, "^[A-Z0-9]+_[A-Z0-9]+_[QIWE][0-9]+_[1-4]$")).Distinct().ToList();
            Assert.True(messageIds.Count > 40);
            Assert.DoesNotContain(messageIds, id => PeltaLio.XaiConnect.Resource.Message.ResourceManager.GetString(id) == null);
        }
    }
}
