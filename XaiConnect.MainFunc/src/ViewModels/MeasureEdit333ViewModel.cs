/*
 * Backs the screen that shows one stored measurement record and lets the user edit its comment and
 * three attached pictures, then save them, export the record as CSV, mail it, delete it, or leave.
 * The constructor reads the record named by the shared measurement key, copies its values into
 * bindable properties and records a baseline: the loaded record and a None edit status for each
 * picture. The picture dialog reports changes through fields on the shared AppKeyInfo, and those
 * changes are recorded in the per-slot status fields. CheckEditing compares the current state with
 * the baseline to decide whether each action must first ask about unsaved edits. CheckMeasureEdit
 * validates the comment, writes the changes back to the record and resets the baseline.
 */
using App.MeasureCharts;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.Common.Class.Csv;
using PeltaLio.XaiConnect.Common.Class.EnumExtention;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Format;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.MainFunc.Class.Views;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using FrmResults = PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition.CommonEnum.FrmResults;
using MessageId = PeltaLio.MainFunc.Resources.MessageId;

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels
{
    /// <summary>
    /// The page passed to the constructor is used directly to show, hide and restyle its named
    /// controls, so this view model only works with that page type. This instance is also passed to
    /// the CSV writer, and its CsvInfo-marked properties appear to supply the record's summary
    /// columns.
    /// </summary>
    public class MeasureEdit333ViewModel : BaseViewModel
    {
        /// <summary>
        /// アプリケーション情報
        /// </summary>
        protected AppInfo appInfo;
        /// <summary>
        /// XMLファイル操作ライブラリ
        /// </summary>
        protected XmlOperatorLibrary xmlOperatorLibrary;
        /// <summary>
        /// ファイル操作ライブラリ
        /// </summary>
        protected FileOperatorLibrary fileOperatorLibrary;
        /// <summary>
        /// 共通ライブラリ
        /// </summary>
        CommonLibrary commonLib;
        /// <summary>
        /// チェックライブラリ
        /// </summary>
        protected CheckLibrary checkLib;
        /// <summary>
        /// 測定データ情報
        /// </summary>
        MeasureInfo measureInfo;
        /// <summary>
        /// 画像情報１
        /// </summary>
        BitmapImage _bitmap1;
        /// <summary>
        /// 画像情報２
        /// </summary>
        BitmapImage _bitmap2;
        /// <summary>
        /// 画像情報３
        /// </summary>
        BitmapImage _bitmap3;
        /// <summary>
        /// 貼付画像表示
        /// </summary>
        private string _textVisibility1;
        /// <summary>
        /// 貼付画像表示
        /// </summary>
        private string _textVisibility2;
        /// <summary>
        /// 貼付画像表示
        /// </summary>
        private string _textVisibility3;
        /// <summary>
        /// 測定管理キー
        /// </summary>
        string measureKey;
        /// <summary>
        /// 検知器シリアルNo.
        /// </summary>
        private string serialNo;
        /// <summary>
        /// 検知器モデル
        /// </summary>
        private string detectorModel;
        /// <summary>
        /// 機種タイプ
        /// </summary>
        private int dataType;
        /// <summary>
        /// 検知器機種名
        /// </summary>
        private string detectorModelName;
        /// <summary>
        /// 測定開始日時
        /// </summary>
        private string startDateTime;
        /// <summary>
        /// 測定終了日時
        /// </summary>
        private string endDateTime;
        /// <summary>
        /// 会社名
        /// </summary>
        private string companyName;
        /// <summary>
        /// 部署名
        /// </summary>
        private string divisionName;
        /// <summary>
        /// 利用者
        /// </summary>
        private string userName;
        /// <summary>
        /// 社員コード番号
        /// </summary>
        private string employeeCode;
        /// <summary>
        /// 最終日常点検日時
        /// </summary>
        private string finalBumpTestDate;
        /// <summary>
        /// 結果
        /// </summary>
        private int finalBumpTestResult;
        /// <summary>
        /// ガス種
        /// </summary>
        private string gasKind;
        /// <summary>
        /// 測定モード
        /// </summary>
        private string dataMode;
        /// <summary>
        /// 測定値
        /// </summary>
        private string measuredValue;
        /// <summary>
        /// 測定結果
        /// </summary>
        private string measuredResult;
        /// <summary>
        /// 測定時間
        /// </summary>
        private string measuredTime;
        /// <summary>
        /// 判定情報
        /// </summary>
        private string decisionInfo;
        /// <summary>
        /// 判定結果凡例
        /// </summary>
        private string legend;
        /// <summary>
        /// コメント
        /// </summary>
        private string comment;
        /// <summary>
        /// 編集前画像ファイル名
        /// </summary>
        private string beforeImageFile1;
        /// <summary>
        /// 編集前画像ファイル名
        /// </summary>
        private string beforeImageFile2;
        /// <summary>
        /// 編集前画像ファイル名
        /// </summary>
        private string beforeImageFile3;
        /// <summary>
        /// 編集ステータス
        /// </summary>
        private CommonEnum.EditStatus editStatus1;
        /// <summary>
        /// 編集ステータス
        /// </summary>
        private CommonEnum.EditStatus editStatus2;
        /// <summary>
        /// 編集ステータス
        /// </summary>
        private CommonEnum.EditStatus editStatus3;

        /// <summary>
        /// 検知器SN
        /// </summary>
        [CsvInfo(1, "検知器S/N")]
        public string SerialNo
        {
            // The CsvInfo number and heading on this and the other marked properties go with this
            // instance when it is handed to WriteMeasureCsv. These plain setters raise no change
            // notification, so they are filled once in LoadDisplayMeasureInfo while the view model
            // is being built.
            get => serialNo;
            set
            {
                serialNo = value;
            }
        }
        /// <summary>
        /// 検知器機種
        /// </summary>
        public string DetectorModel
        {
            get => detectorModel;
            set
            {
                detectorModel = value;
            }
        }
        /// <summary>
        /// 機種タイプ
        /// </summary>
        public int DataType
        {
            get => dataType;
            set
            {
                dataType = value;
            }
        }
        /// <summary>
        /// 検知器機種名
        /// </summary>
        public string DetectorModelName
        {
            get => detectorModelName;
            set
            {
                detectorModelName = value;
            }
        }
        /// <summary>
        /// 検知器機種名
        /// </summary>
        [CsvInfo(2, "検知器機種")]
        public string StrDetectorModelName
        {
            get
            {
                // Read-only copy of DetectorModelName that carries the CSV attribute, so the model
                // name reaches the CSV through this property.
                return DetectorModelName;
            }
        }
        /// <summary>
        /// 測定開始日時
        /// </summary>
        [CsvInfo(3, "測定開始")]
        public string StartDateTime
        {
            get => startDateTime;
            set
            {
                startDateTime = value;
            }
        }
        /// <summary>
        /// 測定終了日時
        /// </summary>
        [CsvInfo(4, "測定終了")]
        public string EndDateTime
        {
            get => endDateTime;
            set
            {
                endDateTime = value;
            }
        }
        /// <summary>
        /// 会社名
        /// </summary>
        [CsvInfo(5, "会社名")]
        public string CompanyName
        {
            get => companyName;
            set
            {
                companyName = value;
            }
        }
        /// <summary>
        /// 部署名
        /// </summary>
        [CsvInfo(6, "部署名")]
        public string DivisionName
        {
            get => divisionName;
            set
            {
                divisionName = value;
            }
        }
        /// <summary>
        /// 利用者
        /// </summary>
        [CsvInfo(7, "利用者")]
        public string UserName
        {
            get => userName;
            set
            {
                userName = value;
            }
        }
        /// <summary>
        /// 社員コード番号
        /// </summary>
        [CsvInfo(8, "社員コード番号")]
        public string EmployeeCode
        {
            get => employeeCode;
            set
            {
                employeeCode = value;
            }

        }
        /// <summary>
        /// 最終日常点検日時
        /// </summary>
        [CsvInfo(9, "最終日常点検日時", CsvInfoAttribute.OutputModes.Mente)]
        public string FinalBumpTestDate
        {
            get => finalBumpTestDate;
            set
            {
                finalBumpTestDate = value;
            }
        }
        /// <summary>
        /// 結果
        /// </summary>
        public int FinalBumpTestResult
        {
            get => finalBumpTestResult;
            set
            {
                finalBumpTestResult = value;
            }
        }
        /// <summary>
        /// 結果文字
        /// </summary>
        [CsvInfo(10, "結果", CsvInfoAttribute.OutputModes.Mente)]
        public string StrFinalBumpTestResult
        {
            get
            {
                // Turns the stored integer into text by casting it to CommonEnum.Results and
                // calling ToText. This text, not the number, is what the CSV attribute here
                // exposes.
                return ((CommonEnum.Results)FinalBumpTestResult).ToText();
            }
        }
        /// <summary>
        /// ガス種
        /// </summary>
        [CsvInfo(11, "ガス種")]
        public string GasKind
        {
            get => gasKind;
            set
            {
                gasKind = value;
            }
        }
        /// <summary>
        /// 測定モード
        /// </summary>
        [CsvInfo(12, "測定モード")]
        public string DataMode
        {
            get => dataMode;
            set
            {
                dataMode = value;
            }
        }
        /// <summary>
        /// 測定値
        /// </summary>
        [CsvInfo(13, "測定値")]
        public string MeasuredValue
        {
            get => measuredValue;
            set
            {
                measuredValue = value;
            }
        }
        /// <summary>
        /// 測定結果
        /// </summary>
        [CsvInfo(14, "測定結果")]
        public string MeasuredResult
        {
            get => measuredResult;
            set
            {
                measuredResult = value;
            }
        }
        /// <summary>
        /// 測定時間
        /// </summary>
        [CsvInfo(15, "測定時間")]
        public string MeasuredTime
        {
            get => measuredTime;
            set
            {
                measuredTime = value;
            }
        }
        /// <summary>
        /// 判定情報
        /// </summary>
        [CsvInfo(16, "判定モード情報")]
        public string DecisionInfo
        {
            get => decisionInfo;
            set
            {
                decisionInfo = value;
            }
        }
        /// <summary>
        /// 判定結果凡例
        /// </summary>
        [CsvInfo(17, "判定結果凡例")]
        public string Legend
        {
            get => legend;
            set
            {
                legend = value;
            }
        }
        /// <summary>
        /// コメント
        /// </summary>
        [CsvInfo(18, "コメント")]
        public string Comment
        {
            // Bound to the comment input. SaveCsv and SendCsv swap it for the stored comment while
            // writing the CSV and restore it afterwards. CheckEditing compares it with the
            // baseline.
            get => comment;
            set
            {
                comment = value;
            }
        }
        /// <summary>
        /// 画像情報１
        /// </summary>
        public BitmapImage Bitmap1
        {
            get => _bitmap1;
            set
            {
                // The image is stored and announced first, and then the matching TextVisibility
                // string is set. A null image gives "Hidden" and any image gives "Visible", the
                // names of the WPF Visibility values.
                _bitmap1 = value;
                RaisePropertyChanged();
                if (_bitmap1 == null)
                {
                    TextVisibility1 = Visibility.Hidden.ToString();
                }
                else
                {
                    TextVisibility1 = Visibility.Visible.ToString();
                }
            }
        }
        /// <summary>
        /// 画像情報２
        /// </summary>
        public BitmapImage Bitmap2
        {
            get => _bitmap2;
            set
            {
                // Same rule as Bitmap1, applied to the second slot and TextVisibility2.
                _bitmap2 = value;
                RaisePropertyChanged();
                if (_bitmap2 == null)
                {
                    TextVisibility2 = Visibility.Hidden.ToString();
                }
                else
                {
                    TextVisibility2 = Visibility.Visible.ToString();
                }
            }
        }
        /// <summary>
        /// 画像情報３
        /// </summary>
        public BitmapImage Bitmap3
        {
            get => _bitmap3;
            set
            {
                // Same rule as Bitmap1, applied to the third slot and TextVisibility3.
                _bitmap3 = value;
                RaisePropertyChanged();
                if (_bitmap3 == null)
                {
                    TextVisibility3 = Visibility.Hidden.ToString();
                }
                else
                {
                    TextVisibility3 = Visibility.Visible.ToString();
                }
            }
        }
        /// <summary>
        /// 貼付画像1有り無し
        /// </summary>
        public string TextVisibility1
        {
            // Holds the Visibility name as a string, not the enum value, and is set only through
            // the Bitmap1 setter in this class.
            get => _textVisibility1;
            set
            {
                _textVisibility1 = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 貼付画像2有り無し
        /// </summary>
        public string TextVisibility2
        {
            get => _textVisibility2;
            set
            {
                _textVisibility2 = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// 貼付画像3有り無し
        /// </summary>
        public string TextVisibility3
        {
            get => _textVisibility3;
            set
            {
                _textVisibility3 = value;
                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// ページ
        /// </summary>
        MeasureEdit333 Page;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="appInfo">アプリケーション情報</param>
        public MeasureEdit333ViewModel(AppInfo appInfo, Window owner, MeasureEdit333 page)
        {
            // The libraries are built before the record is loaded, and the page is stored before
            // it too, because LoadDisplayMeasureInfo reads through these libraries and LoadTardis
            // hides controls on the page.
            this.appInfo = appInfo;
            xmlOperatorLibrary = new XmlOperatorLibrary(this.appInfo);
            fileOperatorLibrary = new FileOperatorLibrary(this.appInfo);
            commonLib = new CommonLibrary(this.appInfo, owner, MessageId.MeasureEdit333_Title);
            checkLib = new CheckLibrary(this.appInfo, owner);
            Page = page;

            // With no key the screen shows a load error and nothing is loaded: measureKey and
            // measureInfo stay null and all bound values stay empty.
            if (!string.IsNullOrEmpty(appInfo.AppKeyInfo.MeasureKey))
            {
                // 保存データ用フォルダ内の、一時ファイルをすべて削除
                fileOperatorLibrary.deleteAllTemp();
                // 測定管理キー
                measureKey = appInfo.AppKeyInfo.MeasureKey;
                // Temp files are cleared before loading, so this screen starts with no pending
                // picture edits from earlier. If no record exists for the key, this call throws
                // and the exception leaves the constructor.
                LoadDisplayMeasureInfo();
            }
            else
            {
                MessageDispInfo mdi = new MessageDispInfo()
                {
                    MessageId = MessageId.MainFunc_Common_Load_Error
                };
                commonLib.ShowMessage(mdi);
            }
        }

        /// <summary>
        /// チャートの作成
        /// </summary>
        /// <param name="gridChart">グリッドチャート</param>
        public void CreateChart(Grid gridChart)
        {
            // Reads the record from storage again instead of using the cached measureInfo, so the
            // chart reflects what is saved.
            MeasureInfo loadInfo = xmlOperatorLibrary.LoadMeasureInfo(measureKey);
            // The chart is drawn only in Monitor mode. In other modes both the chart and its message
            // area are hidden.
            if (loadInfo.MData333.DataMode != CommonEnum.DataModes333.Monitor)
            {
                Page.chartMessageBlock.Visibility = Visibility.Hidden;
                Page.chartGrid.Visibility = Visibility.Hidden;
            }
            else
            {
                // In Monitor mode the drawer fills the supplied grid from the record; the false
                // argument is passed through unchanged.
                Data333ChartDrawer newChart = new Data333ChartDrawer(appInfo);
                newChart.Draw(gridChart, loadInfo, false);
            }
        }


        /// <summary>
        /// 測定情報表示データの設定検索メソッド
        /// </summary>
        private void LoadDisplayMeasureInfo()
        {
            // Reads the stored record for measureKey; a null result is turned into an exception
            // carrying the registration-error message id.
            MeasureInfo loadInfo = xmlOperatorLibrary.LoadMeasureInfo(measureKey);

            if (loadInfo == null)
            {
                throw new Exception(MessageId.MenuMeasure_ResisterError);
            }

            // The loaded object becomes the baseline for CheckEditing, and measureKey is refreshed
            // from the record itself.
            measureInfo = loadInfo;
            // 測定管理キー
            this.measureKey = loadInfo.MeasureKey;
            // 検知器S/N
            SerialNo = loadInfo.Profile.DetectorSN;
            // データフォーマットタイプ
            DataType = loadInfo.Profile.DetectorType;
            // 検知器機種名
            DetectorModelName = loadInfo.Profile.DetectorModelName;
            // 検知器モデル
            DetectorModel = loadInfo.Profile.DetectorModel;
            // 最終日常点検日付
            FinalBumpTestDate = CommonXaiConnectUtil.GetFinalBumpTestDate(loadInfo);
            // 最終日常点検結果
            FinalBumpTestResult = CommonXaiConnectUtil.GetFinalBumpTestResult(loadInfo);
            // 会社名
            CompanyName = loadInfo.Profile.UserInfo1;
            // 部署名
            DivisionName = loadInfo.Profile.UserInfo2;
            // 利用者
            UserName = loadInfo.Profile.UserInfo3;
            // 社員コード番号
            EmployeeCode = loadInfo.Profile.UserInfo4;
            // コメント
            Comment = loadInfo.Comment;
            // 画像ファイル名
            beforeImageFile1 = fileOperatorLibrary.getMeasurePictureFilePath(measureKey, loadInfo.ImageName1);
            // Stored picture names are turned into full paths; these paths are what
            // GoToPictureEdit hands to the picture dialog for each slot.
            beforeImageFile2 = fileOperatorLibrary.getMeasurePictureFilePath(measureKey, loadInfo.ImageName2);
            beforeImageFile3 = fileOperatorLibrary.getMeasurePictureFilePath(measureKey, loadInfo.ImageName3);
            // 画像1
            Bitmap1 = fileOperatorLibrary.getMeasurePicture(measureKey, loadInfo.ImageName1);
            // 画像2
            Bitmap2 = fileOperatorLibrary.getMeasurePicture(measureKey, loadInfo.ImageName2);
            // 画像3
            Bitmap3 = fileOperatorLibrary.getMeasurePicture(measureKey, loadInfo.ImageName3);
            // 画像ステータス
            editStatus1 = CommonEnum.EditStatus.None;
            // Statuses are set only after the Bitmap setters have run, so a freshly loaded screen
            // counts as unedited.
            editStatus2 = CommonEnum.EditStatus.None;
            editStatus3 = CommonEnum.EditStatus.None;
            // The mode-specific values and control visibility are filled last, once the profile
            // values are in place.
            this.LoadTardis(loadInfo);
        }

        /// <summary>
        /// Fills the measurement-mode values and hides input controls by mode. For example,
        /// Decision shows every control; Peek or Average hides the input panel and the unit and
        /// value fields but keeps the name field; any other mode, such as Monitor, hides the name
        /// field too.
        /// </summary>
        private void LoadTardis(MeasureInfo loadInfo)
        {
            // The stored gas id is cast to CommonEnum.GasKindIds and shown by its ToText text; the
            // mode is handled the same way.
            GasKind = ((CommonEnum.GasKindIds)loadInfo.MData333.GasKindId).ToText();
            StartDateTime = loadInfo.MData333.StartDateTime;
            EndDateTime = loadInfo.MData333.EndDateTime;

            DataMode = loadInfo.MData333.DataMode.ToText();
            MeasuredResult = loadInfo.MData333.ShowJudgeInfo;
            MeasuredValue = loadInfo.MData333.ShowMeasuredValue;
            Data333Detail2 detail2DecisionMode = loadInfo.MData333.DataRecordDecision2;
            if (detail2DecisionMode != null)
            {
                // Time, decision info and legend are set only when the second decision record
                // exists; otherwise they keep their previous values, which are null on the first
                // load.
                MeasuredTime = loadInfo.MData333.ShowMeasuredTime;
                DecisionInfo = detail2DecisionMode.ShowInfo;
                Legend = detail2DecisionMode.Legend;
            }

            if (loadInfo.MData333.DataMode != CommonEnum.DataModes333.Decision)
            {
                Page.inputPanel.Visibility = Visibility.Hidden;
                Page.unitLabel.Visibility = Visibility.Hidden;
                Page.unitTextBox.Visibility = Visibility.Hidden;
                Page.valueLabel.Visibility = Visibility.Hidden;
                Page.valueTextBox.Visibility = Visibility.Hidden;
                if (loadInfo.MData333.DataMode != CommonEnum.DataModes333.Peek && loadInfo.MData333.DataMode != CommonEnum.DataModes333.Average)
                {
                    Page.nameLabel.Visibility = Visibility.Hidden;
                    Page.nameTextBox.Visibility = Visibility.Hidden;
                }
            }
        }

        //==================
        // 測定データ情報チェック
        //--------------------
        private bool CheckMeasureEdit()
        {
            // コメントのチェック
            if (checkLib.CheckText(MessageId.File_Number_Measure, Comment, 400, false) == CommonEnum.CheckResults.Err)
            {
                // A failed comment check stops before anything is loaded or written, so neither
                // the record nor the picture files change. The check receives a limit of 400.
                return false;
            }
            // コメントの行数制限チェック
            if (checkLib.CheckTextLineCount(MessageId.File_Number_Measure, Page.inputTextBox3, 10, 40) == CommonEnum.CheckResults.Err)
            {
                // The line count is checked on the page's comment text box itself, with the values
                // 10 and 40 passed to the library.
                return false;
            }

            // 測定データ情報からデータを取得（セットされていないデータは引き継ぐ）
            MeasureInfo mi = xmlOperatorLibrary.LoadMeasureInfo(measureKey);
            mi.Comment = Comment;
            // Pictures are copied or deleted first, because SaveImageFile writes the new picture
            // names into mi, and those names must be in the record when it is saved.
            SaveImageFile(mi);
            xmlOperatorLibrary.SaveMeasureInfo(mi);
            // Resets the baseline and all edit statuses to None after saving, so CheckEditing
            // reports no pending edits until the user changes something again.
            measureInfo = mi;
            // 編集画像
            beforeImageFile1 = fileOperatorLibrary.getMeasurePictureFilePath(measureKey, mi.ImageName1);
            // The displayed paths and images are rebuilt from the saved names, so slots now point
            // at the stored copies instead of temp files.
            beforeImageFile2 = fileOperatorLibrary.getMeasurePictureFilePath(measureKey, mi.ImageName2);
            beforeImageFile3 = fileOperatorLibrary.getMeasurePictureFilePath(measureKey, mi.ImageName3);
            // 画像情報
            Bitmap1 = fileOperatorLibrary.getMeasurePicture(measureKey, mi.ImageName1);
            Bitmap2 = fileOperatorLibrary.getMeasurePicture(measureKey, mi.ImageName2);
            Bitmap3 = fileOperatorLibrary.getMeasurePicture(measureKey, mi.ImageName3);
            // 画像ステータス
            editStatus1 = CommonEnum.EditStatus.None;
            editStatus2 = CommonEnum.EditStatus.None;
            editStatus3 = CommonEnum.EditStatus.None;
            // True means the record and pictures were written; callers go on to their next step
            // only on true.
            return true;
        }

        //==================
        // 測定データ情報CSV書き出し
        //--------------------
        public void SaveCsv()
        {
            MessageDispInfo mdi = new MessageDispInfo();
            bool ret = false;

            // 編集チェック
            if (CheckEditing())
            {
                // 編集が確認された場合、編集反映の旨のメッセージ
                mdi.MessageId = MessageId.Measure_MeasureDataDownload_Update;
                FrmResults results = commonLib.ShowMessage(mdi);
                if (results == FrmResults.Ok)
                {
                    if(!CheckMeasureEdit())
                    {
                        return;
                    }
                }
                else if (results != FrmResults.No)
                {
                    return;
                }
            }

            // Default file name proposed in the save dialog, derived from the measurement key.
            var filename = fileOperatorLibrary.GetMeasureCsvFileName(measureKey);

            // SaveFileDialogクラスのインスタンスを作成
            var dialog = new System.Windows.Forms.SaveFileDialog();

            FileUtil.SetInitialDirectory(dialog, appInfo.PreviousInfo.CsvSaveFolder);
            dialog.FileName = filename;

            // ファイルの種類を設定
            dialog.Filter = MessageId.MenuBase_GraphCsvFilter;

            // ダイアログを表示する
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // コメント退避
            var wkComment = Comment;
            try
            {
                // A wait cursor is shown during the export, and the finally block removes it on
                // every exit path.
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                MeasureInfo loadInfo = xmlOperatorLibrary.LoadMeasureInfo(measureKey);
                if (loadInfo == null)
                {
                    mdi.MessageId = MessageId.MainFunc_Common_Load_Error;
                    commonLib.ShowMessage(mdi);
                    return;
                }
                Comment = loadInfo.Comment;

                // Only the chosen file name is passed on. The CSV is written to a path returned by
                // the writer and then copied to the place the user picked; an empty result counts
                // as failure.
                var filePath = OutputMeasureCsv(Path.GetFileName(dialog.FileName), loadInfo);
                if (string.IsNullOrEmpty(filePath))
                {
                    Comment = wkComment;
                    mdi.MessageId = MessageId.MainFunc_Common_Load_Error;
                    commonLib.ShowMessage(mdi);
                    return;
                }

                // 保存先へコピー
                ret = fileOperatorLibrary.CopyFile(filePath, dialog.FileName, true);
                if (!ret)
                {
                    //メッセージ
                    mdi.MessageId = MessageId.File_WriteError;
                    commonLib.ShowMessage(mdi);
                }
                FileUtil.DeleteFile(filePath);
                appInfo.PreviousInfo.CsvSaveFolder = Path.GetDirectoryName(dialog.FileName);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Comment = wkComment;
                System.Windows.Input.Mouse.OverrideCursor = null;
            }

            // The completion message is shown only when the copy succeeded.
            if (ret)
            {
                //メッセージ
                mdi.MessageId = MessageId.File_WriteComplete;
                mdi.BeforeString = MessageId.File_File_Csv_Data;
                mdi.AfterString = MessageId.Common_Word_Save;
                commonLib.ShowMessage(mdi);
            }
        }

        //==================
        // 測定データ情報CSV送信
        //--------------------
        public void SendCsv()
        {
            MessageDispInfo mdi = new MessageDispInfo();
            // Set only when the user asks for edits to be saved before sending.
            bool isEditing = false;

            // 編集チェック
            if (CheckEditing())
            {
                // 編集が確認された場合、編集反映の旨のメッセージ
                mdi.MessageId = MessageId.Measure_MeasureDataSend_Update;
                // Ok means save and then send, No means send the stored data without saving, and
                // any other answer cancels. Unlike the no-edit branch, no second send confirmation
                // follows here.
                var results = commonLib.ShowMessage(mdi);
                if (results == FrmResults.Ok)
                {
                    isEditing = true;
                } 
                else if (results != FrmResults.No)
                {
                    return;
                }
            }
            else
            {
                // 送信の旨メッセージ
                mdi.MessageId = MessageId.Measure_MeasureDataSend;
                // With no pending edits, the user still confirms the send.
                if (commonLib.ShowMessage(mdi) != FrmResults.Ok)
                {
                    return;
                }
            }

            // 編集を反映させる場合、チェック
            if (isEditing)
            {
                // A failed validation or save cancels the send and sends nothing.
                if(!CheckMeasureEdit())
                {
                    return;
                }
            }

            // コメント退避
            var wkComment = Comment;
            try
            {
                string filePath = string.Empty;

                // 測定データ情報からデータを取得（セットされていないデータは引き継ぐ）
                MeasureInfo loadInfo = xmlOperatorLibrary.LoadMeasureInfo(measureKey);
                if (loadInfo == null)
                {
                    mdi = new MessageDispInfo();
                    mdi.MessageId = MessageId.MainFunc_Common_Load_Error;
                    commonLib.ShowMessage(mdi);
                    return;
                }
                Comment = loadInfo.Comment;

                // Sending always uses the default key-based file name, because no save dialog is
                // shown.
                string fileName = fileOperatorLibrary.GetMeasureCsvFileName(measureKey);
                filePath = OutputMeasureCsv(fileName, loadInfo);

                if (string.IsNullOrEmpty(filePath))
                {
                    Comment = wkComment;
                    mdi = new MessageDispInfo();
                    mdi.MessageId = MessageId.MainFunc_Common_Load_Error;
                    commonLib.ShowMessage(mdi);
                    return;
                }

                // 送信先（ログインユーザーのメール）
                string userEmail = loadInfo.Profile.UserMailAddress;
                // The address comes from the record's own profile, and the CSV is the only
                // attachment. An empty result string is treated as a failed send.
                string sendResult = CommonXaiConnectUtil.SendMail(appInfo, CommonEnum.MailKind.MeasureRaw, new List<string> { userEmail }, new List<string> { filePath });
                // The CSV file is deleted before the result is checked, so it is removed whether
                // or not the send succeeded.
                FileUtil.DeleteFile(filePath);
                if (String.IsNullOrEmpty(sendResult))
                {
                    Comment = wkComment;
                    //メッセージ
                    mdi = new MessageDispInfo();
                    mdi.MessageId = MessageId.File_SendError;
                    commonLib.ShowMessage(mdi);
                    return;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                Comment = wkComment;
            }

            //メッセージ
            mdi = new MessageDispInfo();
            // Reached only when the send result was not empty; every failure path has already
            // returned.
            mdi.MessageId = MessageId.File_SendComplete;
            commonLib.ShowMessage(mdi);
        }

        /// <summary>
        /// 測定データ削除
        /// </summary>
        /// <returns>呼出チェック</returns>
        public bool DeleteMeasure()
        {
            MessageDispInfo mdi = new MessageDispInfo()
            {
                //メッセージ
                MessageId = MessageId.File_DeleteConfirm
            };
            // Only an Ok answer deletes the record; any other answer returns false and leaves
            // everything as it was.
            if (commonLib.ShowMessage(mdi) == FrmResults.Ok)
            {
                //ファイル削除
                fileOperatorLibrary.DeleteMeasure(measureKey);

                // The key is dropped from the shared key list when present, and the current key is
                // cleared, so other screens no longer point at the deleted record.
                if (appInfo.AppKeyInfo.MeasureKeyList != null && appInfo.AppKeyInfo.MeasureKeyList.Contains(measureKey))
                {
                    appInfo.AppKeyInfo.MeasureKeyList.Remove(measureKey);
                }

                appInfo.AppKeyInfo.MeasureKey = null;

                // 保存データ用フォルダ内の、一時ファイルをすべて削除
                fileOperatorLibrary.deleteAllTemp();

                mdi = new MessageDispInfo()
                {
                    MessageId = MessageId.Measure_MeasureDataDelete_End
                };
                commonLib.ShowMessage(mdi);
                //戻る
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// レポート編集に遷移
        /// </summary>
        public bool GoToReportEdit()
        {
            MessageDispInfo mdi = new MessageDispInfo()
            {
                //レポート編集に遷移
                MessageId = MessageId.Measure_GotoReportEdit
            };
            // The move to report editing is confirmed before any check for edits, so declining at
            // this point changes nothing.
            if (commonLib.ShowMessage(mdi) != FrmResults.Ok)
            {
                return false;
            }

            if (CheckEditing())
            {
                MessageDispInfo mdi1 = new MessageDispInfo()
                {
                    //編集反映確認
                    MessageId = MessageId.Measure_MeasureDataReportEdit_Update
                };
                FrmResults results = commonLib.ShowMessage(mdi1);
                if (results == FrmResults.Ok)
                {
                    //保存
                    if (!CheckMeasureEdit())
                    {
                        return false;
                    }
                    MessageDispInfo mdi2 = new MessageDispInfo()
                    {
                        //メッセージ
                        MessageId = MessageId.Measure_MeasureData_Transition
                    };
                    commonLib.ShowMessage(mdi2);
                    return true;
                }
                else if (results == FrmResults.No)
                {
                    // 保存データ用フォルダ内の、一時ファイルをすべて削除
                    fileOperatorLibrary.deleteAllTemp();
                    return true;
                }
                else
                {
                    return false;
                }
            }

            // With no pending edits the move is allowed without touching temp files.
            return true;
        }

        /// <summary>
        /// 測定データ保存
        /// </summary>
        public void SaveMeasure()
        {
            MessageDispInfo mdi = new MessageDispInfo()
            {
                //保存
                MessageId = MessageId.File_SaveConfirm_Measure
            };
            // Any answer other than Ok returns without saving.
            if (commonLib.ShowMessage(mdi) == FrmResults.Ok)
            {
                //保存
                if (!CheckMeasureEdit())
                {
                    return;
                }
                // The follow-up message is shown only after CheckMeasureEdit succeeds.
                MessageDispInfo mdi2 = new MessageDispInfo()
                {
                    //メッセージ
                    MessageId = MessageId.Measure_MeasureData_Transition
                };
                commonLib.ShowMessage(mdi2);
            }
            else
            {
                //戻る
                return;
            }
        }

        /// <summary>
        /// 前ページに遷移
        /// </summary>
        public bool GoToBack()
        {
            if (CheckEditing())
            {
                MessageDispInfo mdi = new MessageDispInfo()
                {
                    //破棄確認メッセージ
                    MessageId = MessageId.File_SaveConfirm_Back
                };
                // Ok discards the unsaved edits by clearing temp files and allows leaving; any
                // other answer keeps the user on this screen.
                if (commonLib.ShowMessage(mdi) == FrmResults.Ok)
                {
                    // 保存データ用フォルダ内の、一時ファイルをすべて削除
                    fileOperatorLibrary.deleteAllTemp();
                    return true;
                }
                else
                {
                    return false;
                }
            }
            // With no pending edits the screen can be left directly.
            return true;
        }

        /// <summary>
        /// 画像編集ページに遷移
        /// </summary>
        public void GoToPictureEdit(int imageFileNumber)
        {
            // Highlights the chosen slot's border in orange and the others in black. A number
            // outside 1 to 3 leaves all three black, and the switch then returns before the dialog
            // opens.
            Page.pictureOneBorder.BorderBrush = imageFileNumber == 1 ? Brushes.Orange : Brushes.Black;
            Page.pictureTwoBorder.BorderBrush = imageFileNumber == 2 ? Brushes.Orange : Brushes.Black;
            Page.pictureThreeBorder.BorderBrush = imageFileNumber == 3 ? Brushes.Orange : Brushes.Black;

            // 画像毎に編集ステータスを変数に保持
            switch (imageFileNumber)
            {
                case 1:
                    // The picture dialog takes its input from these shared AppKeyInfo fields: the
                    // slot's current path, its number and its current status. A second edit
                    // therefore starts from the result of the first.
                    appInfo.AppKeyInfo.ImageFile = beforeImageFile1;
                    appInfo.AppKeyInfo.ImageFileNumber = 1;
                    appInfo.AppKeyInfo.EditStatus = editStatus1;
                    break;
                case 2:
                    appInfo.AppKeyInfo.ImageFile = beforeImageFile2;
                    appInfo.AppKeyInfo.ImageFileNumber = 2;
                    appInfo.AppKeyInfo.EditStatus = editStatus2;
                    break;
                case 3:
                    appInfo.AppKeyInfo.ImageFile = beforeImageFile3;
                    appInfo.AppKeyInfo.ImageFileNumber = 3;
                    appInfo.AppKeyInfo.EditStatus = editStatus3;
                    break;
                default:
                    return;
            }

            // Shown modally and owned by the page's window, so the lines after it run only once
            // the dialog has closed and left its results in AppKeyInfo.
            Window pe = new PictureEdit(appInfo);
            pe.Owner = Window.GetWindow(Page);
            pe.ShowDialog();

            // 画像毎に編集画像、編集ステータスを設定、改めて取得
            switch (imageFileNumber)
            {
                case 1:
                    // The dialog's status and path become the slot's new state, and the image is
                    // reloaded from that path. For example, a pasted picture leaves a non-None
                    // status, which CheckEditing then reports as an edit.
                    editStatus1 = (CommonEnum.EditStatus)appInfo.AppKeyInfo.EditStatus;
                    beforeImageFile1 = appInfo.AppKeyInfo.ImageFile;
                    Bitmap1 = fileOperatorLibrary.getPicture(beforeImageFile1);
                    break;
                case 2:
                    editStatus2 = (CommonEnum.EditStatus)appInfo.AppKeyInfo.EditStatus;
                    beforeImageFile2 = appInfo.AppKeyInfo.ImageFile;
                    Bitmap2 = fileOperatorLibrary.getPicture(beforeImageFile2);
                    break;
                case 3:
                    editStatus3 = (CommonEnum.EditStatus)appInfo.AppKeyInfo.EditStatus;
                    beforeImageFile3 = appInfo.AppKeyInfo.ImageFile;
                    Bitmap3 = fileOperatorLibrary.getPicture(beforeImageFile3);
                    break;
                default:
                    return;
            }

            // アプリケーション管理データをクリア
            appInfo.AppKeyInfo.EditStatus = null;
            appInfo.AppKeyInfo.ImageFile = string.Empty;
            appInfo.AppKeyInfo.ImageFileNumber = null;
            Page.pictureOneBorder.BorderBrush = Brushes.Black;
            Page.pictureTwoBorder.BorderBrush = Brushes.Black;
            Page.pictureThreeBorder.BorderBrush = Brushes.Black;
        }

        //==================
        // 写真保存
        //--------------------
        private void SaveImageFile(MeasureInfo mi)
        {
            // 画像毎に画像貼付したものは画像を保存、削除した場合は画像ファイル名nullにして保存
            switch (editStatus1)
            {
                // FirstEdit and Edit both mean a new image is waiting in the temp folder. It is
                // copied into the record under a fixed per-slot name, and that name replaces the
                // stored one.
                case CommonEnum.EditStatus.FirstEdit:
                case CommonEnum.EditStatus.Edit:
                    // The third argument selects the temp picture for this slot.
                    fileOperatorLibrary.CopyMeasurePictureFromTemp(measureKey, CommonConst.pictureFileName1, 1);
                    mi.ImageName1 = CommonConst.pictureFileName1;
                    break;
                // Deleting removes the file and clears the name, so the slot loads with no image.
                // A None status leaves the slot untouched.
                case CommonEnum.EditStatus.Delete:
                    fileOperatorLibrary.DeleteMeasurePicture(measureKey, CommonConst.pictureFileName1);
                    mi.ImageName1 = null;
                    break;
            }
            // Slot 2 follows the same rules as slot 1, using its own fixed name and temp index 2.
            switch (editStatus2)
            {
                case CommonEnum.EditStatus.FirstEdit:
                case CommonEnum.EditStatus.Edit:
                    fileOperatorLibrary.CopyMeasurePictureFromTemp(measureKey, CommonConst.pictureFileName2, 2);
                    mi.ImageName2 = CommonConst.pictureFileName2;
                    break;
                case CommonEnum.EditStatus.Delete:
                    fileOperatorLibrary.DeleteMeasurePicture(measureKey, CommonConst.pictureFileName2);
                    mi.ImageName2 = null;
                    break;
            }
            // Slot 3 follows the same rules, using its own fixed name and temp index 3.
            switch (editStatus3)
            {
                case CommonEnum.EditStatus.FirstEdit:
                case CommonEnum.EditStatus.Edit:
                    fileOperatorLibrary.CopyMeasurePictureFromTemp(measureKey, CommonConst.pictureFileName3, 3);
                    mi.ImageName3 = CommonConst.pictureFileName3;
                    break;
                case CommonEnum.EditStatus.Delete:
                    fileOperatorLibrary.DeleteMeasurePicture(measureKey, CommonConst.pictureFileName3);
                    mi.ImageName3 = null;
                    break;
            }
        }

        /// <summary>
        /// 編集チェック
        /// </summary>
        /// <returns></returns>
        private bool CheckEditing()
        {
            //測定データ情報
            if (measureInfo == null)
            {
                return false;
            }
            // Any comment difference or any image status other than None counts as an unsaved
            // edit. If nothing has been loaded, the screen reports no edits.
            if (Comment != measureInfo.Comment)
            {
                // This is a plain string comparison, so a null stored comment and an empty typed
                // one count as different.
                return true;
            }
            if (editStatus1 != CommonEnum.EditStatus.None)
            {
                return true;
            }
            if (editStatus2 != CommonEnum.EditStatus.None)
            {
                return true;
            }
            if (editStatus3 != CommonEnum.EditStatus.None)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds every object the CSV writer needs and returns the path the writer reports;
        /// callers treat an empty result as failure. Despite its name, csvPath is a bare file name
        /// in both callers.
        /// </summary>
        private string OutputMeasureCsv(string csvPath, MeasureInfo measureInfo)
        {
            Csv333Profile prof = new Csv333Profile();
            prof.measureInfo = measureInfo;
            Csv333 head = new Csv333();
            head.measureInfo = measureInfo;
            // Index of each logged record, used to work out its alert time from the start time.
            int loopCnt = 0;

            // Csv333DetailのListを作成
            List<Csv333Detail> detailList = new List<Csv333Detail>();
            // Each logged record is cloned and given an alert time, so the loaded record is not
            // changed by the export.
            foreach (Data333Detail1 detail in measureInfo.MData333.DataRecords)
            {
                Csv333Detail detailRecord = new Csv333Detail();
                detailRecord.detail1 = CreateData333Detail1(measureInfo.MData333, detail, loopCnt);
                detailList.Add(detailRecord);
                loopCnt++;
            }
            // The peak, average and decision sections stay null when the record has no such data.
            // The decision section takes both decision records, and the second may itself be null.
            Csv333DetailPeek peakDetail = null;
            if (measureInfo.MData333.DataRecordPeek != null)
            {
                peakDetail = new Csv333DetailPeek();
                peakDetail.detail1 = measureInfo.MData333.DataRecordPeek;
            }
            Csv333DetailAverage averageDetail = null;
            if (measureInfo.MData333.DataRecordAverage != null)
            {
                averageDetail = new Csv333DetailAverage();
                averageDetail.detail1 = measureInfo.MData333.DataRecordAverage;
            }
            Csv333DetailDecision decisionDetail = null;
            if (measureInfo.MData333.DataRecordDecision1 != null)
            {
                decisionDetail = new Csv333DetailDecision();
                decisionDetail.detail1 = measureInfo.MData333.DataRecordDecision1;
                decisionDetail.detail2 = measureInfo.MData333.DataRecordDecision2;
            }

            // ファイル出力
            return fileOperatorLibrary.WriteMeasureCsv(csvPath, new object[] { this, prof, head, detailList, peakDetail, averageDetail, decisionDetail });
        }

        /// <summary>
        /// Data333Detail1の情報を作る（警報日時情報あり)
        /// </summary>
        /// <param name="mData"></param>
        /// <param name="rec"></param>
        /// <param name="detailIndex"></param>
        /// <returns></returns>
        private Data333Detail1 CreateData333Detail1(Data333 mData, Data333Detail1 rec, int detailIndex)
        {
            // Works on a deep clone, so setting AlertTime leaves the record in measureInfo
            // unchanged.
            Data333Detail1 detail = ObjectExtension.DeepClone<Data333Detail1>(rec);
            // AlertTime is recomputed only when the start time parses and the first logging
            // interval is positive; otherwise the cloned value is kept.
            if (DateTime.TryParse(mData.StartDateTime, out DateTime startDateTime) && mData.LoggingInterval1 > 0)
            {
                detail.AlertTime = CalcAlertDateTime(startDateTime, mData.LoggingInterval1, detailIndex);
            }
            return detail;
        }

        /// <summary>
        /// 警報発生記録データの警報発生日時の計算
        /// </summary>
        /// <param name="startDateTime"></param>
        /// <param name="interval1"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        private string CalcAlertDateTime(DateTime startDateTime, int interval1, int index)
        {
            // Alert time is the start plus interval times index, in seconds. For example, a start
            // of 10:00:00 with interval 60 and index 3 gives 10:03:00, formatted with the common
            // date-time format.
            return startDateTime.AddSeconds(interval1 * index).ToString(MessageId.Common_DateTime_Format);
        }
    }
}
