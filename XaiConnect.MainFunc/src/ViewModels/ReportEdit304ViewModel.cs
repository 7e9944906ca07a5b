/*
 * Backs a report-editing page for Type304 measurements: it loads a report's header fields, images
 * and measurement records, lets the user drop records, and saves everything back with a PDF. The
 * constructor calls Init, builds the stamp list and calls load. load fills the bound properties
 * and MeasureRecords either from a saved report (archived measurements) or from the measure keys
 * pending in appInfo. save validates the fields and writes them into a ReportInfo. It then
 * compares the record list with Report, the snapshot from the last load or save, to move
 * measurements between list and archive, and writes the XML, images, charts and PDF. SavePdf and
 * SaveReport choose the key and wrap save with dialogs, while GoToBack and ReleaseMeasure rely on
 * the same Report snapshot through isChange.
 */
using App.MeasureCharts;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.MainFunc.Class.Views;
using PeltaLio.XaiConnect.SubFunc.Class.Info;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels
{
    public class ReportEdit304ViewModel : ReportEditBaseViewModel
    {
        /// <summary>
        /// The page whose contentGrid is the drawing target for Type304 charts during save.
        /// </summary>
        private ReportEdit304 reportPage;
        /// <summary>
        /// Record grid; ReleaseMeasure takes the record to remove from its CurrentItem.
        /// </summary>
        private DataGrid listview;
        /// <summary>
        /// Text box handed to CheckTextLineCount when save validates the Comment2 field.
        /// </summary>
        private TextBox comment1;
        private bool isChartFlag;
        private bool isResultFlag;
        private List<ComboItemInfo> stamps;
        private string selectedStamp;

        /// <summary>
        /// Init must run first, because load and the default-value step below use appInfo and the
        /// operator libraries set up there.
        /// </summary>
        public ReportEdit304ViewModel(AppInfo appInfo, Window owner, ReportEdit304 page)
        {
            Init(appInfo, owner);

            // Both flags start true, but load then overwrites them with the values from the
            // ReportInfo it builds or reads.
            this.IsChartFlag = true;
            this.IsResultFlag = true;

            reportPage = page;
            listview = page.recordGrid;
            comment1 = page.fifthTextBox;

            // Set only for a new report, so that header fields can be taken from the first
            // measurement's profile once records are loaded.
            bool isChangeDefaultValue = false;

            // An empty ReportKey means no saved report exists yet; load and save both branch on
            // reportFilePath being empty.
            if (string.IsNullOrEmpty(appInfo.AppKeyInfo.ReportKey))
            {
                reportFilePath = string.Empty;
                isChangeDefaultValue = true;
            }
            else
            {
                reportFilePath = appInfo.AppKeyInfo.ReportKey;
            }

            stamps = new List<ComboItemInfo>();
            // Fills stamps from the environment's stamp settings and returns the initial
            // selection. load later replaces SelectedStamp with the value stored in the
            // ReportInfo.
            selectedStamp = CommonXaiConnectUtil.initStampCombo(
                appInfo.EnvSettingInfo.Stamps,
                stamps,
                appInfo.PreviousInfo.SelectedStamp);

            List<string> popKeyList;

            // 編集
            load(out popKeyList);

            // For a new report, UserInfo1 to UserInfo4 of the first record's profile replace the
            // header fields that load copied from an empty ReportInfo. The measurement is read
            // with LoadMeasureInfo because new-report measurements have not been archived yet.
            if (isChangeDefaultValue && this.MeasureRecords.Count > 0)
            {
                MeasureInfo info = xmlOperatorLibrary.LoadMeasureInfo(this.MeasureRecords[0].MeasureKey);
                this.CompanyName = info.Profile.UserInfo1;
                this.DivisionName = info.Profile.UserInfo2;
                this.RapporteurName = info.Profile.UserInfo3;
                this.EmployeeCode = info.Profile.UserInfo4;
            }
        }

        /// <summary>
        /// Copied into the report on save; when true, save draws a chart for every record before
        /// the PDF is created.
        /// </summary>
        public bool IsChartFlag
        {
            get { return this.isChartFlag; }
            set { this.isChartFlag = value; }
        }

        /// <summary>
        /// Stored in the report on save and restored by load.
        /// </summary>
        public bool IsResultFlag
        {
            get { return this.isResultFlag; }
            set { this.isResultFlag = value; }
        }

        /// <summary>
        /// Items produced by initStampCombo in the constructor.
        /// </summary>
        public List<ComboItemInfo> Stamps
        {
            get { return this.stamps; }
            set { this.stamps = value; }
        }

        /// <summary>
        /// Saved into the report by save, and into PreviousInfo after a PDF export.
        /// </summary>
        public string SelectedStamp
        {
            get { return this.selectedStamp; }
            set { this.selectedStamp = value; }
        }

        /// <summary>
        /// popKeyList comes back empty for a new report and holds the report's popup keys for a
        /// saved one; it is also passed to PopulateRecord for each record.
        /// </summary>
        private void load(out List<string> popKeyList)
        {
            ReportInfo info;
            List<string> keys = new List<string>();
            popKeyList = new List<string>();

            if (string.IsNullOrEmpty(reportFilePath))
            {
                info = new ReportInfo();
                info.MeasureKeyInfo = new MeasureKeyInfo();
                info.MeasureKeyInfo.Keys = new List<KeyInfo>();
                info.SelectedStamp = appInfo.PreviousInfo.SelectedStamp;

                // A single MeasureKey takes precedence over MeasureKeyList. When both are empty,
                // the report starts with no records.
                if (!string.IsNullOrEmpty(appInfo.AppKeyInfo.MeasureKey))
                {
                    keys.Add(appInfo.AppKeyInfo.MeasureKey);
                }
                else if (appInfo.AppKeyInfo.MeasureKeyList != null)
                {
                    // This assigns the same list object held by appInfo rather than a copy; load
                    // only reads it.
                    keys = appInfo.AppKeyInfo.MeasureKeyList;
                }
            }
            else
            {
                // A saved report supplies its own key list, in the stored order, and its popup key
                // list.
                info = xmlOperatorLibrary.LoadReportInfo(reportFilePath);
                keys = info.MeasureKeyInfo.Keys.ConvertAll(x => x.Key);
                popKeyList = info.PopupKeyList;
            }

            Report = info;
            // The record loop below picks LoadMeasureInfo or LoadArchiveMeasureInfo by whether
            // this value is empty, so a new report depends on it staying empty here.
            reportFilePath = info.ReportKey;
            ReportDate = info.ReportDate;
            MeasureDate = info.MeasurementStartDate;
            CompanyName = info.CompanyName;
            DivisionName = info.DivisionName;
            RapporteurName = info.RapporteurName;
            EmployeeCode = info.EmployeeCode;
            Comment1 = info.ReportComment1;
            Comment2 = info.ReportComment2;
            IsChartFlag = info.IsChartFlag;
            IsResultFlag = info.IsResultFlag;
            SelectedStamp = info.SelectedStamp;

            // グラフ画像の読み込み
            ImageFile1 = fileOperatorLibrary.getReportPictureFilePath(reportFilePath, Report.ImageName1);
            ImageFile2 = fileOperatorLibrary.getReportPictureFilePath(reportFilePath, Report.ImageName2);
            ImageFile3 = fileOperatorLibrary.getReportPictureFilePath(reportFilePath, Report.ImageName3);
            Bitmap1 = fileOperatorLibrary.getReportPicture(reportFilePath, Report.ImageName1);
            Bitmap2 = fileOperatorLibrary.getReportPicture(reportFilePath, Report.ImageName2);
            Bitmap3 = fileOperatorLibrary.getReportPicture(reportFilePath, Report.ImageName3);

            // Resetting the image edit states lets isChange report no change right after loading.
            EditStatus1 = CommonEnum.EditStatus.None;
            EditStatus2 = CommonEnum.EditStatus.None;
            EditStatus3 = CommonEnum.EditStatus.None;

            bool isRemove = false;

            // i counts only Type304 records, so Ids have no gaps. For example, keys A (Type304), B
            // (another type) and C (Type304) give A Id 1 and C Id 2, and B is left out.
            int i = 0;
            foreach (string key in keys)
            {
                MeasureInfo mInfo;
                if (string.IsNullOrEmpty(reportFilePath))
                {
                    mInfo = xmlOperatorLibrary.LoadMeasureInfo(key);
                }
                else
                {
                    mInfo = xmlOperatorLibrary.LoadArchiveMeasureInfo(key);
                }

                MeasureRecord record = new MeasureRecord(appInfo, true);
                if (mInfo.Profile.DetectorType == (int)CommonEnum.DataTypes.Type304)
                {
                    MapFileExporter exporter = new MapFileExporter();
                    // A false result only sets isRemove, which shows a single message after the
                    // loop; the record is still numbered and added.
                    if (!exporter.PopulateRecord(mInfo, ref record, true, popKeyList))
                    {
                        isRemove = true;
                    }

                    record.Id = i + 1;
                    i++;

                    MeasureRecords.Add(record);
                }
            }

            // For a new report the measurement date is derived from the loaded records, because
            // the empty ReportInfo has none.
            if (string.IsNullOrEmpty(reportFilePath))
            {
                MeasureDate = GetEarliestMeasureStartDate();
            }

            if (isRemove)
            {
                MessageDispInfo messageInfo2 = new MessageDispInfo();
                messageInfo2.MessageId = AppResources.ResourceKeys.DispReadMeasureMessageId();
                commonLibrary.ShowMessage(messageInfo2);
            }
        }

        /// <summary>
        /// Returns null when any field check fails, and in that case nothing is written. On success
        /// it returns the saved ReportInfo, which also becomes the new Report. Callers treat null
        /// as a cancelled save.
        /// </summary>
        private ReportInfo save(string key)
        {
            //会社名文字数チェック
            if (checkLib.CheckText(AppResources.ResourceKeys.AttentionCompanyField(), CompanyName, CommonConst.InputLimitLength30, false) == CommonEnum.CheckResults.Err)
            {
                // The checks run in a fixed order and stop at the first error. Limits are 30 for
                // company, 25 for rapporteur, 60 for division, 5 for employee code and 400 for
                // Comment1.
                return null;
            }
            // 担当者名の文字数チェック
            if (checkLib.CheckText(AppResources.ResourceKeys.AttentionRapporteurField(), RapporteurName, CommonConst.InputLimitLength25, false) == CommonEnum.CheckResults.Err)
            {
                return null;
            }
            //部署名文字数チェック
            if (checkLib.CheckText(AppResources.ResourceKeys.AttentionDivisionField(), DivisionName, CommonConst.InputLimitLength60, false) == CommonEnum.CheckResults.Err)
            {
                return null;
            }
            // 社員番号の文字数チェック
            if (checkLib.CheckText(AppResources.ResourceKeys.AttentionEmployeeCodeField(), EmployeeCode, CommonConst.InputLimitLength5, false) == CommonEnum.CheckResults.Err)
            {
                return null;
            }
            // コメント1の文字数チェック
            if (checkLib.CheckText(AppResources.ResourceKeys.AttentionComment1Field(), Comment1, 400, false) == CommonEnum.CheckResults.Err)
            {
                return null;
            }
            // コメント2の行数チェック
            if (checkLib.CheckTextLineCount(AppResources.ResourceKeys.AttentionComment2Field(), comment1, 10, 40) == CommonEnum.CheckResults.Err)
            {
                return null;
            }

            ReportInfo info;

            // A new report takes the generated key and the previous stamp. An existing one is
            // re-read from disk, so fields not assigned below keep their stored values.
            if (string.IsNullOrEmpty(reportFilePath))
            {
                info = new ReportInfo();
                info.ReportKey = key;
                info.SelectedStamp = appInfo.PreviousInfo.SelectedStamp;
            }
            else
            {
                info = xmlOperatorLibrary.LoadReportInfo(reportFilePath);
            }

            // レポート情報の作成
            info.ReportDate = DateTime.Now.ToString(AppResources.ResourceKeys.FormatDate());
            info.CompanyName = CompanyName;
            info.RapporteurName = RapporteurName;
            info.DivisionName = DivisionName;
            info.EmployeeCode = EmployeeCode;
            info.ReportComment1 = Comment1;
            info.ReportComment2 = Comment2;
            info.IsChartFlag = IsChartFlag;
            info.IsResultFlag = IsResultFlag;
            info.SelectedStamp = SelectedStamp;

            base.ApplyImageNames(info);

            // 測定開始、終了日を取得
            DateTime? mStartDate = null;
            DateTime? mEndDate = null;

            List<KeyInfo> keys = new List<KeyInfo>();
            DateTime? workDate;
            int i;
            for (i = 0; i < MeasureRecords.Count; i++)
            {
                MeasureRecord record = MeasureRecords[i];

                KeyInfo keyInfo = new KeyInfo();
                // Key Ids are 1-based and follow the current order of MeasureRecords, so a removal
                // renumbers the records that follow it.
                keyInfo.Id = i + 1;
                keyInfo.Key = record.MeasureKey;
                keys.Add(keyInfo);

                workDate = CommonUtil.ConvertFromStringDateTime(record.MeasureStartDate, AppResources.ResourceKeys.FormatDate());
                if (workDate != null)
                {
                    if (mStartDate != null)
                    {
                        if (((DateTime)mStartDate).CompareTo((DateTime)workDate) > 0)
                        {
                            mStartDate = workDate;
                        }
                    }
                    else
                    {
                        mStartDate = workDate;
                    }
                }

                workDate = CommonUtil.ConvertFromStringDateTime(record.MeasureEndDate, AppResources.ResourceKeys.FormatDate());
                if (workDate != null)
                {
                    if (mEndDate != null)
                    {
                        if (((DateTime)mEndDate).CompareTo((DateTime)workDate) < 0)
                        {
                            mEndDate = workDate;
                        }
                    }
                    else
                    {
                        mEndDate = workDate;
                    }
                }
            }

            info.MeasurementStartDate = mStartDate == null ? string.Empty : ((DateTime)mStartDate).ToString(AppResources.ResourceKeys.FormatDate());
            info.MeasurementEndDate = mEndDate == null ? string.Empty : ((DateTime)mEndDate).ToString(AppResources.ResourceKeys.FormatDate());

            info.MeasureKeyInfo = new MeasureKeyInfo();
            info.MeasureKeyInfo.Keys = keys;

            // 追加された測定データを退避し、レポートキーを設定する
            foreach (KeyInfo keyInfo in info.MeasureKeyInfo.Keys)
            {
                if (Report.MeasureKeyInfo.Keys.Where(x => x.Key == keyInfo.Key).Count() == 0)
                {
                    fileOperatorLibrary.MoveMeasureToArchive(keyInfo.Key);
                }

                MeasureInfo saveInfo = xmlOperatorLibrary.LoadArchiveMeasureInfo(keyInfo.Key);
                saveInfo.ReportKey = info.ReportKey;
                xmlOperatorLibrary.SaveArchiveMeasureInfo(saveInfo);
            }

            // 外された測定データを一覧に戻す
            foreach (KeyInfo keyInfo in Report.MeasureKeyInfo.Keys)
            {
                if (info.MeasureKeyInfo.Keys.Where(x => x.Key == keyInfo.Key).Count() == 0)
                {
                    fileOperatorLibrary.MoveMeasureToList(keyInfo.Key);

                    MeasureInfo saveInfo = xmlOperatorLibrary.LoadMeasureInfo(keyInfo.Key);
                    saveInfo.ReportKey = string.Empty;
                    xmlOperatorLibrary.SaveMeasureInfo(saveInfo);
                }
            }

            // The report XML is written only after the measurements have been moved and relinked.
            xmlOperatorLibrary.SaveReportInfo(info);

            SaveReportImages(info);

            // グラフをレポートにセットする
            if (IsChartFlag == true)
            {
                Data304ChartDrawer chartDrawer = new Data304ChartDrawer(appInfo);
                for (i = 0; i < MeasureRecords.Count; i++)
                {
                    MeasureRecord record = MeasureRecords[i];
                    MeasureInfo mInfo = xmlOperatorLibrary.LoadArchiveMeasureInfo(record.MeasureKey);
                    chartDrawer.Draw(reportPage.contentGrid, mInfo, mInfo.MData304.ChartRange, true);
                }
            }

            // PDFファイル作成
            PdfOperatorLibrary pdfLib = new PdfOperatorLibrary(appInfo);
            pdfLib.CreatePdf(info);

            // 編集
            Report = info;
            reportFilePath = info.ReportKey;
            ReportDate = info.ReportDate;
            ImageFile1 = fileOperatorLibrary.getReportPictureFilePath(reportFilePath, Report.ImageName1);
            ImageFile2 = fileOperatorLibrary.getReportPictureFilePath(reportFilePath, Report.ImageName2);
            ImageFile3 = fileOperatorLibrary.getReportPictureFilePath(reportFilePath, Report.ImageName3);
            Bitmap1 = fileOperatorLibrary.getReportPicture(reportFilePath, Report.ImageName1);
            Bitmap2 = fileOperatorLibrary.getReportPicture(reportFilePath, Report.ImageName2);
            Bitmap3 = fileOperatorLibrary.getReportPicture(reportFilePath, Report.ImageName3);

            EditStatus1 = CommonEnum.EditStatus.None;
            EditStatus2 = CommonEnum.EditStatus.None;
            EditStatus3 = CommonEnum.EditStatus.None;

            // アプリケーション情報の測定対象情報も削除する
            if (!string.IsNullOrEmpty(appInfo.AppKeyInfo.MeasureKey))
            {
                if (appInfo.AppKeyInfo.MeasureKeyList != null && appInfo.AppKeyInfo.MeasureKeyList.Contains(appInfo.AppKeyInfo.MeasureKey))
                {
                    appInfo.AppKeyInfo.MeasureKeyList.Remove(appInfo.AppKeyInfo.MeasureKey);
                }
                appInfo.AppKeyInfo.MeasureKey = null;
            }
            else if (appInfo.AppKeyInfo.MeasureKeyList != null)
            {
                foreach (KeyInfo key2 in Report.MeasureKeyInfo.Keys)
                {
                    if (appInfo.AppKeyInfo.MeasureKeyList.Contains(key2.Key))
                    {
                        appInfo.AppKeyInfo.MeasureKeyList.Remove(key2.Key);
                    }
                }
                appInfo.AppKeyInfo.MeasureKey = null;
            }

            return info;
        }

        public void SavePdf()
        {
            MessageDispInfo messageInfo = new MessageDispInfo();
            bool isFileCopy = false;

            // A new report gets a key made of the report file name plus the current time in
            // SubNameFormat. The same key names the internal PDF and the dialog's default file
            // name.
            string key = reportFilePath;
            if (string.IsNullOrEmpty(reportFilePath))
            {
                key = AppResources.ResourceKeys.ReportFileName() + DateTime.Now.ToString(AppResources.ResourceKeys.SubNameFormat());
            }

            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            FileUtil.SetInitialDirectory(dialog, appInfo.PreviousInfo.ReportSaveFolder);
            dialog.FileName = key + AppResources.ResourceKeys.ReportExtension();
            dialog.Filter = AppResources.ResourceKeys.PdfFileFilter();

            // Nothing is saved if the dialog is cancelled.
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // The finally block restores the cursor even when save returns null and the
                    // method leaves early.
                    Mouse.OverrideCursor = Cursors.Wait;

                    if (save(key) == null) return;
                    // Copies the PDF that save created for this key to the path chosen in the
                    // dialog.
                    isFileCopy = fileOperatorLibrary.CopyFile(fileOperatorLibrary.getReportPdfFilePath(key), dialog.FileName, true);

                    if (!isFileCopy)
                    {
                        messageInfo.MessageId = AppResources.ResourceKeys.OutputAttentionMessageId();
                        commonLibrary.ShowMessage(messageInfo);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    Mouse.OverrideCursor = null;
                }
                // Reached whenever save succeeds, even if the copy failed, so the folder and stamp
                // are remembered in both cases.
                appInfo.PreviousInfo.ReportSaveFolder = System.IO.Path.GetDirectoryName(dialog.FileName);
                appInfo.PreviousInfo.SelectedStamp = SelectedStamp;

                if (isFileCopy)
                {
                    messageInfo.MessageId = AppResources.ResourceKeys.OutputMessageId();
                    commonLibrary.ShowMessage(messageInfo);
                }
            }
        }


        /// <summary>
        /// Same key rule as SavePdf, but only after the user confirms. save still creates the PDF
        /// internally, but nothing is copied out.
        /// </summary>
        public void SaveReport()
        {
            string key = reportFilePath;
            if (string.IsNullOrEmpty(reportFilePath))
            {
                key = AppResources.ResourceKeys.ReportFileName() + DateTime.Now.ToString(AppResources.ResourceKeys.SubNameFormat());
            }

            MessageDispInfo messageInfo = new MessageDispInfo();
            messageInfo.MessageId = AppResources.ResourceKeys.SaveReportMessageId();
            if (commonLibrary.ShowMessage(messageInfo) == CommonEnum.FrmResults.Ok)
            {
                // 保存データのチェック
                try
                {
                    if (save(key) == null) return;
                }
                catch (Exception)
                {
                    throw;
                }

                // 保存完了 メッセージ表示
                MessageDispInfo messageInfo2 = new MessageDispInfo();
                messageInfo2.MessageId = AppResources.ResourceKeys.SaveCompleteMessageId();
                commonLibrary.ShowMessage(messageInfo2);
            }
        }

        /// <summary>
        /// Returns true when the page may be left. Unsaved changes need confirmation, and
        /// confirming deletes all temporary files before leaving.
        /// </summary>
        public bool GoToBack()
        {
            if (isChange())
            {
                MessageDispInfo messageInfo = new MessageDispInfo();
                messageInfo.MessageId = AppResources.ResourceKeys.NoSaveMessageId();
                if (commonLibrary.ShowMessage(messageInfo) == CommonEnum.FrmResults.Ok)
                {
                    fileOperatorLibrary.deleteAllTemp();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Removes a record from the in-memory list only. The files are moved back to the list at
        /// the next save, when save compares the records with Report.
        /// </summary>
        public void ReleaseMeasure()
        {
            // The last remaining record cannot be released, so a report always keeps at least one.
            if (this.MeasureRecords.Count == 1)
            {
                MessageDispInfo messageInfo = new MessageDispInfo();
                messageInfo.MessageId = AppResources.ResourceKeys.ReleaseLastMeasureMessageId();
                commonLibrary.ShowMessage(messageInfo);

                return;
            }

            MessageDispInfo messageInfo2 = new MessageDispInfo();
            messageInfo2.MessageId = AppResources.ResourceKeys.ReleaseMeasureDataMessageId();
            if (commonLibrary.ShowMessage(messageInfo2) == CommonEnum.FrmResults.Ok)
            {
                // Leaves quietly when the grid has no current item or it is not a MeasureRecord.
                if (!(listview.CurrentItem != null && listview.CurrentItem.GetType() == typeof(MeasureRecord))) return;

                string key = ((MeasureRecord)listview.CurrentItem).MeasureKey;
                MeasureRecord rec = MeasureRecords.Where(x => x.MeasureKey == key).First();
                MeasureRecords.Remove(rec);

                // The measurement date is recomputed from the records that remain.
                MeasureDate = GetEarliestMeasureStartDate();

                // 測定データ登録解除完了 メッセージ表示
                MessageDispInfo messageInfo3 = new MessageDispInfo();
                messageInfo3.MessageId = AppResources.ResourceKeys.ReleaseCompleteMessageId();
                commonLibrary.ShowMessage(messageInfo3);
            }
        }

        /// <summary>
        /// 画面の値を変更しているかチェック
        /// </summary>
        /// <returns>変更ありor変更なし</returns>
        private bool isChange()
        {
            // Returns false when no Report snapshot exists. measurecount counts records added
            // since the snapshot, and reportcount counts snapshot keys that have since been
            // released. The stamp and the two flags are not part of the comparison.
            bool changed = false;
            if (Report != null)
            {
                int measurecount = MeasureRecords.Where(x => isMove(x)).Count();
                int reportcount = Report.MeasureKeyInfo.Keys.Where(x => isMove(x)).Count();

                if (CompanyName != Report.CompanyName
                    || RapporteurName != Report.RapporteurName
                    || DivisionName != Report.DivisionName
                    || EmployeeCode != Report.EmployeeCode
                    || Comment1 != Report.ReportComment1
                    || Comment2 != Report.ReportComment2
                    || measurecount != 0
                    || reportcount != 0
                    || EditStatus1 != CommonEnum.EditStatus.None
                    || EditStatus2 != CommonEnum.EditStatus.None
                    || EditStatus3 != CommonEnum.EditStatus.None)
                {
                    changed = true;
                }
            }
            return changed;
        }

        /// <summary>
        /// True when the record's key is not in the Report snapshot, meaning the record was added
        /// since the last load or save.
        /// </summary>
        private bool isMove(MeasureRecord rec)
        {
            return Report.MeasureKeyInfo.Keys.Where(x => x.Key == rec.MeasureKey).Count() == 0;
        }

        /// <summary>
        /// True when no current record has this snapshot key, meaning it was released since the
        /// last load or save.
        /// </summary>
        private bool isMove(KeyInfo info)
        {
            return MeasureRecords.Where(x => x.MeasureKey == info.Key).Count() == 0;
        }
    }
}
