/*
 * Tests the PDF stamp settings through EnvSettingViewModel, with a GUID temp folder used as both
 * the system and the data folder. Start imitates a program start by loading PreviousInfo and
 * EnvSettingInfo from that folder. Calling Start again after SaveEnvSettingInfo therefore proves
 * that a change reached the files and was not only kept in memory. The view model edits
 * app.EnvSettingInfo in place, which is why the object it was given is what gets saved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.SubFunc.Class.ViewModels;
using Xunit;

namespace PeltaLio.XaiConnect.Tests
{
    /// <summary>
    /// Part 005's application settings (アプリ設定): the PDF stamp list, kept through the store.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "xai005_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Application info as the program builds it at start: settings read back from the System folder.
        /// </summary>
        private AppInfo Start()
        {
            // On the first call the folder is empty, so the tests rely on both loaders still
            // returning objects the view model can use.
            var app = new AppInfo
            {
                TerminalConfigInfo = new TerminalConfigInfo { SystemFolderPath = this.folder, UseDataFolderPath = this.folder },
                AppConfigInfo = new AppConfigInfo(),
            };
            var store = new XmlOperatorLibrary(app);
            app.PreviousInfo = store.LoadPreviousInfo();
            app.EnvSettingInfo = store.LoadEnvSettingInfo();
            return app;
        }

        public void Dispose()
        {
            if (Directory.Exists(this.folder)) Directory.Delete(this.folder, true);
        }

        [Fact]
        public void StampsAreAddedEditedAndDeletedAcrossRestarts()
        {
            var app = Start();
            var vm = new EnvSettingViewModel(app);
            vm.StampName = "検査";
            vm.Stamp01 = "山田";
            // With false, the check accepts a name no stored stamp uses yet. Passing true, as
            // further down, checks the name while editing the selected stamp.
            Assert.True(vm.CheckSameStampName(false));
            vm.AddStamp();
            vm.StampName = "承認";
            vm.Stamp01 = "鈴木";
            vm.AddStamp();
            // AddStamp only changes the in-memory settings, so they are saved explicitly before
            // the simulated restart.
            new XmlOperatorLibrary(app).SaveEnvSettingInfo(app.EnvSettingInfo);

            app = Start();
            vm = new EnvSettingViewModel(app);
            // The Ids are the stamp names, sorted here so the assertion does not depend on the
            // stored order.
            Assert.Equal(new[] { "承認", "検査" }, vm.Stamps.Select(s => s.Id).OrderBy(s => s));
            vm.SelectedStamp = "検査";
            // ChangeStamp copies the selected stamp's fields into the view model's editable
            // properties.
            vm.ChangeStamp();
            Assert.Equal("山田", vm.Stamp01);

            // Renaming onto another stamp's name is refused; keeping one's own name is not.
            vm.StampName = "承認";
            Assert.False(vm.CheckSameStampName(true));
            vm.StampName = "検査";
            Assert.True(vm.CheckSameStampName(true));
            vm.StampName = "確認";
            vm.Stamp02 = "佐藤";
            // EditStamp renames the selected stamp. It keeps the Stamp01 value loaded by
            // ChangeStamp, adds Stamp02, and moves SelectedStamp to the new name.
            vm.EditStamp();
            Assert.Equal("確認", vm.SelectedStamp);
            vm.SelectedStamp = "承認";
            vm.DelStamp();
            new XmlOperatorLibrary(app).SaveEnvSettingInfo(app.EnvSettingInfo);

            app = Start();
            // After the restart exactly one stamp remains, the renamed one with both edited fields
            // intact.
            StampInfo kept = Assert.Single(app.EnvSettingInfo.Stamps);
            Assert.Equal(new[] { "確認", "山田", "佐藤" }, new[] { kept.StampName, kept.Stamp01, kept.Stamp02 });
            Assert.Equal("確認", Assert.Single(new EnvSettingViewModel(app).Stamps).Name);
        }

        [Fact]
        public void StampTextIsLimitedToSixFullWidthOrTwelveHalfWidthCharacters()
        {
            var vm = new EnvSettingViewModel(Start());
            // All eight fields are cleared, so only the two fields set below can decide the length
            // check.
            vm.Stamp01 = vm.Stamp02 = vm.Stamp03 = vm.Stamp04 = vm.Stamp05 = vm.Stamp06 = vm.Stamp07 = vm.Stamp08 = "";
            vm.Stamp03 = "品質保証部長";
            vm.Stamp08 = "ABCDEFGHIJKL";
            // The limits are 12 half-width or 6 full-width characters. That fits a full-width
            // character counting as two: "ABCDEFGHIJKL" is 12 and passes, 13 fails, six full-width
            // characters pass, and seven fail.
            Assert.True(vm.CheckStampLength());
            vm.Stamp08 = "ABCDEFGHIJKLM";
            Assert.False(vm.CheckStampLength());
            vm.Stamp08 = "";
            vm.Stamp03 = "品質保証部部長";
            Assert.False(vm.CheckStampLength());
        }
    }
}
