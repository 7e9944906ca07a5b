/*
 * Drives the edit screen for one stored measurement record of the 304 data kind. It loads the
 * record named by AppInfo.AppKeyInfo.MeasureKey from XML and exposes its profile, result values,
 * comment and up to three pictures as bindable properties, and it draws the record's chart. Edits
 * stay in the view model as the comment text plus a path and edit status for each picture slot.
 * They reach the stored record only through Save, which the save, CSV, send and report-edit
 * actions call after the user confirms. The CSV and mail actions export the record as stored in
 * XML. Picture edits go through the PictureEdit dialog, and AppKeyInfo carries the chosen slot
 * into the dialog and the result back out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeltaLio.XaiConnect.Common.Class.Csv;
using PeltaLio.XaiConnect.MainFunc.Class.Views;
using PeltaLio.XaiConnect.SubFunc.Class.Info;

using WinForm = System.Windows.Forms;
using System.Windows.Media.Imaging;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using System.Windows;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using System.IO;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.Common.Class.EnumExtention;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.Common.Class;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Format;
using App.MeasureCharts;

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels
{
    public class MeasureEdit304ViewModel : BaseViewModel
    {
        #region メンバ変数

        // アプリケーション情報
        protected AppInfo appInfo;

        // ライブラリ
        protected XmlOperatorLibrary xmlOperatorLibrary;
        /// <summary>
        /// Handles the file side of the screen: clearing the temp area, resolving and loading
        /// pictures, copying or deleting pictures on save, writing CSV files and deleting the whole
        /// record.
        /// </summary>
        protected FileOperatorLibrary fileOperatorLibrary;
        /// <summary>
        /// Shows every confirmation and result message; its CommonEnum.FrmResults return value (Ok,
        /// No or anything else) decides each branch in the action methods.
        /// </summary>
        CommonLibrary commonLibrary;
        /// <summary>
        /// Used only by Save, to validate the comment before anything is written.
        /// </summary>
        protected CheckLibrary checkLib;

        // 編集前の保存情報
        MeasureInfo measureInfoBeforeEdit;

        // 画像ファイル
        BitmapImage bitmap1;
        BitmapImage bitmap2;
        BitmapImage bitmap3;

        // 画像ファイル欄非表示テキスト
        string textVisibility1;
        string textVisibility2;
        string textVisibility3;

        // フルパスファイル名
        string imageFileName1;
        /// <summary>
        /// Full paths of the three pictures. They are handed to PictureEdit through
        /// AppKeyInfo.ImageFile and replaced with whatever path the dialog leaves there.
        /// </summary>
        string imageFileName2;
        string imageFileName3;

        // 測定キー
        string measureKey;

        // 検知器S/N
        string serialNo;

        // 検知器モード
        int dataType;

        // 検知器モード名
        string detectorModelName;

        // 検知器モデル
        string detectorModel;

        // 測定開始日時
        string startDateTime;

        // 測定終了日時
        string endDateTime;

        // 会社名
        string companyName;

        // 部署名
        string divisionName;

        // 利用者氏名
        string userName;

        // 利用者コード
        string employeeCode;

        // 最終日常点検日時
        string finalBumpTestDate;

        // 最終日常点検日結果
        int finalBumpTestResult;

        // ログ種別
        string logKind;

        // 日番号
        string dayNo;

        // 識別結果
        string identificationResult;

        // 濃度
        string conectration;

        // Peak
        string peak;

        // コメント
        string comment;
        /// <summary>
        /// Edit state for each picture slot. It is None after a load or save, and otherwise holds
        /// the status PictureEdit returned. SetProfileToMeasureInfo acts on FirstEdit, Edit and
        /// Delete, and IsModified counts any value other than None as an unsaved change.
        /// </summary>
        CommonEnum.EditStatus imageEditStatus1;
        CommonEnum.EditStatus imageEditStatus2;
        CommonEnum.EditStatus imageEditStatus3;
        /// <summary>
        /// The view itself, used to reach the comment text box for the line-count check and the
        /// three picture borders that are highlighted while PictureEdit is open.
        /// </summary>
        MeasureEdit304 page;
        /// <summary>
        /// Items for the chart range combo. There are exactly two, keyed by the integer values of
        /// AutoRanges.LEL and AutoRanges.vol written as strings.
        /// </summary>
        List<ComboItemInfo> rangeItems;
        /// <summary>
        /// Key of the chosen range item as a decimal string, for example the text of
        /// (int)AutoRanges.LEL. CreateChart and Save run int.Parse on it, so non-numeric text makes
        /// them throw FormatException.
        /// </summary>
        string selectedRange;
        #endregion


        #region プロパティ

        /// <summary>
        /// CsvInfo gives each exported property a column number and heading, and the numbers run 1
        /// to 16 without gaps. WriteCsvEditData passes this view model itself to the CSV writer,
        /// together with the profile and detail objects.
        /// </summary>
        [CsvInfo(1, "検知器S/N")]
        public string SerialNo { get => serialNo; set => serialNo = value; }
        public string DetectorModel { get => detectorModel; set => detectorModel = value; }
        public int DataType { get => dataType; set => dataType = value; }
        public string DetectorModelName { get => detectorModelName; set => detectorModelName = value; }
        [CsvInfo(2, "検知器機種")]
        public string StrDetectorModelName => DetectorModelName;
        [CsvInfo(3, "測定開始")]

        public string StartDateTime { get => startDateTime; set => startDateTime = value; }
        [CsvInfo(4, "測定終了")]
        public string EndDateTime { get => endDateTime; set => endDateTime = value; }
        [CsvInfo(5, "会社名")]
        public string CompanyName { get => companyName; set => companyName = value; }
        [CsvInfo(6, "部署名")]
        public string DivisionName { get => divisionName; set => divisionName = value; }
        [CsvInfo(7, "利用者")]
        public string UserName { get => userName; set => userName = value; }
        [CsvInfo(8, "社員コード番号")]
        public string EmployeeCode { get => employeeCode; set => employeeCode = value; }
        [CsvInfo(9, "最終日常点検日時")]
        public string FinalBumpTestDate { get => finalBumpTestDate; set => finalBumpTestDate = value; }
        public int FinalBumpTestResult { get => finalBumpTestResult; set => finalBumpTestResult = value; }
        /// <summary>
        /// Casts the stored int to CommonEnum.Results and returns its ToText display text. The cast
        /// does not check the value, so any int reaches ToText unchanged.
        /// </summary>
        [CsvInfo(10, "結果")]
        public string StrFinalBumpTestResult => EnumExtention.ToText((CommonEnum.Results)FinalBumpTestResult);

        [CsvInfo(11, "ログ種別")]
        public string StrLogKind { get => logKind; set => logKind = value; }
        /// <summary>
        /// True only when SetProfileToUI set StrLogKind to the MyFolder text. Reading it before
        /// StrLogKind has been assigned throws NullReferenceException, because the field is null
        /// until then.
        /// </summary>
        public bool IsMyFolder => StrLogKind.Length > 0;
        [CsvInfo(12, "連番")]
        public string DayNo { get => dayNo; set => dayNo = value; }
        [CsvInfo(13, "識別結果")]
        public string IdentificationResult { get => identificationResult; set => identificationResult = value; }
        [CsvInfo(14, "濃度")]
        public string Value { get => conectration; set => conectration = value; }
        [CsvInfo(15, "Peak")]
        public string PeakValue { get => peak; set => peak = value; }
        [CsvInfo(16, "コメント")]
        public string Comment { get => comment; set => comment = value; }

        /// <summary>
        /// The setter raises the change first and then chooses the slot's placeholder text:
        /// TextVisibilityPictureNone for a null bitmap, TextVisibilityPictureFill otherwise.
        /// Bitmap2 and Bitmap3 follow the same rule for their own slots.
        /// </summary>
        public BitmapImage Bitmap1
        {
            get { return this.bitmap1; }
            set
            {
                this.bitmap1 = value;
                this.RaisePropertyChanged(nameof(this.Bitmap1));
                if (this.bitmap1 == null)
                {
                    TextVisibility1 = Consts.TextVisibilityPictureNone;
                }
                else
                {
                    TextVisibility1 = Consts.TextVisibilityPictureFill;
                }
            }
        }
        public BitmapImage Bitmap2
        {
            get { return this.bitmap2; }
            set
            {
                this.bitmap2 = value;
                this.RaisePropertyChanged(nameof(this.Bitmap2));
                if (this.bitmap2 == null)
                {
                    TextVisibility2 = Consts.TextVisibilityPictureNone;
                }
                else
                {
                    TextVisibility2 = Consts.TextVisibilityPictureFill;
                }
            }
        }
        public BitmapImage Bitmap3
        {
            get { return this.bitmap3; }
            set
            {
                this.bitmap3 = value;
                this.RaisePropertyChanged(nameof(this.Bitmap3));
                if (this.bitmap3 == null)
                {
                    TextVisibility3 = Consts.TextVisibilityPictureNone;
                }
                else
                {
                    TextVisibility3 = Consts.TextVisibilityPictureFill;
                }
            }
        }

        /// <summary>
        /// Bound text for slot 1, changed only through Bitmap1. Setting it directly is overwritten
        /// the next time Bitmap1 is assigned.
        /// </summary>
        public string TextVisibility1
        {
            get { return this.textVisibility1; }
            set
            {
                this.textVisibility1 = value;
                this.RaisePropertyChanged(nameof(TextVisibility1));
            }
        }
        public string TextVisibility2
        {
            get { return this.textVisibility2; }
            set
            {
                this.textVisibility2 = value;
                this.RaisePropertyChanged(nameof(TextVisibility2));
            }
        }
        public string TextVisibility3
        {
            get { return this.textVisibility3; }
            set
            {
                this.textVisibility3 = value;
                this.RaisePropertyChanged(nameof(TextVisibility3));
            }
        }
        public List<ComboItemInfo> RangeItems { get => rangeItems; set => rangeItems = value; }
        public string SelectedRange { get => selectedRange; set => selectedRange = value; }

        #endregion


        #region イベント


        /// <summary>
        /// The libraries are created first because both branches below use them. The range list is
        /// then filled and defaulted to LEL before Execute, which replaces SelectedRange with the
        /// record's stored range. Without a MeasureKey, only an error message is shown. In that
        /// case measureKey and measureInfoBeforeEdit stay null, so IsModified returns false.
        /// </summary>
        public MeasureEdit304ViewModel(AppInfo appInfo, Window owner, MeasureEdit304 page) 
        {
            this.appInfo = appInfo;

            this.xmlOperatorLibrary = new XmlOperatorLibrary(this.appInfo);
            this.fileOperatorLibrary = new FileOperatorLibrary(this.appInfo);
            this.commonLibrary = new CommonLibrary(this.appInfo, owner, Consts.This);
            this.checkLib = new CheckLibrary(this.appInfo, owner);

            this.page = page;

            RangeItems = new List<ComboItemInfo>();
            RangeItems.Add(new ComboItemInfo(((int)CommonEnum.AutoRanges.LEL).ToString(), CommonEnum.AutoRanges.LEL.ToText()));
            RangeItems.Add(new ComboItemInfo(((int)CommonEnum.AutoRanges.vol).ToString(), CommonEnum.AutoRanges.vol.ToText()));

            SelectedRange = ((int)CommonEnum.AutoRanges.LEL).ToString();

            if (string.IsNullOrEmpty(appInfo.AppKeyInfo.MeasureKey) == false)
            {
                // deleteAllTemp runs before the record loads. The same call runs after a delete
                // and when edits are discarded on leaving.
                this.fileOperatorLibrary.deleteAllTemp();
                measureKey = appInfo.AppKeyInfo.MeasureKey;
                this.Execute();
            }
            else
            {
                // 測定記録が正しく設定されていない旨のメッセージを表示
                MessageDispInfo msgInfo = new MessageDispInfo();
                msgInfo.MessageId = Consts.ERROR_EDIT_DATA;
                commonLibrary.ShowMessage(msgInfo);
            }
        }

        /// <summary>
        /// チャート表示
        /// </summary>
        public void CreateChart(Grid gridChart)
        {

            // Reloads the record from XML on each call instead of reusing measureInfoBeforeEdit.
            // It then draws with the current SelectedRange parsed to an int, so choosing the vol
            // item and calling this again redraws with (int)AutoRanges.vol.
            var mesureInfoData = xmlOperatorLibrary.LoadMeasureInfo(measureKey);
            Data304ChartDrawer chartDrawer = new Data304ChartDrawer(appInfo);
            chartDrawer.Draw(gridChart, mesureInfoData, int.Parse(SelectedRange), false);
        }


        /// <summary>
        /// 測定記録の情報を画面の表示域に設定する
        /// </summary>
        void Execute()
        {

            // 測定記録内容の読み込み
            var mesureInfoData = xmlOperatorLibrary.LoadMeasureInfo(measureKey);
            // A missing record raises an exception instead of showing a message. When reached from
            // the constructor, that exception leaves the view model uncreated.
            if (mesureInfoData == null)
            {
                throw new Exception(Consts.ERROR_LOAD_MEASURE_INFO);
            }
            // Baseline for IsModified, which compares only its Comment with the screen. Save
            // replaces it with the record it just wrote.
            this.measureInfoBeforeEdit = mesureInfoData;

            // From here on, measureKey is the key stored inside the record; every later load,
            // save, picture path and CSV name uses it.
            measureKey = mesureInfoData.MeasureKey;
            SerialNo = mesureInfoData.Profile.DetectorSN;
            DataType = mesureInfoData.Profile.DetectorType;
            DetectorModelName = mesureInfoData.Profile.DetectorModelName;
            DetectorModel = mesureInfoData.Profile.DetectorModel;
            FinalBumpTestDate = CommonXaiConnectUtil.GetFinalBumpTestDate(mesureInfoData);
            FinalBumpTestResult = CommonXaiConnectUtil.GetFinalBumpTestResult(mesureInfoData);
            CompanyName = mesureInfoData.Profile.UserInfo1;
            DivisionName = mesureInfoData.Profile.UserInfo2;
            UserName = mesureInfoData.Profile.UserInfo3;
            EmployeeCode = mesureInfoData.Profile.UserInfo4;
            Comment = mesureInfoData.Comment;
            // Paths and bitmaps are resolved for each slot from the stored image names. When a
            // slot's result is null, its Bitmap setter switches that slot to the empty-picture
            // text.
            imageFileName1 = fileOperatorLibrary.getMeasurePictureFilePath(measureKey, mesureInfoData.ImageName1);
            imageFileName2 = fileOperatorLibrary.getMeasurePictureFilePath(measureKey, mesureInfoData.ImageName2);
            imageFileName3 = fileOperatorLibrary.getMeasurePictureFilePath(measureKey, mesureInfoData.ImageName3);
            Bitmap1 = fileOperatorLibrary.getMeasurePicture(measureKey, mesureInfoData.ImageName1);
            Bitmap2 = fileOperatorLibrary.getMeasurePicture(measureKey, mesureInfoData.ImageName2);
            Bitmap3 = fileOperatorLibrary.getMeasurePicture(measureKey, mesureInfoData.ImageName3);

            // All three slots start as None, so a freshly loaded record does not count as
            // modified.
            imageEditStatus1 = CommonEnum.EditStatus.None;
            imageEditStatus2 = CommonEnum.EditStatus.None;
            imageEditStatus3 = CommonEnum.EditStatus.None;

            SetProfileToUI(mesureInfoData);

            // The drawer reads the range stored with the record and overrides the LEL default set
            // in the constructor.
            Data304ChartDrawer chartDrawer = new Data304ChartDrawer(appInfo);
            SelectedRange = chartDrawer.GetChartRange(mesureInfoData).ToString();
        }

  
        /// <summary>
        /// 画面の情報を記録情報に設定する
        /// </summary>
        /// <param name="measureInfo"></param>
        void SetProfileToUI(MeasureInfo measureInfo)
        {
            // Copies the 304 data block of the record into the display properties; nothing is
            // written back to the record here.
            StartDateTime = measureInfo.MData304.StartDateTime;
            EndDateTime = measureInfo.MData304.EndDateTime;

            // Only records whose LogKind equals LogFolder get a log-kind text, the display text of
            // DataKinds.MyFolder. Any other LogKind gives an empty string, which makes IsMyFolder
            // false.
            if (measureInfo.MData304.LogKind == (int)CommonEnum.LogKinds.LogFolder)
            {
                StrLogKind = ((CommonEnum.DataKinds)CommonEnum.DataKinds.MyFolder).ToText();
            }
            else
            {
                StrLogKind = string.Empty;
            }
            IdentificationResult = measureInfo.MData304.IdentificationResult;
            // DayNo is stored as a number and shown as its decimal string.
            DayNo = measureInfo.MData304.DayNo.ToString();
            Value = measureInfo.MData304.Concentration;
            PeakValue = measureInfo.MData304.Peak;
        }

        bool Save()
        {
            // Validation runs before any file is touched. The comment is checked by CheckText with
            // a limit of 400, then the view's text box is checked by CheckTextLineCount with the
            // limits passed here. Either result of Err returns false with nothing written, and
            // every caller stops on false.
            var checkResult = this.checkLib.CheckText(Consts.COMMENT, Comment, 400, false);
            if (checkResult == CommonEnum.CheckResults.Err)
            {
                return false;
            }

            var checkResultLineCount = this.checkLib.CheckTextLineCount(Consts.COMMENT, page.measureTextBox, 10, 40);
            if (checkResultLineCount == CommonEnum.CheckResults.Err)
            {
                return false;
            }

            // 測定記録内容の読み込み
            var measureInfo = xmlOperatorLibrary.LoadMeasureInfo(measureKey);
            // The record is reloaded from XML and only the comment, pictures and chart range are
            // overwritten, so all other stored fields keep their saved values.
            measureInfo.Comment = Comment;
            // Must run before SaveMeasureInfo, because it moves the picture files and sets
            // ImageName1 to ImageName3, which are then written with the record.
            SetProfileToMeasureInfo(measureInfo);
            // Storing the range here is what lets a later Execute restore it. A non-numeric
            // SelectedRange throws at this point, before the XML is written.
            measureInfo.MData304.ChartRange = int.Parse(SelectedRange);
            xmlOperatorLibrary.SaveMeasureInfo(measureInfo);

            // 編集後の値を退避
            measureInfoBeforeEdit = measureInfo;

            // 画面イメージを最新化
            imageFileName1 = fileOperatorLibrary.getMeasurePictureFilePath(measureKey, measureInfo.ImageName1);
            // Paths and bitmaps are re-read from the names just saved, so each slot now points at
            // the record's own files instead of the paths the editor returned.
            imageFileName2 = fileOperatorLibrary.getMeasurePictureFilePath(measureKey, measureInfo.ImageName2);
            imageFileName3 = fileOperatorLibrary.getMeasurePictureFilePath(measureKey, measureInfo.ImageName3);
            Bitmap1 = fileOperatorLibrary.getMeasurePicture(measureKey, measureInfo.ImageName1);
            Bitmap2 = fileOperatorLibrary.getMeasurePicture(measureKey, measureInfo.ImageName2);
            Bitmap3 = fileOperatorLibrary.getMeasurePicture(measureKey, measureInfo.ImageName3);

            // Resetting the statuses together with the new baseline above makes IsModified return
            // false straight after a successful save.
            this.imageEditStatus1 = CommonEnum.EditStatus.None;
            this.imageEditStatus2 = CommonEnum.EditStatus.None;
            this.imageEditStatus3 = CommonEnum.EditStatus.None;

            return true;
        }

        public void SaveCsv()
        {
            MessageDispInfo msgInfo = new MessageDispInfo();
            // ret becomes true only when the final copy succeeds, and only then is the success
            // message shown after the finally block.
            bool ret = false;

            // 編集状態をみ保存する
            if (IsModified())
            {
                // 保存確認
                msgInfo.MessageId = Consts.CONFIRM_SAVE_EDIT_DATA304_CSV;

                // Ok saves first and stops if validation fails. No exports the record as stored
                // and leaves the screen edits unsaved. Any other answer cancels the export.
                var result = commonLibrary.ShowMessage(msgInfo);
                if (result == CommonEnum.FrmResults.Ok)
                {
                    // 「はい」
                    if (Save() == false)
                    {
                        return;
                    }
                }
                else if (result != CommonEnum.FrmResults.No)
                {
                    return;
                }
            }

            // ファイル名
            var fileName = fileOperatorLibrary.GetMeasureCsvFileName(measureKey);

            // csvファイル保存ダイアログ
            WinForm.SaveFileDialog sfd = new WinForm.SaveFileDialog();
            // The dialog opens in the folder last used for CSV output. After a run that reaches
            // the end of the try block, that folder is updated from the chosen path.
            FileUtil.SetInitialDirectory(sfd, this.appInfo.PreviousInfo.CsvSaveFolder);
            sfd.FileName = fileName;
            sfd.Filter = Consts.FILE_DLG_CSV;
            if (sfd.ShowDialog() != WinForm.DialogResult.OK)
                return;

            // Keeps the on-screen comment so it can be put back after the export.
            var saveComment = Comment;
            try
            {

                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                // 測定記録内容の読み込み
                var measureInfo = xmlOperatorLibrary.LoadMeasureInfo(measureKey);
                if (measureInfo == null)
                {
                    msgInfo.MessageId = Consts.ERROR_EDIT_DATA;
                    commonLibrary.ShowMessage(msgInfo);
                    return;
                }
                // While the CSV is written, Comment holds the stored comment, because this view
                // model is passed to the CSV writer. The finally block restores the on-screen
                // text, so an unsaved edit survives the export.
                Comment = measureInfo.Comment;

                //--------------------------------
                // 測定記録CSV作成
                //--------------------------------

                var tmpFilePath = this.WriteCsvEditData(Path.GetFileName(sfd.FileName), measureInfo);
                // The CSV is first written under the chosen file name without its folder. An empty
                // or null returned path is reported as an edit-data error.
                if (string.IsNullOrEmpty(tmpFilePath))
                {
                    Comment = saveComment;
                    msgInfo.MessageId = Consts.ERROR_EDIT_DATA;
                    commonLibrary.ShowMessage(msgInfo);
                    return;
                }

                // The written file is copied to the chosen path with overwrite allowed. The
                // written file is deleted afterwards whether or not the copy succeeded.
                ret = fileOperatorLibrary.CopyFile(tmpFilePath, sfd.FileName, true);
                if (ret == false)
                {
                    msgInfo.MessageId = Consts.ERROR_CSV_OUTPUT_FAILED;
                    commonLibrary.ShowMessage(msgInfo);
                }

                FileUtil.DeleteFile(tmpFilePath);

                // 初期表示フォルダパスの更新
                this.appInfo.PreviousInfo.CsvSaveFolder = Path.GetDirectoryName(sfd.FileName);

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Runs on every exit from the try block, early returns included, so the wait
                // cursor is always cleared and the comment restored.
                Comment = saveComment;
                System.Windows.Input.Mouse.OverrideCursor = null;
            }
            if (ret == true)
            {
                msgInfo.MessageId = Consts.INFO_FILE_SAVE_MSG;
                msgInfo.BeforeString = Consts.NOUN_CSV_FILE;
                msgInfo.AfterString = Consts.MSG_FILE_SAVE_IN_SPECIFIED_FOLDER;
                commonLibrary.ShowMessage(msgInfo);
            }

        }

        public void SendCsv()
        {
            MessageDispInfo msgInfo = new MessageDispInfo();
            // Here ret records that the user agreed to save before sending, not the result of the
            // send.
            bool ret = false;
            // 編集状態をみ保存する
            if (IsModified())
            {
                // 保存確認
                msgInfo.MessageId = Consts.CONFIRM_SAVE_AND_SEND;

                // With edits, Ok saves before sending, No sends the stored record without saving,
                // and any other answer cancels. Without edits, only Ok on the plain send
                // confirmation continues.
                var result = commonLibrary.ShowMessage(msgInfo);
                if (result == CommonEnum.FrmResults.Ok)
                {
                    // 保存する
                    ret = true;
                }
                else if (result != CommonEnum.FrmResults.No)
                {
                    return;
                }
            }
            else
            {
                msgInfo.MessageId = Consts.CONFIRM_EMAIL_SEND;

                var result = commonLibrary.ShowMessage(msgInfo);
                if (result != CommonEnum.FrmResults.Ok)                
                {
                    return;
                }
            }

            if (ret)
            {
                // The save happens after both confirmation paths and before the record is loaded,
                // so the mail carries the record just saved. A failed validation stops the send.
                if (Save() == false)
                {
                    return;
                }
            }

            var saveComment = Comment;
            try
            {
                string filePath = string.Empty;

                // 測定記録内容の読み込み
                var measureInfo = xmlOperatorLibrary.LoadMeasureInfo(measureKey);
                if (measureInfo == null)
                {
                    msgInfo = new MessageDispInfo();
                    msgInfo.MessageId = Consts.ERROR_EDIT_DATA;
                    commonLibrary.ShowMessage(msgInfo);
                    return;
                }
                Comment = measureInfo.Comment;

                // ファイル名
                var fileName = fileOperatorLibrary.GetMeasureCsvFileName(measureKey);

                //------------------------
                // 測定記録CSV作成
                //------------------------
                filePath = this.WriteCsvEditData(fileName, measureInfo);
                if (string.IsNullOrEmpty(filePath))
                {
                    Comment = saveComment;
                    msgInfo = new MessageDispInfo();
                    msgInfo.MessageId = Consts.ERROR_EDIT_DATA;
                    commonLibrary.ShowMessage(msgInfo);
                    return;
                }

                //----------------------
                //メール送信
                //----------------------
                string sMailAddress = measureInfo.Profile.UserMailAddress;
                var user = new List<string>() { sMailAddress };

                var files = new List<string>() { filePath };
                string err = CommonXaiConnectUtil.SendMail(appInfo, CommonEnum.MailKind.MeasureRaw,
                    user, files);

                FileUtil.DeleteFile(filePath);

                if (string.IsNullOrEmpty(err))
                {               
                    Comment = saveComment;
                    msgInfo = new MessageDispInfo();
                    msgInfo.MessageId = Consts.ERROR_MAIL_SEND;
                    commonLibrary.ShowMessage(msgInfo);
                    return;
                }

            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // Restores the on-screen comment on every exit from the try block.
                Comment = saveComment;
            }

            // Reached only when the try block finished without an early return.
            msgInfo = new MessageDispInfo();
            msgInfo.MessageId = Consts.INFO_MAIL_SEND_COMP;

            commonLibrary.ShowMessage(msgInfo);
        }

        /// <summary>
        /// 削除ボタンクリック
        /// </summary>
        public bool DeleteMeasure()
        {
            // 削除確認
            MessageDispInfo msgInfo = new MessageDispInfo();
            // On Ok, the record's storage is deleted, its key is removed from the key list, the
            // current MeasureKey is cleared and the temp area is emptied, and the method returns
            // true. Any other answer changes nothing and returns false.
            msgInfo.MessageId = Consts.CONFIRM_DELETE_DATA;
            if (commonLibrary.ShowMessage(msgInfo) == CommonEnum.FrmResults.Ok)
            {
                // ディレクトリ、リストから削除（記録フォルダだけ削除でも可）
                fileOperatorLibrary.DeleteMeasure(measureKey);

                // 測定記録情報を一覧から削除
                if (appInfo.AppKeyInfo.MeasureKeyList != null && appInfo.AppKeyInfo.MeasureKeyList.Contains(measureKey))
                {
                    appInfo.AppKeyInfo.MeasureKeyList.Remove(measureKey);
                }

                // 開いていた測定記録を解除
                appInfo.AppKeyInfo.MeasureKey = null;

                this.fileOperatorLibrary.deleteAllTemp();

                // 削除完了
                msgInfo = new MessageDispInfo();
                msgInfo.MessageId = Consts.INFO_DELETE_DATA_COMP;
                commonLibrary.ShowMessage(msgInfo);

                return true;
            }
            return false;
        }

        /// <summary>
        /// チャート取り外しボタンクリック
        /// </summary>
        public bool GoToReportEdit()
        {
            // 取り外し確認
            MessageDispInfo msgInfo = new MessageDispInfo();
            // Two questions are asked: first whether to move on, then, only when there are unsaved
            // edits, whether to save them. The method returns true when there were no edits, when
            // the edits were saved (after the save-complete message), or when they were discarded
            // by clearing temp. It returns false on any cancel or failed validation.
            msgInfo.MessageId = Consts.CONFIRM_TO_CARD_REPORT_EDIT_FORM;
            if (commonLibrary.ShowMessage(msgInfo) != CommonEnum.FrmResults.Ok)
            {
                return false;
            }

            // 編集状態を確認する
            if (IsModified())
            {
                msgInfo = new MessageDispInfo();
                msgInfo.MessageId = Consts.CONFIRM_SAVE_EDIT_DATA304;
                var result = commonLibrary.ShowMessage(msgInfo);
                if (result == CommonEnum.FrmResults.Ok)
                {
                    // 「はい」
                    if (Save() == false)
                    {
                        return false;
                    }

                    //保存完了
                    msgInfo = new MessageDispInfo();
                    msgInfo.MessageId = Consts.INFO_SAVE_COMP;
                    commonLibrary.ShowMessage(msgInfo);

                    return true;
                }
                else if (result == CommonEnum.FrmResults.No)
                {
                    // 「いいえ」
                    this.fileOperatorLibrary.deleteAllTemp();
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
        /// 保存ボタンクリック
        /// </summary>
        public void SaveMeasure()
        {
            // 保存確認
            MessageDispInfo msgInfo = new MessageDispInfo();
            // Saves whenever the user confirms, even if nothing changed. A failed validation skips
            // the completion message.
            msgInfo.MessageId = Consts.CONFIRM_SAVE_EDIT_DATA;
            if (commonLibrary.ShowMessage(msgInfo) == CommonEnum.FrmResults.Ok)
            {
                if(Save()==false)
                {
                    return;
                }

                msgInfo = new MessageDispInfo();
                msgInfo.MessageId = Consts.INFO_SAVE_COMP;
                commonLibrary.ShowMessage(msgInfo);
            }
        }

        /// <summary>
        /// 戻るボタンクリック
        /// </summary>
        public bool GoToBack()
        {
            // 編集状態を確認する
            if (IsModified())
            {
                // 戻る確認
                MessageDispInfo msgInfo = new MessageDispInfo();
                // With unsaved edits, Ok discards them by clearing the temp area and returns true;
                // any other answer returns false. Without edits, the method returns true at once.
                msgInfo.MessageId = Consts.CONFIRM_BACK_EDIT_DATA;
                if (commonLibrary.ShowMessage(msgInfo) == CommonEnum.FrmResults.Ok)
                {
                    this.fileOperatorLibrary.deleteAllTemp();
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// 画像編集画面へ遷移
        /// </summary>
        /// <param name="imageFileNumber">画像ファイル番号(1～3)</param>
        public void GoToPictureEdit(int imageFileNumber)
        {

            // The chosen slot's border turns orange while the dialog is open; for example, 2
            // highlights only pictureBorderTwo. A number outside 1 to 3 sets all three borders to
            // black and returns without opening the dialog.
            page.pictureBorderOne.BorderBrush = (imageFileNumber == 1 ? Brushes.Orange : Brushes.Black);
            page.pictureBorderTwo.BorderBrush = (imageFileNumber == 2 ? Brushes.Orange : Brushes.Black);
            page.pictureBorderThree.BorderBrush = (imageFileNumber == 3 ? Brushes.Orange : Brushes.Black);
            switch (imageFileNumber)
            {
                case 1:
                    // AppKeyInfo carries the slot's current path, number and edit status into
                    // PictureEdit.
                    appInfo.AppKeyInfo.ImageFile = imageFileName1;
                    appInfo.AppKeyInfo.ImageFileNumber = 1;
                    appInfo.AppKeyInfo.EditStatus = imageEditStatus1;
                    break;
                case 2:
                    appInfo.AppKeyInfo.ImageFile = imageFileName2;
                    appInfo.AppKeyInfo.ImageFileNumber = 2;
                    appInfo.AppKeyInfo.EditStatus = imageEditStatus2;
                    break;
                case 3:
                    appInfo.AppKeyInfo.ImageFile = imageFileName3;
                    appInfo.AppKeyInfo.ImageFileNumber = 3;
                    appInfo.AppKeyInfo.EditStatus = imageEditStatus3;
                    break;
                default:
                    return;
            }

            // ShowDialog blocks until PictureEdit closes, so the reads below see the values the
            // dialog left in AppKeyInfo. The dialog is owned by the window that hosts the page.
            Window pw = new PictureEdit(appInfo);
            pw.Owner = Window.GetWindow(page);
            pw.ShowDialog();

            switch (imageFileNumber)
            {
                case 1:
                    // EditStatus is nullable, and .Value throws InvalidOperationException if the
                    // dialog left it null.
                    imageEditStatus1 = appInfo.AppKeyInfo.EditStatus.Value;
                    imageFileName1 = appInfo.AppKeyInfo.ImageFile;
                    // The bitmap is loaded from the full path the dialog returned, using
                    // getPicture rather than the record-folder lookup used at load time.
                    Bitmap1 = fileOperatorLibrary.getPicture(imageFileName1);
                    break;
                case 2:
                    imageEditStatus2 = appInfo.AppKeyInfo.EditStatus.Value;
                    imageFileName2 = appInfo.AppKeyInfo.ImageFile;
                    Bitmap2 = fileOperatorLibrary.getPicture(imageFileName2);
                    break;
                case 3:
                    imageEditStatus3 = appInfo.AppKeyInfo.EditStatus.Value;
                    imageFileName3 = appInfo.AppKeyInfo.ImageFile;
                    Bitmap3 = fileOperatorLibrary.getPicture(imageFileName3);
                    break;
            }

            // 後片付け
            appInfo.AppKeyInfo.EditStatus = null;
            appInfo.AppKeyInfo.ImageFile = string.Empty;
            appInfo.AppKeyInfo.ImageFileNumber = null;
            page.pictureBorderOne.BorderBrush = Brushes.Black;
            page.pictureBorderTwo.BorderBrush = Brushes.Black;
            page.pictureBorderThree.BorderBrush = Brushes.Black;
        }

        #endregion


        #region 編集系
        
        /// <summary>
        /// 記録情報に画像イメージファイルを設定する
        /// </summary>
        /// <param name="measureInfo"></param>
        void SetProfileToMeasureInfo(MeasureInfo measureInfo)
        {
            // 「1」の編集
            switch (imageEditStatus1)
            {
                // FirstEdit and Edit both copy slot 1's picture from temp into the record under
                // the fixed name pictureFileName1 and store that name. Delete removes the stored
                // file and clears the name. None leaves both the file and the name unchanged.
                case CommonEnum.EditStatus.FirstEdit:
                case CommonEnum.EditStatus.Edit:
                    fileOperatorLibrary.CopyMeasurePictureFromTemp(measureKey, CommonConst.pictureFileName1, 1);
                    measureInfo.ImageName1 = CommonConst.pictureFileName1;
                    break;
                case CommonEnum.EditStatus.Delete:
                    fileOperatorLibrary.DeleteMeasurePicture(measureKey, CommonConst.pictureFileName1);
                    measureInfo.ImageName1 = null;
                    break;
            }
            // 「2」の編集
            switch (imageEditStatus2)
            {
                case CommonEnum.EditStatus.FirstEdit:
                case CommonEnum.EditStatus.Edit:
                    // Same rule for slot 2, using pictureFileName2 and temp slot number 2.
                    fileOperatorLibrary.CopyMeasurePictureFromTemp(measureKey, CommonConst.pictureFileName2, 2);
                    measureInfo.ImageName2 = CommonConst.pictureFileName2;
                    break;
                case CommonEnum.EditStatus.Delete:
                    fileOperatorLibrary.DeleteMeasurePicture(measureKey, CommonConst.pictureFileName2);
                    measureInfo.ImageName2 = null;
                    break;
            }
            // 「3」の編集
            switch (imageEditStatus3)
            {
                case CommonEnum.EditStatus.FirstEdit:
                case CommonEnum.EditStatus.Edit:
                    // Same rule for slot 3, using pictureFileName3 and temp slot number 3.
                    fileOperatorLibrary.CopyMeasurePictureFromTemp(measureKey, CommonConst.pictureFileName3, 3);
                    measureInfo.ImageName3 = CommonConst.pictureFileName3;
                    break;
                case CommonEnum.EditStatus.Delete:
                    fileOperatorLibrary.DeleteMeasurePicture(measureKey, CommonConst.pictureFileName3);
                    measureInfo.ImageName3 = null;
                    break;
            }
        }

        /// <summary>
        /// 編集中のデータが存在するか?
        /// </summary>
        /// <returns></returns>
        bool IsModified()
        {
            if (this.measureInfoBeforeEdit == null)
            {
                // With no baseline, because the screen was built without a MeasureKey, nothing
                // counts as modified.
                return false;
            }

            // コメント
            if (Comment != measureInfoBeforeEdit.Comment)
            {
                // The != test is a plain string comparison, so a stored null comment and an empty
                // text box differ and count as a change.
                return true;
            }

            // 画像
            if (imageEditStatus1 != CommonEnum.EditStatus.None)
            {
                return true;
            }
            if (imageEditStatus2 != CommonEnum.EditStatus.None)
            {
                return true;
            }
            if (imageEditStatus3 != CommonEnum.EditStatus.None)
            {
                return true;
            }

            // The chart range is not compared, so changing only SelectedRange is not reported as
            // an unsaved edit.
            return false;
        }

        #endregion
        string WriteCsvEditData(string fileName, MeasureInfo mesureInfo)
        {
            // The profile and header objects share the same loaded record. The detail list gets
            // one row for each entry in MData304.DataRecords, in that order.
            var csv304Profile = new Csv304Profile();
            csv304Profile.measureInfo = mesureInfo;

            var csv304 = new Csv304();
            csv304.measureInfo = mesureInfo;

            int count = 0;
            var details = new List<Csv304Detail>();

            foreach (Data304Detail record in mesureInfo.MData304.DataRecords)
            {
                var csv304Detail = new Csv304Detail();
                // count runs 0, 1, 2 and so on alongside the records and is passed as the row
                // number.
                csv304Detail.detail = setDatetime(mesureInfo.MData304, record, count);
                details.Add(csv304Detail);
                count++;
            }

            // Returns whatever path WriteMeasureCsv gives back; both callers treat a null or empty
            // result as a failure and show ERROR_EDIT_DATA.
            var tmpFilePath = fileOperatorLibrary.WriteMeasureCsv(fileName, this,csv304Profile, csv304, details);
            return tmpFilePath;
        }


        /// <summary>
        /// 測定データを複製する
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        Data304Detail setDatetime(Data304 data, Data304Detail v, int no)
        {
            // Each CSV row is the result of DeepClone on the stored record v. The data and no
            // arguments are not used in building it.
            return v.DeepClone<Data304Detail>();
        }
    }
}
