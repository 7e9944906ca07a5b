/*
 * Drives the individual report edit screen. The constructor binds to the page's record grid and
 * one text box, then either loads an existing report or builds a new one from the measure keys
 * handed over in the application info, and fills the inherited bound fields and the MeasureRecords
 * list. SavePdf and SaveReport both generate a report key for a new report and go through
 * EditReportInfo. EditReportInfo validates input, moves measure files between the measure list and
 * the report archive, writes the report data, images, optional charts and the PDF, then resets the
 * screen state to the saved report. The Report property holds the last loaded or saved report and
 * is the baseline that CheckUpdateData, GoToBack and EditReportInfo compare the edited fields and
 * records against. ReleaseMeasure changes only the in-memory record list; the matching file moves
 * happen at the next save.
 */
using App.MeasureCharts;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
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
    /// <summary>
    /// 個別報告書編集画面ViewModel
    /// </summary>
    public class ReportEdit702ViewModel : ReportEditBaseViewModel
    {
        /// <summary>
        /// 個別報告書編集画面
        /// </summary>
        private ReportEdit702 report;

        /// <summary>
        /// 測定日時データリスト
        /// </summary>
        private DataGrid measureInfogridDataGrid;

        /// <summary>
        /// 報告書コメント1入力欄
        /// </summary>
        private TextBox twoDeePintTextBox;

        /// <summary>
        /// 画面の項目名と書式
        /// </summary>
        private readonly EnvironmentMessages environmentMessages = new EnvironmentMessages();

        /// <summary>
        /// 個別報告書にグラフ記録するかフラグ
        /// </summary>
        private bool isChartFlag;

        /// <summary>
        /// 個別報告書にグラフ記録するか
        /// </summary>
        public bool IsChartFlag
        {
            get
            {
                return isChartFlag;
            }
            set
            {
                // The setter only stores the value and raises no change notification of its own;
                // the constructor and the loader both assign it from code.
                isChartFlag = value;
            }
        }

        /// <summary>
        /// 見出し
        /// </summary>
        private List<ComboItemInfo> stamps;

        /// <summary>
        /// 見出し
        /// </summary>
        public List<ComboItemInfo> Stamps
        {
            get
            {
                return stamps;
            }
            set
            {
                stamps = value;
            }
        }

        /// <summary>
        /// 選択された見出し
        /// </summary>
        private string selectedStamp;

        /// <summary>
        /// 選択された見出し
        /// </summary>
        public string SelectedStamp
        {
            get
            {
                return selectedStamp;
            }
            set
            {
                // This is assigned twice during construction: first the value returned by
                // initStampCombo, then the stamp stored in the loaded or created report, so the
                // report's value wins. EditReportInfo writes it back, and SavePdf stores it as the
                // previous selection.
                selectedStamp = value;
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="appInfo">アプリケーション情報</param>
        /// <param name="owner">親画面</param>
        /// <param name="page">個別報告書編集画面</param>
        public ReportEdit702ViewModel(AppInfo appInfo, Window owner, ReportEdit702 page)
        {
            // This runs before the report is read below, and the reading code uses appInfo and the
            // library fields.
            Init(appInfo, owner);

            //画面の設定
            report = page;
            // These are kept so that ReleaseMeasure can read the grid's current item and
            // EditReportInfo can check comment 2 directly from the text box.
            measureInfogridDataGrid = page.RecordDataGrid;
            twoDeePintTextBox = page.InputTextBox5;

            //個別報告書が新規の場合はtrue
            bool addFlag = false;
            // An empty report key means a new report. reportFilePath stays empty, and
            // ReadInitialReportInfo and EditReportInfo both test it to choose between creating and
            // loading.
            if (string.IsNullOrEmpty(appInfo.AppKeyInfo.ReportKey))
            {
                this.reportFilePath = string.Empty;
                addFlag = true;
            }
            else
            {
                this.reportFilePath = appInfo.AppKeyInfo.ReportKey;
            }

            //見出しの設定
            Stamps = new List<ComboItemInfo>();
            // The returned selection is provisional: ReadInitialReportInfo overwrites
            // SelectedStamp with the stamp held in the report it loads or creates.
            SelectedStamp = CommonXaiConnectUtil.initStampCombo(appInfo.EnvSettingInfo.Stamps, Stamps, appInfo.PreviousInfo.SelectedStamp);

            //報告書情報の読み込み
            List<string> popupKeyList;

            // popupKeyList receives the popup keys of an existing report or an empty list for a
            // new one; the constructor does not use it further.
            this.ReadInitialReportInfo(out popupKeyList);

            // These new-report defaults must come after ReadInitialReportInfo, which otherwise
            // overwrites the profile fields and IsChartFlag with the values of the freshly created
            // ReportInfo.
            if( addFlag )
            {
                //新規の場合(選択されている報告書アイテムがない場合)は選択測定データのプロファイル情報を活用する
                if( MeasureRecords.Count > 0 )
                {
                    //個別報告書起動画面から遷移してきた場合は選択された測定データを持つ
                    MeasureInfo selMeasureInfo = this.xmlOperatorLibrary.LoadMeasureInfo(MeasureRecords[0].MeasureKey);

                    // Only the first record's profile fills the four profile fields. Records are
                    // in key order, minus any keys whose detector type failed the check.
                    CompanyName = selMeasureInfo.Profile.UserInfo1;
                    DivisionName = selMeasureInfo.Profile.UserInfo2;
                    RapporteurName = selMeasureInfo.Profile.UserInfo3;
                    EmployeeCode = selMeasureInfo.Profile.UserInfo4;
                }

                //個別報告書のグラフ記録するをOnにする
                IsChartFlag = true;
            }

        }

        /// <summary>
        /// 指定された個別報告書キー情報を読み込むメソッド
        /// </summary>
        /// <param name="popupKeyList">吹き出し情報</param>
        private void ReadInitialReportInfo(out List<string> popupKeyList)
        {
            //報告書情報とデータリストを用意
            ReportInfo reportInfo;
            List<string> keys = new List<string>();
            // The out parameter is assigned on both branches. A new report passes an empty list on
            // to PopulateRecord.
            popupKeyList = new List<string>();

            if( string.IsNullOrEmpty(reportFilePath) )
            {
                //新規の場合は新たに報告書情報を作る
                reportInfo = new ReportInfo();
                // An empty key list is needed because EditReportInfo and CheckUpdateData query
                // Report.MeasureKeyInfo.Keys without null checks. For a new report, every saved
                // key is then treated as added.
                reportInfo.MeasureKeyInfo = new MeasureKeyInfo();
                reportInfo.MeasureKeyInfo.Keys = new List<KeyInfo>();

                reportInfo.SelectedStamp = appInfo.PreviousInfo.SelectedStamp;

                // A single key from measure data editing takes priority over the key list. If
                // neither is set, keys stays empty and the report starts with no records.
                if (!string.IsNullOrEmpty(appInfo.AppKeyInfo.MeasureKey))
                {
                    //測定データ編集から遷移した場合は測定キーを持つ
                    keys.Add(appInfo.AppKeyInfo.MeasureKey);
                }
                else
                {
                    if(appInfo.AppKeyInfo.MeasureKeyList != null)
                    {
                        // keys now refers to the same list object as MeasureKeyList, not a copy;
                        // the loop below only reads it.
                        keys = appInfo.AppKeyInfo.MeasureKeyList;
                    }
                }
            }
            else
            {
                //報告書情報を読み込む
                reportInfo = this.xmlOperatorLibrary.LoadReportInfo(reportFilePath);
                // This keeps only the key strings, in stored order, for the record loading loop.
                keys = reportInfo.MeasureKeyInfo.Keys.ConvertAll(delegate (KeyInfo key)
                {
                    return key.Key;
                });

                popupKeyList = reportInfo.PopupKeyList;
            }

            // Report now holds the unmodified loaded or created report. It is the baseline for
            // change detection and for deciding which measure files to move on save.
            this.Report = reportInfo;

            // The later IsNullOrEmpty tests in this method read this reassigned value. For a new
            // report they therefore rely on the created ReportInfo having an empty ReportKey.
            this.reportFilePath = reportInfo.ReportKey;
            this.ReportDate = reportInfo.ReportDate;
            this.MeasureDate = reportInfo.MeasurementStartDate;
            this.CompanyName = reportInfo.CompanyName;
            this.DivisionName = reportInfo.DivisionName;
            this.RapporteurName = reportInfo.RapporteurName;
            this.EmployeeCode = reportInfo.EmployeeCode;
            this.Comment1 = reportInfo.ReportComment1;
            this.Comment2 = reportInfo.ReportComment2;
            this.IsChartFlag = reportInfo.IsChartFlag;
            this.SelectedStamp = reportInfo.SelectedStamp;

            //保存用のパスを先に保持する
            this.ImageFile1 = this.fileOperatorLibrary.getReportPictureFilePath(reportFilePath, this.Report.ImageName1);
            // Each path and bitmap comes from reportFilePath plus the matching image name in
            // Report; slots 1 to 3 are handled independently.
            this.ImageFile2 = this.fileOperatorLibrary.getReportPictureFilePath(reportFilePath, this.Report.ImageName2);
            this.ImageFile3 = this.fileOperatorLibrary.getReportPictureFilePath(reportFilePath, this.Report.ImageName3);

            //画像の設定
            //写真  
            Bitmap1 = this.fileOperatorLibrary.getReportPicture(reportFilePath, this.Report.ImageName1);  
            Bitmap2 = this.fileOperatorLibrary.getReportPicture(reportFilePath, this.Report.ImageName2);
            Bitmap3 = this.fileOperatorLibrary.getReportPicture(reportFilePath, this.Report.ImageName3);

            //編集状態を初期化する
            this.EditStatus1 = CommonEnum.EditStatus.None;

            // Resetting all three statuses makes the loaded pictures count as unchanged in
            // CheckUpdateData.
            this.EditStatus2 = CommonEnum.EditStatus.None;

            this.EditStatus3 = CommonEnum.EditStatus.None;

            //測定データの取得
            MeasureRecords.Clear();

            // This flag gathers any PopulateRecord failure so that one error message is shown
            // after the loop instead of one per record.
            bool noExists = false;
            // countNo advances only for records that pass the detector type check, so Ids run 1 to
            // n with no gaps. With keys A, B and C where B fails, A gets Id 1 and C gets Id 2.
            int countNo = 0;

            foreach (string key in keys)
            {
                MeasureInfo measureInfo;
                // A fresh record is made per key and passed by ref to PopulateRecord.
                MeasureRecord measureRecord = new MeasureRecord(appInfo, true);
                //測定情報ファイルの読み込み
                if (string.IsNullOrEmpty(reportFilePath))
                {
                    //新規ならMeasureから読み込む
                    measureInfo = this.xmlOperatorLibrary.LoadMeasureInfo(key);
                }
                else
                {
                    // An existing report reads its measure files from the report archive, where
                    // saving moved them; a new report reads from the measure list.
                    measureInfo = this.xmlOperatorLibrary.LoadArchiveMeasureInfo(key);
                }

                // Keys whose detector type fails this check are dropped quietly: no record is
                // added, no Id is used and noExists is not set.
                if (CommonXaiConnectUtil.checkDataTypes(measureInfo.Profile.DetectorType))
                {
                    var exporter = new MapFileExporter();

                    if (!exporter.PopulateRecord(measureInfo, ref measureRecord, true, popupKeyList))
                    {
                        // A record for which PopulateRecord returns false is still numbered and
                        // added; only the warning flag is raised.
                        noExists = true;
                    }
                    measureRecord.Id = countNo + 1;
                    countNo++;

                    MeasureRecords.Add(measureRecord);
                }
            }

            // A new report has no stored measurement start date, so it is computed from the loaded
            // records. An existing report keeps the MeasureDate copied from its file above.
            if (string.IsNullOrEmpty(reportFilePath))
            {
                //新規なら測定開始日を測定データから求める
                MeasureDate = GetEarliestMeasureStartDate();
            }

            if (noExists)
            {
                //メッセージの表示
                MessageDispInfo messageDispInfo = new MessageDispInfo();
                // The message is shown at most once per load, after all records are loaded and
                // MeasureDate is set.
                messageDispInfo.MessageId = MessageIDDefinition.MI_E_ID_306;
                commonLibrary.ShowMessage(messageDispInfo);
            }
        }

        /// <summary>
        /// 編集中個別報告書情報を保存するメソッド
        /// </summary>
        /// <param name="reportKey">報告書キー情報</param>
        private ReportInfo EditReportInfo(string reportKey)
        {
            //会社名チェック
            if( this.checkLib.CheckText(this.environmentMessages.CompanyNameCLm, this.CompanyName, CommonConst.InputLimitLength30, false) == CommonEnum.CheckResults.Err )
            {
                // Each check returns null before anything is read or written, so a validation
                // failure leaves files, Report and the key lists untouched. Both callers treat
                // null as cancelled.
                return null;
            }

            //報告書姓名チェック
            if (this.checkLib.CheckText(this.environmentMessages.RapporteurCLm, this.RapporteurName, CommonConst.InputLimitLength25, false) == CommonEnum.CheckResults.Err)
            {
                return null;
            }

            //報告書部署名チェック
            if (this.checkLib.CheckText(this.environmentMessages.DivisionCLm, this.DivisionName, CommonConst.InputLimitLength60, false) == CommonEnum.CheckResults.Err)
            {
                return null;
            }

            //報告書社員番号チェック
            if (this.checkLib.CheckText(this.environmentMessages.EmployeeCodeCLm, this.EmployeeCode, CommonConst.InputLimitLength5, false) == CommonEnum.CheckResults.Err)
            {
                return null;
            }

            //報告書コメント1チェック
            if (this.checkLib.CheckText(this.environmentMessages.ReportCommentCLm, this.Comment1, 400, false) == CommonEnum.CheckResults.Err)
            {
                // Comment 1 uses a literal limit of 400 where the other fields use CommonConst
                // values.
                return null;
            }

            //報告書コメント2チェック
            if (this.checkLib.CheckTextLineCount(this.environmentMessages.ReportCommentCLm, twoDeePintTextBox, 10, 40) == CommonEnum.CheckResults.Err)
            {
                // Comment 2 is checked through the page text box with the limits 10 and 40, while
                // the value saved below comes from the Comment2 property.
                return null;
            }

            //報告書情報を読み込む
            ReportInfo editReportInfo;

            if (string.IsNullOrEmpty(this.reportFilePath))
            {
                editReportInfo = new ReportInfo();
                // reportKey is used only for a new report; an existing report keeps the key
                // already stored in its file.
                editReportInfo.ReportKey = reportKey;

                editReportInfo.SelectedStamp = appInfo.PreviousInfo.SelectedStamp;
            }
            else
            {
                // The report is reloaded from disk so that stored values this method does not set
                // are kept as they are in the file.
                editReportInfo = this.xmlOperatorLibrary.LoadReportInfo(this.reportFilePath);
            }

            // The report date is always the save time in InfoDateFormat, not the date shown on
            // screen.
            editReportInfo.ReportDate = DateTime.Now.ToString(this.environmentMessages.InfoDateFormat);
            editReportInfo.CompanyName = CompanyName;
            editReportInfo.RapporteurName = RapporteurName;
            editReportInfo.DivisionName = DivisionName;
            editReportInfo.EmployeeCode = EmployeeCode;
            editReportInfo.ReportComment1 = Comment1;
            editReportInfo.ReportComment2 = Comment2;
            editReportInfo.IsChartFlag = IsChartFlag;
            editReportInfo.SelectedStamp = SelectedStamp;
            // The base class applies the image names before SaveReportInfo writes the report
            // below.
            base.ApplyImageNames(editReportInfo);

            //選択された個別報告書の測定日時の開始日と終了日を求める
            DateTime? minStartDate = null;
            // Example: records starting at 09:00 and 08:30 and ending at 10:00 and 11:15 on the
            // same day give 08:30 and 11:15. Values that convert to null are skipped, and with
            // none convertible the stored date is an empty string.
            DateTime? maxEndDate = null;

            List<KeyInfo> addKeys = new List<KeyInfo>();

            //追加したデータをMeasureに格納
            for (int i = 0; i < MeasureRecords.Count; i++)
            {
                var measureRecord = MeasureRecords[i];

                //個別報告書ファイル用のキー情報の作成
                KeyInfo addKey = new KeyInfo();

                // Key Ids follow the current grid order from 1, so releasing a record renumbers
                // the records after it on save.
                addKey.Id = i + 1;
                addKey.Key = measureRecord.MeasureKey;

                addKeys.Add(addKey);

                DateTime? startDateTime = CommonUtil.ConvertFromStringDateTime(measureRecord.MeasureStartDate, environmentMessages.InfoDateFormat);
                if (startDateTime != null)
                {
                    if (minStartDate != null)
                    {
                        // A CompareTo result above zero means the stored minimum is later than
                        // this start, so the earlier start replaces it.
                        if (minStartDate.Value.CompareTo(startDateTime.Value) > 0)
                        {
                            minStartDate = startDateTime;
                        }
                    }
                    else
                    {
                        minStartDate = startDateTime;
                    }
                }

                var endDateTime = CommonUtil.ConvertFromStringDateTime(measureRecord.MeasureEndDate, environmentMessages.InfoDateFormat);
                if (endDateTime != null)
                {
                    if (maxEndDate != null)
                    {
                        // A CompareTo result below zero means the stored maximum is earlier than
                        // this end, so the later end replaces it.
                        if (maxEndDate.Value.CompareTo(endDateTime.Value) < 0)
                        {
                            maxEndDate = endDateTime;
                        }
                    }
                    else
                    {
                        maxEndDate = endDateTime;
                    }
                }
            }

            // Both dates are written with the same format they were parsed with.
            editReportInfo.MeasurementStartDate = (minStartDate != null) ? minStartDate.Value.ToString(this.environmentMessages.InfoDateFormat) : string.Empty;
            editReportInfo.MeasurementEndDate = (maxEndDate != null) ? maxEndDate.Value.ToString(this.environmentMessages.InfoDateFormat) : string.Empty;

            editReportInfo.MeasureKeyInfo = new MeasureKeyInfo();
            // The key list is replaced wholesale. The previous keys survive only in Report, which
            // the next two loops compare against.
            editReportInfo.MeasureKeyInfo.Keys = addKeys;

            //Measureにある測定情報は個別報告書用のアーカイブにコピーする。
            foreach (var addKey in editReportInfo.MeasureKeyInfo.Keys)
            {
                //前の報告書情報にない場合はMeasureからアーカイブへ移す
                if (Report.MeasureKeyInfo.Keys.Where(key => key.Key == addKey.Key).Count() == 0)
                {
                    // Keys from the previous report already sit in the archive, so only newly
                    // added keys are moved from the measure list. For a new report, that is every
                    // key.
                    this.fileOperatorLibrary.MoveMeasureToArchive(addKey.Key);
                }

                // Every current key, new or kept, has its archived measure file stamped with this
                // report's key. This relies on the move above having happened first.
                MeasureInfo addMeasureInfo = this.xmlOperatorLibrary.LoadArchiveMeasureInfo(addKey.Key);
                addMeasureInfo.ReportKey = editReportInfo.ReportKey;
                this.xmlOperatorLibrary.SaveArchiveMeasureInfo(addMeasureInfo);

            }

            //前の情報のうち、削除する項目のアーカイブをListへ戻す
            foreach (var key in Report.MeasureKeyInfo.Keys)
            {
                // A previous key that is no longer in the grid was released. Its file goes back to
                // the measure list and its report key is cleared there, so the load after the move
                // reads from the list, not the archive.
                if (editReportInfo.MeasureKeyInfo.Keys.Where(k => k.Key == key.Key).Count() == 0)
                {
                    //編集中の個別報告書ファイルから解除されたキーはアーカイブから移す
                    this.fileOperatorLibrary.MoveMeasureToList(key.Key);

                    //測定情報ファイルの読み込み
                    MeasureInfo removeMeasureInfo = this.xmlOperatorLibrary.LoadMeasureInfo(key.Key);
                    removeMeasureInfo.ReportKey = string.Empty;
                    this.xmlOperatorLibrary.SaveMeasureInfo(removeMeasureInfo);
                }
            }

            //個別報告書情報を保存する
            this.xmlOperatorLibrary.SaveReportInfo(editReportInfo);

            //画像を保存する
            SaveReportImages(editReportInfo);

            //グラフ記録する場合はグラフも保存する
            if (editReportInfo.IsChartFlag)
            {
                // Charts are rendered only when the flag is set: one per record in grid order,
                // onto the page's ContentGrid, from each archived measure file, before CreatePdf
                // runs.
                MeasureChartRenderer chartRenderer = new MeasureChartRenderer(appInfo);

                for (int i = 0; i < MeasureRecords.Count; i++)
                {
                    var measureRecord = MeasureRecords[i];

                    //アーカイブ個別報告書ファイル用のキー情報
                    MeasureInfo addMeasureInfo = this.xmlOperatorLibrary.LoadArchiveMeasureInfo(measureRecord.MeasureKey);

                    chartRenderer.RenderChart(report.ContentGrid, addMeasureInfo, true);
                }
            }

            //PDFにする処理
            PdfOperatorLibrary pocLibrary = new PdfOperatorLibrary(appInfo);

            // The PDF is built after the report data and images are saved. SavePdf then copies the
            // PDF found under this report key.
            pocLibrary.CreatePdf(editReportInfo);

            // Report becomes the saved report only now, after the move loops have compared against
            // the previous one; this resets the baseline for CheckUpdateData.
            this.Report = editReportInfo;

            // For a new report, reportFilePath becomes the generated key, so the next save loads
            // this file instead of creating another.
            this.reportFilePath = editReportInfo.ReportKey;
            this.ReportDate = editReportInfo.ReportDate;

            //保存用のパスを先に保持する
            this.ImageFile1 = this.fileOperatorLibrary.getReportPictureFilePath(reportFilePath, this.Report.ImageName1);
            // Paths, bitmaps and edit statuses are refreshed the same way as on load, so the saved
            // pictures count as unchanged.
            this.ImageFile2 = this.fileOperatorLibrary.getReportPictureFilePath(reportFilePath, this.Report.ImageName2);
            this.ImageFile3 = this.fileOperatorLibrary.getReportPictureFilePath(reportFilePath, this.Report.ImageName3);

            //画像の設定
            //写真  
            Bitmap1 = this.fileOperatorLibrary.getReportPicture(reportFilePath, this.Report.ImageName1);
            Bitmap2 = this.fileOperatorLibrary.getReportPicture(reportFilePath, this.Report.ImageName2);
            Bitmap3 = this.fileOperatorLibrary.getReportPicture(reportFilePath, this.Report.ImageName3);

            //編集状態を初期化する
            this.EditStatus1 = CommonEnum.EditStatus.None;
            this.EditStatus2 = CommonEnum.EditStatus.None;
            this.EditStatus3 = CommonEnum.EditStatus.None;

            //測定データ編集から遷移された場合は、
            //作成した登録情報を遷移元の編集データリストから削除する
            if (!string.IsNullOrEmpty(appInfo.AppKeyInfo.MeasureKey))
            {
                // With a single handed-over key, only that key is removed from the list; other
                // keys in it stay even if this report now holds them.
                if (appInfo.AppKeyInfo.MeasureKeyList != null && appInfo.AppKeyInfo.MeasureKeyList.Contains(appInfo.AppKeyInfo.MeasureKey))
                {
                    //登録情報を遷移元の編集データリストから削除
                    appInfo.AppKeyInfo.MeasureKeyList.Remove(appInfo.AppKeyInfo.MeasureKey);
                }

                //測定データ編集の情報を削除する
                appInfo.AppKeyInfo.MeasureKey = null;
            }
            else
            {
                // Without a single key, every key of the saved report is removed from the
                // handed-over list, so measure data now in this report no longer appears there.
                if (appInfo.AppKeyInfo.MeasureKeyList != null)
                {
                    //編集データリストを取得
                    foreach (var key in this.Report.MeasureKeyInfo.Keys)
                    {
                        //登録情報を遷移元の編集データリストから削除
                        if (appInfo.AppKeyInfo.MeasureKeyList.Contains(key.Key))
                        {
                            appInfo.AppKeyInfo.MeasureKeyList.Remove(key.Key);
                        }
                    }

                    //測定データ編集の情報を削除する
                    appInfo.AppKeyInfo.MeasureKey = null;
                }
            }

            // A non-null result means success; SavePdf and SaveReport only test it against null.
            return editReportInfo;
        }

        /// <summary>
        /// 個別報告書のPDF作成を行うメソッド
        /// </summary>
        public void SavePdf()
        {
            // This object is reused for both the error message and the completion message below.
            MessageDispInfo messageDispInfo = new MessageDispInfo();

            //編集処理中フラグを初期化する
            bool isEditError = false;

            // The key is computed before the dialog opens so that the suggested file name matches
            // the key the report is saved under.
            string selReportKey = this.reportFilePath;
            if (string.IsNullOrEmpty(this.reportFilePath))
            {
                //新規時のレポートキー
                selReportKey = this.environmentMessages.ReportKeyPrefix + DateTime.Now.ToString(this.environmentMessages.ReportKeyFormat);
            }

            //ファイルを開く画面を設定する
            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog();
            // The dialog starts in the folder remembered from the last PDF save.
            FileUtil.SetInitialDirectory(sfd, appInfo.PreviousInfo.ReportSaveFolder);
            //ファイル名を設定する
            sfd.FileName = selReportKey + this.environmentMessages.DetailReportPdfPostfix;
            // The suggested name is the report key plus .pdf, so a new report shows Report_
            // followed by fourteen digits and .pdf.
            sfd.Filter = this.environmentMessages.PDFFilter;

            //ダイアログを表示する
            if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    // The finally block clears the wait cursor on every exit, including the early
                    // return on validation failure and a rethrown exception.
                    Mouse.OverrideCursor = Cursors.Wait;

                    //編集中Xaiファイルの作成
                    ReportInfo reportInfo = this.EditReportInfo(selReportKey);
                    // A null result means validation failed. Returning here skips the copy and
                    // also skips remembering the folder and stamp below.
                    if( reportInfo == null )
                    {
                        return;
                    }

                    //Xai_Reportフォルダへコピー
                    isEditError = this.fileOperatorLibrary.CopyFile(this.fileOperatorLibrary.getReportPdfFilePath(selReportKey), sfd.FileName, true);

                    // isEditError holds the copy result. False shows the error message here; true
                    // leads to the completion message after the cursor is restored.
                    if ( !isEditError )
                    {
                        messageDispInfo.MessageId = MessageIDDefinition.MI_E_ID_319;
                        commonLibrary.ShowMessage(messageDispInfo);
                    }
                }
                catch (System.Exception)
                {
                    throw;
                }
                finally
                {
                    Mouse.OverrideCursor = null;
                }

                // Folder and stamp are remembered whenever EditReportInfo succeeded, even if the
                // copy then failed.
                appInfo.PreviousInfo.ReportSaveFolder = System.IO.Path.GetDirectoryName(sfd.FileName);
                appInfo.PreviousInfo.SelectedStamp = SelectedStamp;

                if ( isEditError )
                {
                    //PDFが保存された場合はメッセージを表示
                    messageDispInfo.MessageId = MessageIDDefinition.MI_I_ID_302;
                    commonLibrary.ShowMessage(messageDispInfo);
                }
            }
        }

        /// <summary>
        /// 報告書を保存するメソッド
        /// </summary>
        public void SaveReport()
        {
            // The key is generated before the confirmation and passed to EditReportInfo, which
            // uses it only for a new report.
            string selReportKey = this.reportFilePath;
            if (string.IsNullOrEmpty(this.reportFilePath))
            {
                //新規時のレポートキー
                selReportKey = this.environmentMessages.ReportKeyPrefix + DateTime.Now.ToString(this.environmentMessages.ReportKeyFormat);
            }

            //データを保存するか促すメッセージダイアログを表示する
            MessageDispInfo messageDispInfo = new MessageDispInfo();
            // Nothing is validated or written until the user confirms.
            messageDispInfo.MessageId = MessageIDDefinition.MI_Q_ID_306;

            //「はい」が押された場合
            if (commonLibrary.ShowMessage(messageDispInfo) == CommonEnum.FrmResults.Ok)
            {
                try
                {
                    //編集中Xaiファイルの作成
                    ReportInfo reportInfo = this.EditReportInfo(selReportKey);
                    if (reportInfo == null)
                    {
                        // A validation failure returns without the success message. Unlike
                        // SavePdf, this path never stores the stamp in PreviousInfo.
                        return;
                    }
                }
                catch (System.Exception)
                {
                    throw;
                }

                //保存完了メッセージの表示
                MessageDispInfo successInfo = new MessageDispInfo();
                successInfo.MessageId = MessageIDDefinition.MI_I_ID_307;
                commonLibrary.ShowMessage(successInfo);
            }
            //いいえを押された場合
            else
            {
                return;
            }
        }

        /// <summary>
        /// 戻るボタンを押した場合に保存ダイアログを表示できるメソッド
        /// </summary>
        public bool GoToBack()
        {
            // Returns true when the screen may be left: at once when nothing changed, or after
            // confirmation otherwise. False keeps the user on the screen.
            if( CheckUpdateData() )
            {
                //「前処理に戻りますか」画面を開く
                MessageDispInfo messageDispInfo = new MessageDispInfo();
                messageDispInfo.MessageId = MessageIDDefinition.MI_Q_ID_308;
                if (commonLibrary.ShowMessage(messageDispInfo) == CommonEnum.FrmResults.Ok)
                {
                    //編集中ファイルの削除
                    this.fileOperatorLibrary.deleteAllTemp();
                    // Temporary files are deleted only on this confirmed path; leaving with no
                    // changes skips deleteAllTemp.
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 測定データ解除を行うメソッド
        /// </summary>
        public void ReleaseMeasure()
        {
            // With exactly one record, releasing is refused, so this method never empties a
            // one-record list.
            if (this.MeasureRecords.Count == 1)
            {
                //一件しかない場合はメッセージ表示のみ
                MessageDispInfo messageDispNotDatalistInfo = new MessageDispInfo();
                messageDispNotDatalistInfo.MessageId = MessageIDDefinition.MI_E_ID_309;
                commonLibrary.ShowMessage(messageDispNotDatalistInfo);
            }
            else
            {
                //解除してよいか確認するダイアログを立ち上げる
                MessageDispInfo messageDispInfo = new MessageDispInfo();
                messageDispInfo.MessageId = MessageIDDefinition.MI_Q_ID_309;
                //「はい」が押された場合
                if (commonLibrary.ShowMessage(messageDispInfo) == CommonEnum.FrmResults.Ok)
                {
                    // These checks run after the confirmation. With no current row, or a row that
                    // is not a MeasureRecord, the dialog is answered but nothing changes and no
                    // message follows.
                    if (measureInfogridDataGrid.CurrentItem == null) return;
                    if (measureInfogridDataGrid.CurrentItem.GetType() != typeof(MeasureRecord)) return;

                    // The grid item is matched back to the list by MeasureKey; with duplicate
                    // keys, only the first matching record is removed.
                    var currnetItemKey = ((MeasureRecord)measureInfogridDataGrid.CurrentItem).MeasureKey;
                    //データグリッドから削除する
                    var currnetItem = this.MeasureRecords.Where(item => item.MeasureKey == currnetItemKey).First();

                    // Only the in-memory list changes, and MeasureDate is recomputed from what
                    // remains. The file returns to the measure list on the next save, when
                    // EditReportInfo finds its key missing.
                    MeasureRecords.Remove(currnetItem);

                    //解除後の測定開始日時の取得
                    MeasureDate = GetEarliestMeasureStartDate();

                    //解除しました
                    MessageDispInfo complete = new MessageDispInfo();
                    complete.MessageId = MessageIDDefinition.MI_I_ID_303;
                    commonLibrary.ShowMessage(complete);
                }
                //データグリッドは何もしない
            }
        }

        /// <summary>
        /// 報告書情報の更新確認を行う
        /// </summary>
        private bool CheckUpdateData()
        {
            // Returns false when Report is null. Otherwise it returns true if any listed field,
            // the record set or a picture status differs from Report.
            bool ret = false;

            // Example: with Report keys A and B and records B and C, measureDataCount is 1 for C
            // and removedKeyCount is 1 for A. A swap therefore counts as a change even though the
            // number of records is the same.
            if (this.Report != null)
            {
                //追加された測定データ数
                int measureDataCount =
                    this.MeasureRecords.Where(data => GetMeasureStateExists(data)).Count();

                //解除された測定データ数
                int removedKeyCount =
                    this.Report.MeasureKeyInfo.Keys.Where(key => GetKeyStateExists(key)).Count();

                //データの変更の有無を確認
                if (this.CompanyName != this.Report.CompanyName      //会社名
                    || this.RapporteurName != this.Report.RapporteurName  //報告者名
                    || this.DivisionName != this.Report.DivisionName    //部署名
                    || this.EmployeeCode != this.Report.EmployeeCode    //社員番号
                    || this.Comment1 != this.Report.ReportComment1      //報告書コメント1
                    || this.Comment2 != this.Report.ReportComment2      //報告書コメント2
                    || measureDataCount != 0                             //追加された測定データ
                    || removedKeyCount != 0                              //解除された測定データ
                    || this.EditStatus1 != CommonEnum.EditStatus.None    //会社名編集フラグ
                    || this.EditStatus2 != CommonEnum.EditStatus.None   //部署名編集フラグ
                    || this.EditStatus3 != CommonEnum.EditStatus.None //報告者名編集フラグ
                    )
                {
                    //1つでも違えばtrue
                    ret = true;
                }
            }

            // IsChartFlag and SelectedStamp are not compared, so changing only those does not
            // bring up the leave confirmation in GoToBack.
            return ret;

        }

        /// <summary>
        /// 測定データと個別報告書ファイルに格納された測定データを比べて
        /// 存在しているかどうか判別する
        /// </summary>
        /// <param name="selectMeasureRecord">一致確認する測定データ</param>
        /// <returns>個別報告書ファイルに存在しない場合true</returns>
        private bool GetMeasureStateExists(MeasureRecord selectMeasureRecord)
        {
            // True when the record's key is absent from Report, meaning the record was added since
            // the last load or save.
            return this.Report.MeasureKeyInfo.Keys.Where(key => key.Key == selectMeasureRecord.MeasureKey).Count() == 0;
        }

        /// <summary>
        /// 個別報告書ファイルに格納されたキーと測定データを比べて
        /// 存在しているかどうか判別する
        /// </summary>
        /// <param name="selectKey">一致確認するキー情報</param>
        /// <returns>測定データに存在しない場合true</returns>
        private bool GetKeyStateExists(KeyInfo selectKey)
        {
            // True when the stored key has no record in the grid, meaning it was released since
            // the last load or save.
            return this.MeasureRecords.Where(record => record.MeasureKey == selectKey.Key).Count() == 0;
        }

    

        #region 画面の項目名と書式

        /// <summary>
        /// 個別報告書編集画面の項目名と書式
        /// </summary>
        private class EnvironmentMessages
        {
            /// <summary>
            /// These labels are passed to the validation checks as the field names for their
            /// messages.
            /// </summary>
            public readonly string CompanyNameCLm = "会社名";
            public readonly string RapporteurCLm = "報告者名";
            public readonly string DivisionCLm = "部署名";
            public readonly string EmployeeCodeCLm = "社員番号";
            public readonly string ReportCommentCLm = "コメント";
            /// <summary>
            /// This format is used both to parse record dates and to write report dates, so stored
            /// date text must follow it for the earliest and latest dates to be found.
            /// </summary>
            public readonly string InfoDateFormat = "yyyy/MM/dd HH:mm:ss";        // 報告日・測定日時
            public readonly string ReportKeyPrefix = "Report_";                   // 報告書キーの接頭辞
            /// <summary>
            /// Report key timestamps have one-second resolution.
            /// </summary>
            public readonly string ReportKeyFormat = "yyyyMMddHHmmss";            // 報告書キーの日時部
            public readonly string DetailReportPdfPostfix = ".pdf";
            /// <summary>
            /// The filter follows the SaveFileDialog pattern of display text and extension pattern
            /// separated by a bar.
            /// </summary>
            public readonly string PDFFilter = "PDFファイル (*.pdf)|*.pdf";
        }

        #endregion
    }
}
