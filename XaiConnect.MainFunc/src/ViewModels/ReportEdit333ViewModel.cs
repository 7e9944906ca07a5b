/*
 * Backs an edit screen for a report built from type-333 measurements, loading an existing report
 * or starting a new one and saving it as report XML plus a PDF. The constructor decides new or
 * existing from the report key, fills the screen through setData, and for a new report copies
 * profile user fields from the first record's measurement. SavePdf and SaveReport both call
 * getData, which validates the fields, moves measurement files between the list and the archive,
 * writes the report XML and images, optionally draws charts, and creates the PDF. reportFilePath
 * and Report are the shared state: an empty reportFilePath means unsaved, and Report holds the
 * last loaded or saved report, which is the baseline for change detection and archive moves.
 * ReleaseMeasure and GoToBack work only on in-memory records until the next save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Input;
using App.MeasureCharts;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.MainFunc.Class.Views;
using PeltaLio.XaiConnect.SubFunc.Class.Info;

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels
{
    /// <summary>
    /// Works through base members such as MeasureRecords, Report, reportFilePath, the bound text
    /// properties and the xml, file, check and common libraries, which every method here reads or
    /// writes.
    /// </summary>
    public class ReportEdit333ViewModel : ReportEditBaseViewModel
    {
        #region 画面

        /// <summary>
        /// View
        /// </summary>
        private ReportEdit333 _parent;

        /// <summary>
        /// データグリッド
        /// </summary>
        private System.Windows.Controls.DataGrid _gridViewData;

        /// <summary>
        /// コメント
        /// </summary>
        private System.Windows.Controls.TextBox _txtComment2;

        #endregion

        #region プロパティ

        /// <summary>
        /// GRAPH添付の有効／無効
        /// </summary>
        private bool _isChartFlag;
        /// <summary>
        /// Starts true in the constructor, is overwritten from the loaded report, and is forced
        /// false by setData when no record is in Monitor mode; getData stores it in the report and
        /// draws charts only while it is true.
        /// </summary>
        public bool IsChartFlag
        {
            get { return _isChartFlag; }
            set { _isChartFlag = value; }
        }

        /// <summary>
        /// 測定結果添付の有効／無効
        /// </summary>
        private bool _isResultFlag;
        /// <summary>
        /// Copied from the loaded report in setData and written back to the report by getData;
        /// nothing else in this class reads it.
        /// </summary>
        public bool IsResultFlag
        {
            get { return _isResultFlag; }
            set { _isResultFlag = value; }
        }
        /// <summary>
        /// 新聞印添付リスト
        /// </summary>
        private List<ComboItemInfo> _stamps;
        /// <summary>
        /// Filled by initStampCombo in the constructor from the environment's stamp settings.
        /// </summary>
        public List<ComboItemInfo> Stamps
        {
            get { return _stamps; }
            set { _stamps = value; }
        }

        /// <summary>
        /// 新聞印添付のSelectedキー
        /// </summary>
        private string _selectedStamp;
        /// <summary>
        /// Its first value is the one returned by initStampCombo, but setData replaces it with the
        /// report's stamp; on save it goes into the report and into the previous-session info.
        /// </summary>
        public string SelectedStamp
        {
            get { return _selectedStamp; }
            set { _selectedStamp = value; }
        }

        #endregion

        #region コンストラクタ

        public ReportEdit333ViewModel(AppInfo appInfo, Window owner, ReportEdit333 page)
        {
            // Init runs before anything below reads appInfo or the library members.
            this.Init(appInfo, owner);

            this.IsChartFlag = true;
            this.IsResultFlag = true;

            // The grid and the comment text box are kept because ReleaseMeasure reads the grid's
            // current item and getData checks line counts on the text box itself.
            this._parent = page;
            this._gridViewData = page.recordGrid;
            this._txtComment2 = page.fifthTextBox;

            // 測定者情報がない場合は初期化
            bool isProfile = false;

            // An empty report key marks a new report; the rest of the class treats an empty
            // reportFilePath the same way until the first save gives it a key.
            if (string.IsNullOrEmpty(this.appInfo.AppKeyInfo.ReportKey))
            {
                // 報告書で新規登録時のみに設定
                this.reportFilePath = string.Empty;
                // isProfile is true only for a new report, and after setData it decides whether
                // the person fields are filled from a measurement profile.
                isProfile = true;
            }
            else
            {
                this.reportFilePath = this.appInfo.AppKeyInfo.ReportKey;
            }

            // 新聞印
            this.Stamps = new List<ComboItemInfo>();
            // For a new report setData sets the stamp to the previous-session stamp again, and for
            // an existing report it replaces this value with the saved one.
            this.SelectedStamp = CommonXaiConnectUtil.initStampCombo(this.appInfo.EnvSettingInfo.Stamps, this.Stamps, this.appInfo.PreviousInfo.SelectedStamp);

            // setData fills popupKeyList with an empty list for a new report or with the saved
            // report's popup keys, and passes it to each record it builds.
            List<string> popupKeyList;

            // 値設定
            this.setData(out popupKeyList);

            // 報告書情報を表示していて、測定データがある場合かつプロファイルを適用した場合
            if (isProfile && this.MeasureRecords.Count > 0)
            {
                // The first record's measurement is read with LoadMeasureInfo, from the list
                // rather than the archive, which matches a new report whose measurements have not
                // been moved yet; the four user fields replace what setData copied from the blank
                // ReportInfo.
                var measureInfo = this.xmlOperatorLibrary.LoadMeasureInfo(this.MeasureRecords[0].MeasureKey);

                this.CompanyName = measureInfo.Profile.UserInfo1;
                this.DivisionName = measureInfo.Profile.UserInfo2;
                this.RapporteurName = measureInfo.Profile.UserInfo3;
                this.EmployeeCode = measureInfo.Profile.UserInfo4;
            }
        }

        #endregion

        #region メソッド(値関係)

        /// <summary>
        /// 値設定
        /// </summary>
        private void setData(out List<string> popupKeyList)
        {
            ReportInfo ri;
            List<string> measureKeys = new List<string>();
            popupKeyList = new List<string>();

            // 処理判定
            if (string.IsNullOrEmpty(this.reportFilePath))
            {
                // A new report starts with an empty key list, so getData and isDataChanged treat
                // every record shown as added.
                ri = new ReportInfo();
                ri.MeasureKeyInfo = new MeasureKeyInfo();
                ri.MeasureKeyInfo.Keys = new List<KeyInfo>();

                ri.SelectedStamp = this.appInfo.PreviousInfo.SelectedStamp;

                // GRAPHからの場合
                if (!string.IsNullOrEmpty(this.appInfo.AppKeyInfo.MeasureKey))
                {
                    // A single chart key takes precedence over the list; when both are empty,
                    // measureKeys stays empty and the grid starts with no records.
                    measureKeys.Add(this.appInfo.AppKeyInfo.MeasureKey);
                }
                // 測定データ一覧からの場合
                else if (this.appInfo.AppKeyInfo.MeasureKeyList != null)
                {
                    // measureKeys now refers to the same list object as MeasureKeyList; the loop
                    // below only reads it.
                    measureKeys = this.appInfo.AppKeyInfo.MeasureKeyList;
                }
            }
            else
            {

                // 既存情報をロードし表示
                ri = this.xmlOperatorLibrary.LoadReportInfo(this.reportFilePath);

                // 報告書キー設定
                measureKeys = ri.MeasureKeyInfo.Keys.ConvertAll<string>(delegate (KeyInfo u) { return u.Key; });

                // ポップアップ
                popupKeyList = ri.PopupKeyList;
            }

            // バックアップ保管
            this.Report = ri;

            // 情報登録
            this.reportFilePath = ri.ReportKey;
            // reportFilePath was reassigned from ri.ReportKey just above, and the archive-or-list
            // choice in the loop and the new-report check after it test that value.
            this.ReportDate = ri.ReportDate;
            this.MeasureDate = ri.MeasurementStartDate;
            this.CompanyName = ri.CompanyName;
            this.DivisionName = ri.DivisionName;
            this.RapporteurName = ri.RapporteurName;
            this.EmployeeCode = ri.EmployeeCode;
            this.Comment1 = ri.ReportComment1;
            this.Comment2 = ri.ReportComment2;

            // These replace the true values set in the constructor with whatever the ReportInfo
            // holds.
            this.IsChartFlag = ri.IsChartFlag;
            this.IsResultFlag = ri.IsResultFlag;

            this.SelectedStamp = ri.SelectedStamp;

            // ファイルパス
            this.ImageFile1 = this.fileOperatorLibrary.getReportPictureFilePath(this.reportFilePath, this.Report.ImageName1);
            // Each of the three image slots gets both a file path and a bitmap, resolved from the
            // report key and the stored image name.
            this.ImageFile2 = this.fileOperatorLibrary.getReportPictureFilePath(this.reportFilePath, this.Report.ImageName2);
            this.ImageFile3 = this.fileOperatorLibrary.getReportPictureFilePath(this.reportFilePath, this.Report.ImageName3);

            // イメージ
            this.Bitmap1 = this.fileOperatorLibrary.getReportPicture(this.reportFilePath, this.Report.ImageName1);
            this.Bitmap2 = this.fileOperatorLibrary.getReportPicture(this.reportFilePath, this.Report.ImageName2);
            this.Bitmap3 = this.fileOperatorLibrary.getReportPicture(this.reportFilePath, this.Report.ImageName3);

            // Edit statuses start at None so that isDataChanged reports an image change only after
            // the user edits an image.
            this.EditStatus1 = CommonEnum.EditStatus.None;
            this.EditStatus2 = CommonEnum.EditStatus.None;
            this.EditStatus3 = CommonEnum.EditStatus.None;

            bool isReEdit = false;

            int idNum = 0;

            // Set by any record in Monitor mode and used after the loop to enable or disable the
            // chart option.
            bool isIncludeGraphMode = false;

            foreach (var measureKey in measureKeys)
            {
                MeasureInfo measure;

                // A new report reads measurements from the list, while a saved report reads them
                // from the archive, because saving moves every included measurement into the
                // archive.
                if (string.IsNullOrEmpty(this.reportFilePath))
                {
                    measure = this.xmlOperatorLibrary.LoadMeasureInfo(measureKey);
                }
                else
                {
                    measure = this.xmlOperatorLibrary.LoadArchiveMeasureInfo(measureKey);
                }

                // The record is created before the type check, but a measurement that is not type
                // 333 is dropped: it is not added and uses no id.
                MeasureRecord mr = new MeasureRecord(this.appInfo, true);

                // 333の場合
                if (measure.Profile.DetectorType == (int)CommonEnum.DataTypes.Type333)
                {
                    MapFileExporter helper = new MapFileExporter();
                    // A false result means the record could not be filled completely, and a single
                    // message is shown after the loop rather than one per record.
                    bool isResult = helper.PopulateRecord(measure, ref mr, true, popupKeyList);

                    if (!isResult)
                    {
                        isReEdit = true;
                    }

                    // Ids count up from 1 over added records only; keys A (333), B (other type), C
                    // (333) give A id 1 and C id 2.
                    mr.Id = idNum + 1;
                    idNum++;

                    this.MeasureRecords.Add(mr);

                    // 計測モードがグラフ式の測定データが含まれているかチェックする
                    if (measure.MData333.DataMode == CommonEnum.DataModes333.Monitor)
                    {
                        isIncludeGraphMode = true;
                    }
                }
            }

            // GRAPH添付の切替
            // 測定データにグラフ式が1件もない場合はチェックボックスを無効化
            if (!isIncludeGraphMode)
            {
                // Disables the chart checkbox on the view and clears the flag, overriding the
                // saved value, so getData draws no charts for this report.
                this._parent.firstCheckBox.IsEnabled = false;
                this.IsChartFlag = false;
            }

            // 新規
            if (string.IsNullOrEmpty(this.reportFilePath))
            {
                // For a new report the measure date is the earliest start among the loaded records
                // instead of the blank ReportInfo's value.
                this.MeasureDate = this.GetEarliestMeasureStartDate();
            }

            // isReEdit is set when any record failed to populate.
            if (isReEdit)
            {
                MessageDispInfo outputMessage = new MessageDispInfo();
                outputMessage.MessageId = AppResources.ResourceKeys.DispReadMeasureMessageId();
                this.commonLibrary.ShowMessage(outputMessage);
            }
        }

        /// <summary>
        /// 値取得
        /// </summary>
        private ReportInfo getData(string ownerPath)
        {
            // 会社名チェック
            if (this.checkLib.CheckText(AppResources.ResourceKeys.AttentionCompanyField()
                    , this.CompanyName, CommonConst.InputLimitLength30, false) == CommonEnum.CheckResults.Err)
            {
                // Each check returns null at the first failing field, and nothing has been written
                // to disk at that point; the limits passed are 30, 25, 60, 5 and 400 in the order
                // company, rapporteur, division, employee code, comment 1.
                return null;
            }

            // 立案者チェック
            if (this.checkLib.CheckText(AppResources.ResourceKeys.AttentionRapporteurField()
                    , this.RapporteurName, CommonConst.InputLimitLength25, false) == CommonEnum.CheckResults.Err)
            {
                return null;
            }

            // 部署名チェック
            if (this.checkLib.CheckText(AppResources.ResourceKeys.AttentionDivisionField()
                    , this.DivisionName, CommonConst.InputLimitLength60, false) == CommonEnum.CheckResults.Err)
            {
                return null;
            }

            // 社員番号チェック
            if (this.checkLib.CheckText(AppResources.ResourceKeys.AttentionEmployeeCodeField()
                    , this.EmployeeCode, CommonConst.InputLimitLength5, false) == CommonEnum.CheckResults.Err)
            {
                return null;
            }

            // コメント①チェック
            if (this.checkLib.CheckText(AppResources.ResourceKeys.AttentionComment1Field()
                    , this.Comment1, 400, false) == CommonEnum.CheckResults.Err)
            {
                return null;
            }

            // コメント②チェック
            if (this.checkLib.CheckTextLineCount(AppResources.ResourceKeys.AttentionComment2Field()
                    , this._txtComment2, 10, 40) == CommonEnum.CheckResults.Err)
            {
                // Comment 2 is checked through the text box control with the limits 10 and 40
                // rather than through the Comment2 property.
                return null;
            }

            ReportInfo ri;

            // 処理判定
            if (string.IsNullOrEmpty(this.reportFilePath))
            {
                ri = new ReportInfo();
                // The new report takes ownerPath as its key; the archive pass below writes this
                // key into each measurement, and it becomes reportFilePath after the save.
                ri.ReportKey = ownerPath;

                // This is overwritten a few lines below by the screen's SelectedStamp.
                ri.SelectedStamp = this.appInfo.PreviousInfo.SelectedStamp;
            }
            else
            {
                // An existing report is reloaded from disk so fields this screen does not edit are
                // kept.
                ri = this.xmlOperatorLibrary.LoadReportInfo(this.reportFilePath);
            }

            // The report date is always the time of this save, not the date shown when the screen
            // opened.
            ri.ReportDate = DateTime.Now.ToString(AppResources.ResourceKeys.DFomat_YMDhms());
            ri.CompanyName = this.CompanyName;
            ri.RapporteurName = this.RapporteurName;
            ri.DivisionName = this.DivisionName;
            ri.EmployeeCode = this.EmployeeCode;
            ri.ReportComment1 = this.Comment1;
            ri.ReportComment2 = this.Comment2;

            ri.IsChartFlag = this.IsChartFlag;
            ri.IsResultFlag = this.IsResultFlag;

            ri.SelectedStamp = this.SelectedStamp;

            // Image names are applied to ri here, before SaveReportImages runs further down.
            this.ApplyImageNames(ri);

            // 測定開始＆終了日時、測定Key
            DateTime? msdtMin = null;
            // Start and end range over all records: starts 10:00 and 09:30 with ends 11:00 and
            // 12:00 give 09:30 to 12:00; a date that does not parse is skipped, and if none parse
            // the field is saved as an empty string.
            DateTime? msdtMax = null;
            List<KeyInfo> keys = new List<KeyInfo>();

            for(int idx = 0; idx < this.MeasureRecords.Count; idx++)
            {
                var r = this.MeasureRecords[idx];
                // Ids are renumbered from 1 in the current grid order, so they never keep gaps
                // left by released records.
                var key = new KeyInfo { Id = idx+1, Key = r.MeasureKey };
                keys.Add(key);

                DateTime? sdt = CommonUtil.ConvertFromStringDateTime(r.MeasureStartDate, AppResources.ResourceKeys.DFomat_YMDhms());
                if (sdt != null)
                {
                    if (msdtMin != null)
                    {
                        // A positive CompareTo means the current minimum is later than this start,
                        // so this start becomes the new minimum.
                        if (msdtMin.Value.CompareTo(sdt.Value) > 0)
                        {
                            msdtMin = sdt;
                        }
                    }
                    else
                    {
                        msdtMin = sdt;
                    }
                }

                DateTime? edt = CommonUtil.ConvertFromStringDateTime(r.MeasureEndDate, AppResources.ResourceKeys.DFomat_YMDhms());
                if (edt != null)
                {
                    if (msdtMax != null)
                    {
                        // A negative CompareTo means the current maximum is earlier than this end,
                        // so this end replaces it.
                        if (msdtMax.Value.CompareTo(edt.Value) < 0)
                        {
                            msdtMax = edt;
                        }
                    }
                    else
                    {
                        msdtMax = edt;
                    }
                }
            }

            ri.MeasurementStartDate = msdtMin == null ? string.Empty : msdtMin.Value.ToString(AppResources.ResourceKeys.DFomat_YMDhms());
            ri.MeasurementEndDate = msdtMax == null ? string.Empty : msdtMax.Value.ToString(AppResources.ResourceKeys.DFomat_YMDhms());

            // The key list is rebuilt from the grid, so released records are absent from ri even
            // when ri was reloaded from disk.
            ri.MeasureKeyInfo = new MeasureKeyInfo();
            ri.MeasureKeyInfo.Keys = keys;

            // アーカイブ
            foreach (var outKey in ri.MeasureKeyInfo.Keys)
            {
                // A key missing from the loaded report is new to it and still sits in the
                // measurement list, so it is moved into the archive before its archive copy is
                // loaded; reversing these steps would load from the archive before the file exists
                // there. Keys already in the report are only restamped with the report key.
                if (this.Report.MeasureKeyInfo.Keys.Where(u => u.Key == outKey.Key).Count() == 0)
                {
                    this.fileOperatorLibrary.MoveMeasureToArchive(outKey.Key);
                }
                // Every key in the report, new or old, has its archive copy reloaded and saved
                // with the current report key.
                var mi = this.xmlOperatorLibrary.LoadArchiveMeasureInfo(outKey.Key);
                mi.ReportKey = ri.ReportKey;
                this.xmlOperatorLibrary.SaveArchiveMeasureInfo(mi);
            }

            // 一覧へ
            foreach (var outKey in this.Report.MeasureKeyInfo.Keys)
            {
                // This reverse pass handles keys in the previously loaded report that are no
                // longer in the grid; for a new report Report has no keys, so nothing is moved
                // back.
                if (ri.MeasureKeyInfo.Keys.Where(u => u.Key == outKey.Key).Count() == 0)
                {
                    // The file is moved back into the list before LoadMeasureInfo reads it there,
                    // and its report key is then cleared so it no longer points at this report.
                    this.fileOperatorLibrary.MoveMeasureToList(outKey.Key);
                    var mi = this.xmlOperatorLibrary.LoadMeasureInfo(outKey.Key);
                    mi.ReportKey = string.Empty;
                    this.xmlOperatorLibrary.SaveMeasureInfo(mi);
                }
            }

            // The report XML is saved only after both archive passes, so the saved key list
            // matches where each measurement file now lives.
            this.xmlOperatorLibrary.SaveReportInfo(ri);

            // イメージ保存
            this.SaveReportImages(ri);

            // GRAPH作成
            if (IsChartFlag)
            {
                // Each record's measurement is read from the archive, where every report key now
                // is, and drawn into the view's content grid.
                Data333ChartDrawer helper = new Data333ChartDrawer(this.appInfo);

                for (int i = 0; i < this.MeasureRecords.Count; i++)
                {
                    MeasureRecord mr = this.MeasureRecords[i];
                    var mi = this.xmlOperatorLibrary.LoadArchiveMeasureInfo(mr.MeasureKey);
                    helper.Draw(this._parent.contentGrid, mi, true);
                }
            }

            // PDF作成
            PdfOperatorLibrary pdfOperatorLibrary = new PdfOperatorLibrary(this.appInfo);
            // The PDF is built from ri after the report XML, images and charts have been written;
            // SavePdf then copies it from the path derived from ownerPath.
            pdfOperatorLibrary.CreatePdf(ri);

            // バックアップ保管
            this.Report = ri;

            //　再取得
            this.reportFilePath = ri.ReportKey;
            // From here Report is the saved report and reportFilePath is non-empty, so
            // isDataChanged compares with the saved values and a second save reloads this report
            // instead of making a new key.
            this.ReportDate = ri.ReportDate;

            // ファイルパス
            this.ImageFile1 = this.fileOperatorLibrary.getReportPictureFilePath(this.reportFilePath, this.Report.ImageName1);
            this.ImageFile2 = this.fileOperatorLibrary.getReportPictureFilePath(this.reportFilePath, this.Report.ImageName2);
            this.ImageFile3 = this.fileOperatorLibrary.getReportPictureFilePath(this.reportFilePath, this.Report.ImageName3);

            // イメージ
            this.Bitmap1 = this.fileOperatorLibrary.getReportPicture(this.reportFilePath, this.Report.ImageName1);
            this.Bitmap2 = this.fileOperatorLibrary.getReportPicture(this.reportFilePath, this.Report.ImageName2);
            this.Bitmap3 = this.fileOperatorLibrary.getReportPicture(this.reportFilePath, this.Report.ImageName3);

            // Edit statuses go back to None so that saved image edits no longer count as changes.
            this.EditStatus1 = CommonEnum.EditStatus.None;
            this.EditStatus2 = CommonEnum.EditStatus.None;
            this.EditStatus3 = CommonEnum.EditStatus.None;

            // A report opened from a single chart consumes only that key; one opened from the
            // measurement list consumes every key now in the report. Removing them keeps the same
            // measurements from being offered for another new report.
            if (!string.IsNullOrEmpty(this.appInfo.AppKeyInfo.MeasureKey))
            {
                // 個別キー削除
                if (this.appInfo.AppKeyInfo.MeasureKeyList != null){
                    // The single chart key is removed from the list as well when the list holds
                    // it.
                    if (this.appInfo.AppKeyInfo.MeasureKeyList.Contains(this.appInfo.AppKeyInfo.MeasureKey))
                    {
                        this.appInfo.AppKeyInfo.MeasureKeyList.Remove(this.appInfo.AppKeyInfo.MeasureKey);
                    }
                }
                // Clearing the key means setData would no longer pick it up as the source for a
                // new report.
                this.appInfo.AppKeyInfo.MeasureKey = null;
            }
            // 一覧の場合
            else if (this.appInfo.AppKeyInfo.MeasureKeyList != null)
            {
                // 報告書に含まれる測定データ削除
                foreach (var item in this.Report.MeasureKeyInfo.Keys)
                {
                    // Only keys present in the list are removed; keys of the saved report that
                    // were never in it are ignored.
                    if (this.appInfo.AppKeyInfo.MeasureKeyList.Contains(item.Key))
                    {
                        this.appInfo.AppKeyInfo.MeasureKeyList.Remove(item.Key);
                    }
                }

                this.appInfo.AppKeyInfo.MeasureKey = null;
            }

            // Callers only test the result for null, which marks a failed check.
            return ri;
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void SavePdf()
        {
            MessageDispInfo outputMessage = new MessageDispInfo();

            bool isMovePdf = false;
            // An existing report keeps its own key, so saving again writes to the same report.
            string ownerPath = this.reportFilePath;

            // 新規時の処理
            if (string.IsNullOrEmpty(this.reportFilePath))
            {
                // A new report has no key yet, so one is built from a resource prefix and the
                // current time to the second; two saves within the same second would produce the
                // same key.
                ownerPath = AppResources.ResourceKeys.ReportFileName() + DateTime.Now.ToString(AppResources.ResourceKeys.SubNameFormat());
            }

            // 保存
            var saveFileDialog1 = new SaveFileDialog();

            // The dialog opens in the folder used for the last save.
            FileUtil.SetInitialDirectory(saveFileDialog1, this.appInfo.PreviousInfo.ReportSaveFolder);

            // The suggested file name is the report key plus the report extension.
            saveFileDialog1.FileName = ownerPath + AppResources.ResourceKeys.ReportExtension();
            saveFileDialog1.Filter = AppResources.ResourceKeys.PdfFileFilter();

            // Cancelling the dialog skips getData entirely, so no validation, file move or save
            // happens.
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // The wait cursor is set inside the try so that the finally block clears it on
                // every exit, including the early return on failed validation.
                try
                {
                    // 画面再描画更新
                    Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                    // 値取得
                    var ri = this.getData(ownerPath);

                    // チェック
                    if (ri == null)
                    {
                        // Returning here skips the remembered folder and stamp below as well as
                        // any message.
                        return;
                    }

                    // PDFファイルを登録先へ移動
                    isMovePdf = this.fileOperatorLibrary.CopyFile(this.fileOperatorLibrary.getReportPdfFilePath(ownerPath), saveFileDialog1.FileName, true);

                    // The PDF generated under ownerPath is copied to the chosen file with
                    // overwrite enabled; the report has already been saved even when the copy
                    // fails.
                    if (!isMovePdf)
                    {
                        outputMessage.MessageId = AppResources.ResourceKeys.OutputAttentionMessageId();
                        this.commonLibrary.ShowMessage(outputMessage);
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    // 画面再描画更新
                    Mouse.OverrideCursor = null;
                }

                // 前回値を保存
                this.appInfo.PreviousInfo.ReportSaveFolder = System.IO.Path.GetDirectoryName(saveFileDialog1.FileName);
                this.appInfo.PreviousInfo.SelectedStamp = this.SelectedStamp;

                // The completion message is shown only after a successful copy.
                if (isMovePdf)
                {
                    outputMessage.MessageId = AppResources.ResourceKeys.OutputMessageId();
                    this.commonLibrary.ShowMessage(outputMessage);
                }
            }
        }

        /// <summary>
        /// 保存（XML保存用）
        /// </summary>
        public void SaveReport()
        {
            // This runs the same full save as SavePdf, including moving measurements and creating
            // the PDF, but does not copy the PDF anywhere.
            var ownerPath = this.reportFilePath;

            // 新規時の処理
            if (string.IsNullOrEmpty(this.reportFilePath))
            {
                // A new report gets its key the same way as in SavePdf.
                ownerPath = AppResources.ResourceKeys.ReportFileName() + DateTime.Now.ToString(AppResources.ResourceKeys.SubNameFormat());
            }

            MessageDispInfo outputMessage = new MessageDispInfo();
            outputMessage.MessageId = AppResources.ResourceKeys.SaveReportMessageId();

            // 確認メッセージ
            if (this.commonLibrary.ShowMessage(outputMessage) == CommonEnum.FrmResults.Ok)
            {
                try
                {
                    // 値取得
                    var ri = this.getData(ownerPath);

                    // チェック
                    if (ri == null)
                    {
                        // A failed check returns without the completion message.
                        return;
                    }
                }
                catch (Exception)
                {
                    throw;
                }

                outputMessage = new MessageDispInfo();
                outputMessage.MessageId = AppResources.ResourceKeys.SaveCompleteMessageId();
                this.commonLibrary.ShowMessage(outputMessage);
            }
        }

        #endregion

        #region 画面遷移時のチェック処理

        /// <summary>
        /// 画面遷移可能判定
        /// </summary>
        public bool GoToBack()
        {
            // Leaving with unsaved changes requires confirmation; on Yes the temporary files are
            // deleted before leaving.
            if (this.isDataChanged())
            {
                MessageDispInfo messageInfo = new MessageDispInfo();
                messageInfo.MessageId = AppResources.ResourceKeys.NoSaveMessageId();

                if (this.commonLibrary.ShowMessage(messageInfo) == CommonEnum.FrmResults.Ok)
                {
                    this.fileOperatorLibrary.deleteAllTemp();
                    return true;
                }

                // Staying on the screen leaves the temporary files in place.
                return false;
            }

            // Without changes the screen is left without deleting temporary files.
            return true;
        }

        /// <summary>
        /// 測定データ解除
        /// </summary>
        public void ReleaseMeasure()
        {
            MessageDispInfo messageInfo;


            // 最低１件は存在するよう対応
            if (this.MeasureRecords.Count == 1)
            {
                messageInfo = new MessageDispInfo();
                messageInfo.MessageId = AppResources.ResourceKeys.ReleaseLastMeasureMessageId();
                this.commonLibrary.ShowMessage(messageInfo);
                return;
            }

            messageInfo = new MessageDispInfo();
            messageInfo.MessageId = AppResources.ResourceKeys.ReleaseMeasureDataMessageId();

            if (this.commonLibrary.ShowMessage(messageInfo) == CommonEnum.FrmResults.Ok)
            {

                // Nothing happens when no row is current or the current item is not a measurement
                // record, for example a placeholder row.
                if (this._gridViewData.CurrentItem == null || this._gridViewData.CurrentItem.GetType() != typeof(MeasureRecord))
                {
                    return;
                }

                string hitMeasureKey = ((MeasureRecord)this._gridViewData.CurrentItem).MeasureKey;

                // The record is found by measure key in MeasureRecords rather than by removing the
                // grid's item directly.
                MeasureRecord m = this.MeasureRecords.Where(u => u.MeasureKey == hitMeasureKey).First();

                // Only the in-memory list changes here; the files are moved back to the list when
                // the report is next saved.
                this.MeasureRecords.Remove(m);
                // The measure date is recomputed from the remaining records, so releasing the
                // earliest record moves the date later.
                this.MeasureDate = this.GetEarliestMeasureStartDate();

                messageInfo = new MessageDispInfo();
                messageInfo.MessageId = AppResources.ResourceKeys.ReleaseCompleteMessageId();
                this.commonLibrary.ShowMessage(messageInfo);
            }
        }
        
        /// <summary>
        /// データ変更有無判定
        /// </summary>
        private bool isDataChanged()
        {
            // Returns false when Report is null, so leaving is then never blocked.
            bool isChanged = false;

            if (this.Report != null)
            {
                // A change is any edited text field, any record added or released compared with
                // the loaded report, or any image edit. The stamp and the attachment checkboxes
                // are not compared, so changing only those does not prompt on leaving.
                int addCount = this.MeasureRecords.Where(u => this.isAddMeasureRecord(u)).Count();
                // delCount counts keys of the loaded report that no longer have a record in the
                // grid.
                int delCount = this.Report.MeasureKeyInfo.Keys.Where(u => this.isDeleteMeasureRecord(u)).Count();

                if (this.CompanyName != this.Report.CompanyName
                    || this.RapporteurName != this.Report.RapporteurName
                    || this.DivisionName != this.Report.DivisionName
                    || this.EmployeeCode != this.Report.EmployeeCode
                    || this.Comment1 != this.Report.ReportComment1
                    || this.Comment2 != this.Report.ReportComment2
                    || addCount > 0
                    || delCount > 0
                    || this.EditStatus1 != CommonEnum.EditStatus.None
                    || this.EditStatus2 != CommonEnum.EditStatus.None
                    || this.EditStatus3 != CommonEnum.EditStatus.None)
                {
                    isChanged = true;
                }
            }

            return isChanged;
        }

        /// <summary>
        /// 測定データ追加判定
        /// </summary>
        private bool isAddMeasureRecord(MeasureRecord measureRecord)
        {
            // With report keys {A, B} and records {B, C}, C counts as added here and A as deleted
            // in isDeleteMeasureRecord.
            return this.Report.MeasureKeyInfo.Keys.Where(u => u.Key == measureRecord.MeasureKey).Count() == 0;
        }

        /// <summary>
        /// 測定データ除外判定
        /// </summary>
        private bool isDeleteMeasureRecord(KeyInfo keyInfo)
        {
            // A key counts as deleted when no record in MeasureRecords carries it.
            return this.MeasureRecords.Where(u => u.MeasureKey == keyInfo.Key).Count() == 0;
        }
        #endregion


    }
}
