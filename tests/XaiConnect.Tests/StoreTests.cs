/*
 * Runs the real start-up loader on a fresh GUID root and then drives the XML store and file
 * operations against it. Load passes LoadApplicationConfig the same backslash-joined folder set
 * every time, so two calls model two program starts. LoadPlain also turns zip mode off, so tests
 * can look for .xml files by name. The tests cover default files and their read-back, the
 * DataFolder override, the measure, report and profile save-list-archive cycles, files written to
 * Temp, and zip mode.
 */
using System;
using System.IO;
using System.Linq;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using Xunit;

namespace PeltaLio.XaiConnect.Tests
{
    /// <summary>
    /// The start-up configuration (ConfigLibrary) and the data store (XmlOperatorLibrary) on a fresh RootPath.
    /// </summary>
    public class StoreTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "xcstore" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The folder is only deleted if it exists, because Directory.Delete throws on a
            // missing path.
            if (Directory.Exists(this.root)) Directory.Delete(this.root, true);
        }

        /// <summary>The folders MainWindow hands to LoadApplicationConfig.</summary>
        private AppInfo Load()
        {
            // Each folder is RootPath plus a backslash-joined name, the same set the main window
            // passes in.
            var t = new TerminalConfigInfo { RootPath = this.root };
            t.DataFolderPath = t.RootPath + @"\Data";
            t.SystemFolderPath = t.RootPath + @"\System";
            t.TempFolderPath = t.RootPath + @"\Temp";
            t.HtmlFolderPath = t.RootPath + @"\Html";
            t.LogFolderPath = t.RootPath + @"\Log";
            t.OutputLogVariableName = "test";
            return new ConfigLibrary().LoadApplicationConfig(t);
        }

        private AppInfo LoadPlain()
        {
            AppInfo app = this.Load();
            // The loaded default is Zip, as the zip test checks. Switching to None makes saved
            // files plain .xml that the assertions can find by name.
            app.AppConfigInfo.XmlZipMode = (int)CommonEnum.XmlZipModes.None;
            return app;
        }

        [Fact]
        public void FirstStartCreatesDefaultsAndSecondStartReadsThemBack()
        {
            AppInfo app = this.Load();
            // The first start must write AppConfig, PreviousInfo and EnvSettingInfo to System,
            // plus seven PdfTemplate XML files and Blank.pdf.
            Assert.True(File.Exists(this.root + @"\System\AppConfig.xml"));
            Assert.True(File.Exists(this.root + @"\System\PreviousInfo.xml"));
            Assert.True(File.Exists(this.root + @"\System\EnvSettingInfo.xml"));
            Assert.True(File.Exists(this.root + @"\System\PdfTemplate\PdfTemplateMain.xml"));
            Assert.Equal(7, Directory.GetFiles(this.root + @"\System\PdfTemplate", "*.xml").Length);
            Assert.True(File.Exists(this.root + @"\System\PdfTemplate\Blank.pdf"));
            // With the default AppConfig, the data folder in use is the DataFolderPath passed in.
            Assert.Equal(this.root + @"\Data", app.TerminalConfigInfo.UseDataFolderPath);
            Assert.NotNull(app.EnvSettingInfo.Stamps);
            Assert.NotNull(app.PreviousInfo.Settings);
            Assert.NotNull(app.AppKeyInfo);

            var xml = new XmlOperatorLibrary(app);
            app.PreviousInfo.PreComPort = "COM7";
            xml.SavePreviousInfo(app.PreviousInfo);
            app.EnvSettingInfo.ReadDataDelMode = 1;
            app.EnvSettingInfo.Stamps.Add(new StampInfo { StampName = "検査" });
            xml.SaveEnvSettingInfo(app.EnvSettingInfo);
            // A stray file left in Temp lets the second start prove that it empties Temp.
            File.WriteAllText(this.root + @"\Temp\left.tmp", "x");

            AppInfo again = this.Load();
            Assert.Equal("COM7", again.PreviousInfo.PreComPort);
            Assert.Equal(1, again.EnvSettingInfo.ReadDataDelMode);
            Assert.Equal("検査", again.EnvSettingInfo.Stamps.Single().StampName);
            Assert.Empty(Directory.GetFiles(this.root + @"\Temp"));
        }

        [Fact]
        public void DataFolderOfAppConfigIsUnderRootPath()
        {
            this.Load();
            string path = this.root + @"\System\AppConfig.xml";
            // The edit relies on the default AppConfig serializing an empty DataFolder as a
            // self-closing element. If that text is absent, Replace changes nothing and the test
            // fails.
            File.WriteAllText(path, File.ReadAllText(path).Replace("<DataFolder />", "<DataFolder>User</DataFolder>"));

            AppInfo app = this.Load();
            // The relative name "User" is resolved against RootPath, not the Data folder, and the
            // folder is created on load.
            Assert.Equal(this.root + @"\User", app.TerminalConfigInfo.UseDataFolderPath);
            Assert.True(Directory.Exists(this.root + @"\User"));
        }

        [Fact]
        public void MeasureIsSavedListedLoadedAndArchived()
        {
            AppInfo app = this.LoadPlain();
            var xml = new XmlOperatorLibrary(app);
            // The two keys differ only in their timestamp part, and only the first has a profile.
            xml.SaveMeasureInfo(new MeasureInfo { MeasureKey = "measure_A1_20240101120000", Comment = "一", Profile = new ProfileInfo { DetectorSN = "A1" } });
            xml.SaveMeasureInfo(new MeasureInfo { MeasureKey = "measure_A1_20240102120000", Comment = "二" });

            // In plain mode each measurement gets its own folder under Data\measure, holding
            // "<key>.xml".
            Assert.True(File.Exists(this.root + @"\Data\measure\measure_A1_20240101120000\measure_A1_20240101120000.xml"));
            Assert.Equal(2, xml.LoadMeasureInfoList().Count);
            // Passing the first key's timestamp returns only the second measurement.
            Assert.Equal("measure_A1_20240102120000", xml.LoadMeasureInfoList("20240101120000").Single().MeasureKey);
            Assert.Equal("A1", xml.LoadMeasureInfo("measure_A1_20240101120000").Profile.DetectorSN);
            // IsOverlapMeasure reports a key already present in the live list.
            Assert.True(new FileOperatorLibrary(app).IsOverlapMeasure("measure_A1_20240101120000"));

            new FileOperatorLibrary(app).MoveMeasureToArchive("measure_A1_20240101120000");
            // After the move, loading the key from the live list returns null instead of throwing.
            Assert.Null(xml.LoadMeasureInfo("measure_A1_20240101120000"));
            Assert.Equal("二", xml.LoadMeasureInfoList().Single().Comment);
            MeasureInfo archived = xml.LoadArchiveMeasureInfoList().Single();
            archived.ReportKey = "report_1";
            xml.SaveArchiveMeasureInfo(archived);
            Assert.Equal("report_1", xml.LoadArchiveMeasureInfo("measure_A1_20240101120000").ReportKey);

            // an archived key still counts as read, and a second copy is not moved over it
            Assert.True(new FileOperatorLibrary(app).IsOverlapMeasure("measure_A1_20240101120000"));
            xml.SaveMeasureInfo(new MeasureInfo { MeasureKey = "measure_A1_20240101120000" });
            // A new copy with the same key is saved to the live list. Moving it fails with an
            // Exception whose message is Define.FILE_EXISTS_EXCEPTION, so the archived copy is not
            // overwritten.
            Assert.Equal(Define.FILE_EXISTS_EXCEPTION, Assert.Throws<Exception>(() => new FileOperatorLibrary(app).MoveMeasureToArchive("measure_A1_20240101120000")).Message);
        }

        [Fact]
        public void ReportIsSavedListedLoadedAndArchived()
        {
            AppInfo app = this.LoadPlain();
            var xml = new XmlOperatorLibrary(app);
            xml.SaveReportInfo(new ReportInfo { ReportKey = "report_20240101", CompanyName = "会社" });

            Assert.Equal("会社", xml.LoadReportInfoList().Single().CompanyName);
            Assert.Equal("会社", xml.LoadReportInfo("report_20240101").CompanyName);
            Assert.Empty(xml.LoadArchiveReportInfoList());

            // ReportEdit707 saves the map, then a new photo 1 from Temp; ArchiveList shows the map from the archive.
            var files = new FileOperatorLibrary(app);
            // Photo 1 is taken from "1.jpg" in Temp. The index passed to CopyReportPictureFromTemp
            // selects it.
            File.WriteAllText(app.TerminalConfigInfo.TempFolderPath + @"\1.jpg", "photo");
            File.WriteAllText(files.getReportMapImageTempFilePath(), "map");
            files.CopyMapPictureFromTemp("report_20240101");
            files.CopyReportPictureFromTemp("report_20240101", CommonConst.pictureFileName1, 1);
            Assert.Equal("photo", File.ReadAllText(files.getReportPictureFilePath("report_20240101", CommonConst.pictureFileName1)));
            // Moving the report also carries its map image into the archive, where
            // getArchiveReportMapImageFilePath finds it.
            files.MoveReportToArchive("report_20240101");
            Assert.Empty(xml.LoadReportInfoList());
            Assert.Equal("report_20240101", xml.LoadArchiveReportInfoList().Single().ReportKey);
            Assert.Equal("map", File.ReadAllText(files.getArchiveReportMapImageFilePath("report_20240101")));
        }

        [Fact]
        public void ProfilesAreListedAndLoadedByTheirFileName()
        {
            var xml = new XmlOperatorLibrary(this.LoadPlain());
            xml.SaveProfileInfo(new ProfileInfo { ProfileKey = "P1", UserInfo1 = "会社1" });
            xml.SaveProfileInfo(new ProfileInfo { ProfileKey = "P2" });
            // Saving P1 again replaces its file, so the list has two profiles, and loading returns
            // the second company value.
            xml.SaveProfileInfo(new ProfileInfo { ProfileKey = "P1", UserInfo1 = "会社2" });

            Assert.Equal(2, xml.LoadProfileInfoList().Count);
            // Profiles are loaded by file name, which is "Profile_" + the key. An unknown name
            // returns null.
            Assert.Equal("会社2", xml.LoadProfileInfo("Profile_P1").UserInfo1);
            Assert.Null(xml.LoadProfileInfo("Profile_P3"));
        }

        [Fact]
        public void UploadFilesLandInTempUnderTheGivenName()
        {
            // Load, not LoadPlain, is used, so zip mode is on. The Temp files still come out as
            // plain ".log" files under the exact names given.
            AppInfo app = this.Load();
            var xml = new XmlOperatorLibrary(app);
            xml.SaveLedgerInfo(new LedgerInfo { GasDetectorSerialNo = "A1" }, "A1_20240101");
            xml.SaveRequestReportInfo(new RequestReportInfo(), "A1_20240101_120000");
            xml.SaveRequestLedgerInfo(new RequestLedgerInfo(), "ledger_20240101");

            // The ledger file holds the serialized XML, so the serial number appears as an
            // element.
            Assert.Contains("<GasDetectorSerialNo>A1</GasDetectorSerialNo>", File.ReadAllText(this.root + @"\Temp\A1_20240101.log"));
            Assert.True(File.Exists(this.root + @"\Temp\A1_20240101_120000.log"));
            Assert.True(File.Exists(this.root + @"\Temp\ledger_20240101.log"));
        }

        [Fact]
        public void ZipModeStoresAndReadsZippedFiles()
        {
            AppInfo app = this.Load();
            Assert.Equal((int)CommonEnum.XmlZipModes.Zip, app.AppConfigInfo.XmlZipMode);
            var xml = new XmlOperatorLibrary(app);
            xml.SaveMeasureInfo(new MeasureInfo { MeasureKey = "measure_A1_1", Comment = "圧縮" });

            string folder = this.root + @"\Data\measure\measure_A1_1";
            // In zip mode only "<key>.zip" is written, and the list still reads the comment back
            // through it.
            Assert.True(File.Exists(folder + @"\measure_A1_1.zip"));
            Assert.False(File.Exists(folder + @"\measure_A1_1.xml"));
            Assert.Equal("圧縮", xml.LoadMeasureInfoList().Single().Comment);

            // The mode is read again at each save, so changing it on the same AppInfo makes the
            // next save plain. That save removes the zip, and the load reads the .xml.
            app.AppConfigInfo.XmlZipMode = (int)CommonEnum.XmlZipModes.None;
            xml.SaveMeasureInfo(new MeasureInfo { MeasureKey = "measure_A1_1", Comment = "展開" });
            Assert.False(File.Exists(folder + @"\measure_A1_1.zip"));
            Assert.Equal("展開", xml.LoadMeasureInfo("measure_A1_1").Comment);
        }
    }
}
