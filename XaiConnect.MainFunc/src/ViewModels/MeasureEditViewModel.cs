/*
 * Backs a screen that shows one stored measurement record and lets the user edit its comment and
 * up to three pictures, then save, export, mail or delete it. The constructor takes the measure
 * key from the shared application key info, clears leftover temporary files and calls initForm.
 * initForm loads the record through the XML library, copies its profile and type-specific data
 * into properties, and adds label and value controls to a page panel. Picture edits happen in a
 * separate PictureEdit window: the slot's file path and edit status travel there and back through
 * appInfo.AppKeyInfo, and per-slot status fields record what savePicture must later do. inputCheck
 * validates the comment, writes a fresh copy of the record, and resets those statuses to None,
 * which is the baseline hasChanged compares against.
 */
namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels
{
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
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;
    using System.Windows.Controls;

    /// <summary>
    /// 測定結果編集 ViewModel
    /// </summary>
    public class MeasureEditViewModel : BaseViewModel
    {
        /// <summary>
        /// アプリケーション情報
        /// </summary>
        protected AppInfo appInfo;

        /// <summary>
        /// XMLライブラリ
        /// </summary>
        protected XmlOperatorLibrary xmlOperatorLibrary;

        /// <summary>
        /// ファイルライブラリ
        /// </summary>
        protected FileOperatorLibrary fileOperatorLibrary;

        /// <summary>
        /// 共通ライブラリ
        /// </summary>
        private CommonLibrary commonLibrary;

        /// <summary>
        /// チェックライブラリ
        /// </summary>
        protected CheckLibrary checkLib;

        /// <summary>
        /// 測定情報
        /// </summary>
        private MeasureInfo measureInfo;

        /// <summary>
        /// 画像情報1
        /// </summary>
#pragma warning disable CS0067
        private BitmapImage bitmap1;
#pragma warning restore CS0067

        /// <summary>
        /// 画像情報2
        /// </summary>
#pragma warning disable CS0067
        private BitmapImage bitmap2;
#pragma warning restore CS0067

        /// <summary>
        /// 画像情報3
        /// </summary>
#pragma warning disable CS0067
        private BitmapImage bitmap3;
#pragma warning restore CS0067

        /// <summary>
        /// 画像説明1の表示状態
        /// </summary>
#pragma warning disable CS0067
        private string textvisibility1;
#pragma warning restore CS0067

        /// <summary>
        /// 画像説明2の表示状態
        /// </summary>
#pragma warning disable CS0067
        private string textvisibility2;
#pragma warning restore CS0067

        /// <summary>
        /// 画像説明3の表示状態
        /// </summary>
#pragma warning disable CS0067
        private string textvisibility3;
#pragma warning restore CS0067

        /// <summary>
        /// 測定キー
        /// </summary>
        private string measureKey;

        /// <summary>
        /// 検知器Ｓ／Ｎ
        /// </summary>
        private string serialNo;

        /// <summary>
        /// 検知器機種
        /// </summary>
        private string detectorModel;

        /// <summary>
        /// データ種類
        /// </summary>
        private int dataType;

        /// <summary>
        /// 検知器モデル名
        /// </summary>
        private string detectorModelName;

        /// <summary>
        /// 過去のバンプテスト日時
        /// </summary>
        private string finalBumpTestDate;

        /// <summary>
        /// 過去のバンプテスト結果
        /// </summary>
        private int finalBumpTestResult;

        /// <summary>
        /// 会社名
        /// </summary>
        private string companyName;

        /// <summary>
        /// 部署名
        /// </summary>
        private string divisionName;

        /// <summary>
        /// ユーザー名
        /// </summary>
        private string userName;

        /// <summary>
        /// 社員コード
        /// </summary>
        private string employeeCode;

        /// <summary>
        /// 測定開始日時
        /// </summary>
        private string startDateTime;

        /// <summary>
        /// 測定終了日時
        /// </summary>
        private string endDateTime;

        /// <summary>
        /// ガス種
        /// </summary>
        private CommonEnum.GasKindIds gasKindId;

        /// <summary>
        /// 測定時警報発生回数
        /// </summary>
        private int warningCount;

        /// <summary>
        /// 再計算したい警報発生回数
        /// </summary>
        private int warningCountCalc;

        /// <summary>
        /// 最高ピークレベル
        /// </summary>
        private string strPeekLevel;

        /// <summary>
        /// コメント
        /// </summary>
        private string comment;

        /// <summary>
        /// 画像1の編集状態
        /// </summary>
        private CommonEnum.EditStatus editStatus1;

        /// <summary>
        /// 画像2の編集状態
        /// </summary>
        private CommonEnum.EditStatus editStatus2;

        /// <summary>
        /// 画像3の編集状態
        /// </summary>
        private CommonEnum.EditStatus editStatus3;

        /// <summary>
        /// 画像1のファイルパス
        /// </summary>
        private string tempPictureFilePath1;

        /// <summary>
        /// 画像2のファイルパス
        /// </summary>
        private string tempPictureFilePath2;

        /// <summary>
        /// 画像3のファイルパス
        /// </summary>
        private string tempPictureFilePath3;

        /// <summary>
        /// マスター画面
        /// </summary>
        private MeasureEdit frmMaster;

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureEditViewModel"/> class.
        /// </summary>
        /// <param name="appInfo">アプリケーション情報</param>
        /// <param name="owner">画面のオーナー</param>
        /// <param name="page">マスター画面</param>
        public MeasureEditViewModel(AppInfo appInfo, Window owner, MeasureEdit page)
        {
            // The libraries below are all built from this appInfo, so it has to be stored before
            // they are created.
            this.appInfo = appInfo;

            // 各種ライブラリの初期化
            this.xmlOperatorLibrary = new XmlOperatorLibrary(this.appInfo);
            this.fileOperatorLibrary = new FileOperatorLibrary(this.appInfo);
            this.commonLibrary = new CommonLibrary(this.appInfo, owner, AppResources.ResourceKeys.EmptyText());
            this.checkLib = new CheckLibrary(this.appInfo, owner);
            // The page is kept so that inputCheck can read its comment text box and
            // GoToPictureEdit can recolour its picture borders and own the picture window.
            this.frmMaster = page;

            // アプリケーションキー情報の指定がない場合のメッセージ
            if (string.IsNullOrEmpty(appInfo.AppKeyInfo.MeasureKey))
            {
                // Without a measure key, only this message is shown and initForm is never called,
                // so measureInfo stays null and hasChanged returns false for the life of this
                // instance.
                MessageDispInfo messageInfo = new MessageDispInfo();
                messageInfo.MessageId = AppResources.ResourceKeys.MeasureLoadErrorMessageId();
                this.commonLibrary.ShowMessage(messageInfo);
            }
            else
            {
                // 前回起動時に終了していなかった場合にテンポラリが残っているので削除する
                this.fileOperatorLibrary.deleteAllTemp();

                // アプリキー情報を取得する
                this.measureKey = appInfo.AppKeyInfo.MeasureKey;

                // The page's info panel receives the generated label and value controls, and the
                // page resources supply their styles by name.
                this.initForm(page.InfoStackPanel, page.ActionStackPanel, page.Resources);
            }
        }

        #region プロパティ（編集画面用）
        /// <summary>
        /// 検知器S/N を取得する
        /// </summary>
        [CsvInfoAttribute(1, "検知器S/N")]
        public string SerialNo
        {
            get
            {
                return this.serialNo;
            }

            set
            {
                this.serialNo = value;
            }
        }

        /// <summary>
        /// 検知器機種を取得する
        /// </summary>
        public string DetectorModel
        {
            get
            {
                return this.detectorModel;
            }

            set
            {
                this.detectorModel = value;
            }
        }

        /// <summary>
        /// データ種類を取得する
        /// </summary>
        public int DataType
        {
            get
            {
                return this.dataType;
            }

            set
            {
                this.dataType = value;
            }
        }

        /// <summary>
        /// 検知器モデル名を取得する
        /// </summary>
        public string DetectorModelName
        {
            get
            {
                return this.detectorModelName;
            }

            set
            {
                this.detectorModelName = value;
            }
        }

        /// <summary>
        /// 検知器機種を取得する
        /// </summary>
        [CsvInfoAttribute(2, "検知器機種")]
        public string StrDetectorModelName
        {
            get
            {
                // The plain model name is the default, so any data type other than 702 gets the
                // name exactly as stored in the profile.
                string ret = this.DetectorModelName;
                if (this.DataType == (int)CommonEnum.DataTypes.Type702)
                {
                    // For 702 data, the text that getStrGasKind702 derives from the raw
                    // DetectorModel value is appended directly after the model name, with no
                    // separator added here.
                    ret = ret + CommonXaiConnectUtil.getStrGasKind702(this.DetectorModel);
                }

                return ret;
            }
        }

        /// <summary>
        /// 最終日常点検日時を取得する
        /// </summary>
        [CsvInfoAttribute(3, "最終日常点検日時", CsvInfoAttribute.OutputModes.Mente)]
        public string FinalBumpTestDate
        {
            get
            {
                return this.finalBumpTestDate;
            }

            set
            {
                this.finalBumpTestDate = value;
            }
        }

        /// <summary>
        /// 過去のバンプテスト結果
        /// </summary>
        public int FinalBumpTestResult
        {
            get
            {
                return this.finalBumpTestResult;
            }

            set
            {
                this.finalBumpTestResult = value;
            }
        }

        /// <summary>
        /// バンプテスト結果
        /// </summary>
        [CsvInfoAttribute(4, "結果", CsvInfoAttribute.OutputModes.Mente)]
        public string StrFinalBumpTestResult
        {
            get
            {
                // The stored integer is cast straight to the Results enum before ToText converts
                // it. C# allows the cast even for a number that the enum does not define.
                return ((CommonEnum.Results)this.FinalBumpTestResult).ToText();
            }
        }

        /// <summary>
        /// 会社名を取得する
        /// </summary>
        [CsvInfoAttribute(5, "会社名")]
        public string CompanyName
        {
            get
            {
                return this.companyName;
            }

            set
            {
                this.companyName = value;
            }
        }

        /// <summary>
        /// 部署名を取得する
        /// </summary>
        [CsvInfoAttribute(6, "部署名")]
        public string DivisionName
        {
            get
            {
                return this.divisionName;
            }

            set
            {
                this.divisionName = value;
            }
        }

        /// <summary>
        /// ユーザー名を取得する
        /// </summary>
        [CsvInfoAttribute(7, "利用者")]
        public string UserName
        {
            get
            {
                return this.userName;
            }

            set
            {
                this.userName = value;
            }
        }

        /// <summary>
        /// 社員コード番号を取得する
        /// </summary>
        [CsvInfoAttribute(8, "社員コード番号")]
        public string EmployeeCode
        {
            get
            {
                return this.employeeCode;
            }

            set
            {
                this.employeeCode = value;
            }
        }

        /// <summary>
        /// 測定開始日時を取得する
        /// </summary>
        [CsvInfoAttribute(9, "測定開始")]
        public string StartDateTime
        {
            get
            {
                return this.startDateTime;
            }

            set
            {
                this.startDateTime = value;
            }
        }

        /// <summary>
        /// 測定終了日時を取得する
        /// </summary>
        [CsvInfoAttribute(10, "測定終了")]
        public string EndDateTime
        {
            get
            {
                return this.endDateTime;
            }

            set
            {
                this.endDateTime = value;
            }
        }

        /// <summary>
        /// ガス種
        /// </summary>
        public CommonEnum.GasKindIds GasKindId
        {
            get
            {
                return this.gasKindId;
            }

            set
            {
                this.gasKindId = value;
            }
        }

        /// <summary>
        /// ガス種
        /// </summary>
        [CsvInfoAttribute(11, "ガス種")]
        public string StrGasKind
        {
            get
            {
                // Reads the enum that initForm702 sets from the record's GasKindId. For 707 data
                // it keeps its default value, because initForm707 never assigns it.
                return this.GasKindId.ToText();
            }
        }

        /// <summary>
        /// 警報回数（編集前）
        /// </summary>
        public int WarningCount
        {
            get
            {
                return this.warningCount;
            }

            set
            {
                this.warningCount = value;
            }
        }

        /// <summary>
        /// 警報回数（再計算）
        /// </summary>
        public int WarningCountCalc
        {
            get
            {
                return this.warningCountCalc;
            }

            set
            {
                this.warningCountCalc = value;
            }
        }

        /// <summary>
        /// 警報回数（編集前）
        /// </summary>
        [CsvInfoAttribute(12, "警報回数（編集前）")]
        public string StrWarningCount
        {
            get
            {
                // The count is followed by the unit resource text; for example, a count of 3 gives
                // "3" plus that unit.
                return this.WarningCount.ToString() + AppResources.ResourceKeys.WarningCountUnit();
            }
        }

        /// <summary>
        /// 警報回数（編集後）
        /// </summary>
        [CsvInfoAttribute(13, "警報回数（編集後）")]
        public string StrWarningCountCalc
        {
            get
            {
                // The recalculated count is only meaningful for 702 data, because only initForm702
                // fills WarningCountCalc.
                if (this.DataType == (int)CommonEnum.DataTypes.Type702)
                {
                    return this.WarningCountCalc.ToString() + AppResources.ResourceKeys.WarningCountUnit();
                }

                // Every other data type gets the empty-text resource, so this attributed value is
                // blank for 707 records.
                return AppResources.ResourceKeys.EmptyText();
            }
        }

        /// <summary>
        /// ピーク鳴動レベルを取得する
        /// </summary>
        [CsvInfoAttribute(14, "ピーク鳴動レベル")]
        public string StrPeekLevel
        {
            get
            {
                return this.strPeekLevel;
            }

            set
            {
                this.strPeekLevel = value;
            }
        }

        /// <summary>
        /// コメント入力を取得・設定する
        /// </summary>
        [CsvInfoAttribute(15, "コメント")]
        public string Comment
        {
            get
            {
                return this.comment;
            }

            set
            {
                this.comment = value;
            }
        }

        /// <summary>
        /// 画像情報1を取得・設定する
        /// </summary>
        public BitmapImage Bitmap1
        {
            get
            {
                return this.bitmap1;
            }

            set
            {
                this.bitmap1 = value;
                // The bitmap notification is raised first. Setting TextVisibility1 below then
                // raises a second notification, so one assignment updates both the image and its
                // caption state.
                RaisePropertyChanged(AppResources.ResourceKeys.Bitmap1PropertyName());

                // A null bitmap, as when a slot has no picture, selects the "without picture"
                // visibility text; any loaded image selects the "with picture" text.
                if (this.bitmap1 == null)
                {
                    this.TextVisibility1 = AppResources.ResourceKeys.TextVisibilityWithoutPicture();
                }
                else
                {
                    this.TextVisibility1 = AppResources.ResourceKeys.TextVisibilityWithPicture();
                }
            }
        }

        /// <summary>
        /// 画像情報2を取得・設定する
        /// </summary>
        public BitmapImage Bitmap2
        {
            get
            {
                return this.bitmap2;
            }

            set
            {
                this.bitmap2 = value;
                // Same pattern as Bitmap1: notify for the image, then switch caption 2's
                // visibility on whether the bitmap is null.
                RaisePropertyChanged(AppResources.ResourceKeys.Bitmap2PropertyName());

                if (this.bitmap2 == null)
                {
                    this.TextVisibility2 = AppResources.ResourceKeys.TextVisibilityWithoutPicture();
                }
                else
                {
                    this.TextVisibility2 = AppResources.ResourceKeys.TextVisibilityWithPicture();
                }
            }
        }

        /// <summary>
        /// 画像情報3を取得・設定する
        /// </summary>
        public BitmapImage Bitmap3
        {
            get
            {
                return this.bitmap3;
            }

            set
            {
                this.bitmap3 = value;
                // Same pattern as Bitmap1, for slot 3.
                RaisePropertyChanged(AppResources.ResourceKeys.Bitmap3PropertyName());

                if (this.bitmap3 == null)
                {
                    this.TextVisibility3 = AppResources.ResourceKeys.TextVisibilityWithoutPicture();
                }
                else
                {
                    this.TextVisibility3 = AppResources.ResourceKeys.TextVisibilityWithPicture();
                }
            }
        }

        /// <summary>
        /// 画像説明１
        /// </summary>
        public string TextVisibility1
        {
            get
            {
                return this.textvisibility1;
            }

            set
            {
                this.textvisibility1 = value;
                // The property name comes from a resource key. The view must bind to that exact
                // name for the notification to reach it.
                RaisePropertyChanged(AppResources.ResourceKeys.TextVisibility1PropertyName());
            }
        }

        /// <summary>
        /// 画像説明2
        /// </summary>
        public string TextVisibility2
        {
            get
            {
                return this.textvisibility2;
            }

            set
            {
                this.textvisibility2 = value;
                RaisePropertyChanged(AppResources.ResourceKeys.TextVisibility2PropertyName());
            }
        }

        /// <summary>
        /// 画像説明3
        /// </summary>
        public string TextVisibility3
        {
            get
            {
                return this.textvisibility3;
            }

            set
            {
                this.textvisibility3 = value;
                RaisePropertyChanged(AppResources.ResourceKeys.TextVisibility3PropertyName());
            }
        }
        #endregion

        #region メソッド（操作）
        /// <summary>
        /// グラフ作成
        /// </summary>
        /// <param name="gridChart">ChartView</param>
        public void CreateChart(Grid gridChart)
        {
            // グラフを作成
            MeasureChartRenderer chart = new MeasureChartRenderer(this.appInfo);
            // The record is reloaded from storage rather than taken from this.measureInfo, so the
            // chart shows what is saved, not in-memory edits.
            MeasureInfo profileInfo = this.xmlOperatorLibrary.LoadMeasureInfo(this.measureKey);
            // The renderer draws into the supplied grid from the loaded record. The chart is
            // rebuilt from storage each time this is called.
            chart.RenderChart(gridChart, profileInfo, false);
        }

        /// <summary>
        /// 画面の初期化を行う
        /// </summary>
        /// <param name="spButtons">ボタンをセットするコントロール</param>
        /// <param name="spNumber">番号をセットするコントロール</param>
        /// <param name="buttonResource">ボタンのスタイルが配置されているリソース</param>
        private void initForm(StackPanel spButtons, StackPanel spNumber, ResourceDictionary buttonResource)
        {
#pragma warning disable UnusedVariable
            // 測定情報を取得する
            MeasureInfo measureInfo = this.xmlOperatorLibrary.LoadMeasureInfo(this.measureKey);
            // A record that cannot be loaded throws here. The constructor does not catch this, so
            // the exception leaves the constructor and no view model is produced.
            if (measureInfo == null)
            {
                throw new Exception(AppResources.ResourceKeys.MeasureInfoLoadErrorText());
            }

            // 測定情報を保存する
            this.measureInfo = measureInfo;

            // 測定キーを保存する
            this.measureKey = measureInfo.MeasureKey;

            // プロフィール情報を取得する
            this.SerialNo = measureInfo.Profile.DetectorSN;
            // DetectorType decides which branch below fills the measurement data.
            // createCsvForEdit, StrDetectorModelName and StrWarningCountCalc test it the same way.
            this.DataType = measureInfo.Profile.DetectorType;
            this.DetectorModelName = measureInfo.Profile.DetectorModelName;
            this.DetectorModel = measureInfo.Profile.DetectorModel;
            // The final bump test date and result are computed by the utility from the whole
            // record rather than read from one profile field.
            this.FinalBumpTestDate = CommonXaiConnectUtil.GetFinalBumpTestDate(measureInfo);
            this.FinalBumpTestResult = CommonXaiConnectUtil.GetFinalBumpTestResult(measureInfo);

            // The four generic profile slots UserInfo1 to UserInfo4 are mapped, in order, to
            // company, division, user name and employee code.
            this.CompanyName = measureInfo.Profile.UserInfo1;
            this.DivisionName = measureInfo.Profile.UserInfo2;
            this.UserName = measureInfo.Profile.UserInfo3;
            this.EmployeeCode = measureInfo.Profile.UserInfo4;
            // This copy of the comment is what the user edits. hasChanged compares it with
            // measureInfo.Comment, so right after loading the two are equal.
            this.Comment = measureInfo.Comment;

            // 画像ファイルパスを一時退避する
            this.tempPictureFilePath1 = this.fileOperatorLibrary.getMeasurePictureFilePath(this.measureKey, measureInfo.ImageName1);
            // These paths are the current on-disk location of each slot's picture. GoToPictureEdit
            // hands them to the picture window, and that window can replace them with temporary
            // paths.
            this.tempPictureFilePath2 = this.fileOperatorLibrary.getMeasurePictureFilePath(this.measureKey, measureInfo.ImageName2);
            this.tempPictureFilePath3 = this.fileOperatorLibrary.getMeasurePictureFilePath(this.measureKey, measureInfo.ImageName3);

            // Assigning through the properties, not the fields, makes the view refresh and sets
            // each caption's visibility from whether a picture exists.
            this.Bitmap1 = this.fileOperatorLibrary.getMeasurePicture(this.measureKey, measureInfo.ImageName1);
            this.Bitmap2 = this.fileOperatorLibrary.getMeasurePicture(this.measureKey, measureInfo.ImageName2);
            this.Bitmap3 = this.fileOperatorLibrary.getMeasurePicture(this.measureKey, measureInfo.ImageName3);
            // None marks the loaded state as the baseline for hasChanged.
            this.editStatus1 = CommonEnum.EditStatus.None;
            this.editStatus2 = CommonEnum.EditStatus.None;
            this.editStatus3 = CommonEnum.EditStatus.None;

            // Set only when the detector type matches but its data block is missing. A type that
            // matches neither branch leaves it false, so no controls and no message appear.
            bool readError = false;

            // 検知器機種に応じて、画面に読み込む
            if (this.DataType == (int)CommonEnum.DataTypes.Type702)
            {
                // A 702 record without MData702 keeps the default dates, counts and peak level,
                // and only the error message below appears.
                if (measureInfo.MData702 != null)
                {
                    this.initForm702(spButtons, spNumber, buttonResource, measureInfo);
                }
                else
                {
                    readError = true;
                }
            }
            else if (this.DataType == (int)CommonEnum.DataTypes.Type707)
            {
                // Same check for 707 records and their MData707 block.
                if (measureInfo.MData707 != null)
                {
                    this.initForm707(spButtons, spNumber, buttonResource, measureInfo);
                }
                else
                {
                    readError = true;
                }
            }

            // The error is reported as a message only. The screen still opens with the profile
            // fields and pictures already filled above.
            if (readError)
            {
                // 読み込みに失敗しました
                MessageDispInfo messageInfo = new MessageDispInfo();
                messageInfo.MessageId = AppResources.ResourceKeys.MeasureLoadErrorMessageId();
                this.commonLibrary.ShowMessage(messageInfo);
            }
#pragma warning restore
        }

        /// <summary>
        /// 画面の初期化を行う
        /// </summary>
        /// <param name="spButtons">ボタンをセットするコントロール</param>
        /// <param name="spNumber">番号をセットするコントロール</param>
        /// <param name="buttonResource">ボタンのスタイルが配置されているリソース</param>
        /// <param name="measureInfo">測定情報</param>
        private void initForm707(StackPanel spButtons, StackPanel spNumber, ResourceDictionary buttonResource, MeasureInfo measureInfo)
        {
            // 測定開始日時
            this.StartDateTime = measureInfo.MData707.StartDateTime;

            // 測定終了日時
            this.EndDateTime = measureInfo.MData707.EndDateTime;

            // 警報回数
            this.WarningCount = measureInfo.MData707.WarningCount;

            // ピーク鳴動レベル
            this.StrPeekLevel = CommonXaiConnectUtil.getStrConcLevel707(measureInfo.MData707.PeekLevelS, measureInfo.MData707.PeekLevelL, measureInfo.MData707.PeekLevelH);

            // ボタンをウィンドウに表示する
            if (spButtons.Children.Count > 0)
            {
                // The controls are added only when the panel is empty, so calling this again
                // refreshes the properties above without duplicating the labels and boxes.
                return;
            }

            // ctlTitle1
            TextBlock ctlTitle1 = new TextBlock();
            // Builds a label and value pair for the warning count, then one for the peak level,
            // with fixed widths. Only the first label uses the first-title style.
            ctlTitle1.Text = AppResources.ResourceKeys.WarningCountLabel();
            ctlTitle1.Width = 80;
            ctlTitle1.Style = buttonResource[AppResources.ResourceKeys.FirstTitleStyleName()] as Style;
            spButtons.Children.Add(ctlTitle1);

            // txtWarningCount
            TextBox txtWarningCount = new TextBox();
            // The text box gets a one-time copy of StrWarningCount, which is the original count
            // with its unit. It is not bound, so later property changes do not reach it.
            txtWarningCount.Text = this.StrWarningCount;
            txtWarningCount.Width = 60;
            txtWarningCount.Style = buttonResource[AppResources.ResourceKeys.ValueStyleName()] as Style;
            spButtons.Children.Add(txtWarningCount);

            // ctlTitle2
            TextBlock ctlTitle2 = new TextBlock();
            ctlTitle2.Text = AppResources.ResourceKeys.PeakLevelLabel();
            ctlTitle2.Width = 120;
            ctlTitle2.Style = buttonResource[AppResources.ResourceKeys.TitleStyleName()] as Style;
            spButtons.Children.Add(ctlTitle2);

            // txtStrPeekLevel
            TextBox txtStrPeekLevel = new TextBox();
            // The peak text comes from getStrConcLevel707, which combines PeekLevelS, PeekLevelL
            // and PeekLevelH into one string. This box is given a width of 515.
            txtStrPeekLevel.Text = this.StrPeekLevel;
            txtStrPeekLevel.Width = 515;
            txtStrPeekLevel.Style = buttonResource[AppResources.ResourceKeys.ValueStyleName()] as Style;
            spButtons.Children.Add(txtStrPeekLevel);
        }

        /// <summary>
        /// 画面の初期化を行う
        /// </summary>
        /// <param name="spButtons">ボタンをセットするコントロール</param>
        /// <param name="spNumber">番号をセットするコントロール</param>
        /// <param name="buttonResource">ボタンのスタイルが配置されているリソース</param>
        /// <param name="measureInfo">測定情報</param>
        private void initForm702(StackPanel spButtons, StackPanel spNumber, ResourceDictionary buttonResource, MeasureInfo measureInfo)
        {
            // ガス種
            this.GasKindId = (CommonEnum.GasKindIds)measureInfo.MData702.GasKindId;

            // 測定開始日時
            this.StartDateTime = measureInfo.MData702.StartDateTime;

            // 測定終了日時
            this.EndDateTime = measureInfo.MData702.EndDateTime;

            // 警報回数
            this.WarningCount = measureInfo.MData702.WarningCount;

            // 警報回数再計算
            measureInfo.MData702.SetWarningCountCalc();
            // SetWarningCountCalc runs on the loaded MData702 before its result is read. That
            // object is the same one held in this.measureInfo, so the record in memory also
            // carries the recalculated value.
            this.WarningCountCalc = measureInfo.MData702.WarningCountCalc;

            // ピーク鳴動レベル
            this.StrPeekLevel = ((CommonEnum.ConcLevels702)measureInfo.MData702.PeekLevel).ToText();

            // ボタンをウィンドウに表示する
            if (spButtons.Children.Count > 0)
            {
                // As in initForm707, the controls are built only once per panel. The gas kind,
                // count and peak properties above are still refreshed on every call.
                return;
            }

            // ctlTitle1
            TextBlock ctlTitle1 = new TextBlock();
            // Builds three label and value pairs: gas kind, warning count and peak level. Only the
            // first label uses the first-title style.
            ctlTitle1.Text = AppResources.ResourceKeys.GasKindLabel();
            ctlTitle1.Width = 60;
            ctlTitle1.Style = buttonResource[AppResources.ResourceKeys.FirstTitleStyleName()] as Style;
            spButtons.Children.Add(ctlTitle1);

            // txtStrGasKind
            TextBox txtStrGasKind = new TextBox();
            txtStrGasKind.Text = this.StrGasKind;
            txtStrGasKind.Width = 120;
            txtStrGasKind.Style = buttonResource[AppResources.ResourceKeys.ValueStyleName()] as Style;
            spButtons.Children.Add(txtStrGasKind);

            // ctlTitle2
            TextBlock ctlTitle2 = new TextBlock();
            ctlTitle2.Text = AppResources.ResourceKeys.WarningCountLabel();
            ctlTitle2.Width = 80;
            ctlTitle2.Style = buttonResource[AppResources.ResourceKeys.TitleStyleName()] as Style;
            spButtons.Children.Add(ctlTitle2);

            // txtWarningCount
            TextBox txtWarningCount = new TextBox();
            // The 702 layout shows the recalculated count, not the original WarningCount.
            // StrWarningCountCalc adds the unit because DataType is 702 on this path.
            txtWarningCount.Text = this.StrWarningCountCalc;
            txtWarningCount.Width = 60;
            txtWarningCount.Style = buttonResource[AppResources.ResourceKeys.ValueStyleName()] as Style;
            spButtons.Children.Add(txtWarningCount);

            // ctlTitle3
            TextBlock ctlTitle3 = new TextBlock();
            ctlTitle3.Text = AppResources.ResourceKeys.PeakLevelLabel();
            ctlTitle3.Width = 120;
            ctlTitle3.Style = buttonResource[AppResources.ResourceKeys.TitleStyleName()] as Style;
            spButtons.Children.Add(ctlTitle3);

            // txtStrPeekLevel
            TextBox txtStrPeekLevel = new TextBox();
            txtStrPeekLevel.Text = this.StrPeekLevel;
            txtStrPeekLevel.Width = 150;
            txtStrPeekLevel.Style = buttonResource[AppResources.ResourceKeys.ValueStyleName()] as Style;
            spButtons.Children.Add(txtStrPeekLevel);
        }

        /// <summary>
        /// 構造チェック
        /// </summary>
        /// <returns>判定結果</returns>
        private bool inputCheck()
        {
            // コメント : 制御文字は許可しない, 最大文字数400
            if (this.checkLib.CheckText(AppResources.ResourceKeys.CommentLabel(), Comment, 400, false) == CommonEnum.CheckResults.Err)
            {
                // Returns false before anything is loaded or written, so a rejected comment leaves
                // the stored record, the pictures and the edit statuses unchanged.
                return false;
            }

            // コメント : 行数が10行以下であること, 各行の文字列数が40文字以下であること
            if (this.checkLib.CheckTextLineCount(AppResources.ResourceKeys.CommentLabel(), this.frmMaster.NameTextBox, 10, 40) == CommonEnum.CheckResults.Err)
            {
                // The line rule is checked on the page's text box itself, not on the Comment
                // property, so the rule sees the control's current text.
                return false;
            }

            // エラーがない場合はコメントを更新する
            MeasureInfo measureInfo = this.xmlOperatorLibrary.LoadMeasureInfo(this.measureKey);
            // A fresh copy is loaded so that only the comment and, through savePicture, the
            // picture names change. Every other field is written back exactly as stored.
            measureInfo.Comment = this.Comment;

            // 測定結果の画像を保存する
            this.savePicture(measureInfo);

            // XMLに保存する。
            this.xmlOperatorLibrary.SaveMeasureInfo(measureInfo);

            // The saved copy becomes the baseline, so hasChanged reports no comment change until
            // the user edits again.
            this.measureInfo = measureInfo;

            // 画像ファイルパスを一時退避する
            this.tempPictureFilePath1 = this.fileOperatorLibrary.getMeasurePictureFilePath(this.measureKey, measureInfo.ImageName1);
            // Paths are rebuilt from the names the save just set. After a delete the name is null;
            // after an edit it is the fixed slot file name.
            this.tempPictureFilePath2 = this.fileOperatorLibrary.getMeasurePictureFilePath(this.measureKey, measureInfo.ImageName2);
            this.tempPictureFilePath3 = this.fileOperatorLibrary.getMeasurePictureFilePath(this.measureKey, measureInfo.ImageName3);

            // Pictures are reloaded from the record's storage, which replaces any temporary-file
            // image shown after a picture edit.
            this.Bitmap1 = this.fileOperatorLibrary.getMeasurePicture(this.measureKey, measureInfo.ImageName1);
            this.Bitmap2 = this.fileOperatorLibrary.getMeasurePicture(this.measureKey, measureInfo.ImageName2);
            this.Bitmap3 = this.fileOperatorLibrary.getMeasurePicture(this.measureKey, measureInfo.ImageName3);

            // ステータスをノーチェンジにする
            this.editStatus1 = CommonEnum.EditStatus.None;
            this.editStatus2 = CommonEnum.EditStatus.None;
            this.editStatus3 = CommonEnum.EditStatus.None;

            // True tells callers the comment passed both checks and the record, pictures and
            // statuses are now saved and reset.
            return true;
        }

        /// <summary>
        /// CSVファイルを出力する
        /// </summary>
        public void SaveCsv()
        {
            MessageDispInfo messageInfo = new MessageDispInfo();

            // 編集したコメントを保存して、CSVを出力するかを確認
            bool wkSavePicture = false;
            // With unsaved edits the user is asked first. OK validates and saves (a failed check
            // aborts), Cancel exports without saving, and any other answer aborts.
            if (hasChanged())
            {
                messageInfo.MessageId = AppResources.ResourceKeys.SaveBeforeCsvConfirmMessageId();
                CommonEnum.FrmResults ret = this.commonLibrary.ShowMessage(messageInfo);
                if (ret == CommonEnum.FrmResults.Ok)
                {
                    if (!this.inputCheck())
                    {
                        return;
                    }
                }
                else if (ret != CommonEnum.FrmResults.Cancel)
                {
                    // Any answer other than OK or Cancel stops here, before the file dialog is
                    // shown.
                    return;
                }
            }

            // 作成先のファイル名を作成する
            string targetFile = this.fileOperatorLibrary.GetMeasureCsvFileName(this.measureKey);

            // ファイル名を準備するダイアログ
            System.Windows.Forms.SaveFileDialog sdFileDlg = new System.Windows.Forms.SaveFileDialog();
            // The dialog opens in the folder remembered from the previous CSV export, which is
            // updated further down after each export.
            FileUtil.SetInitialDirectory(sdFileDlg, this.appInfo.PreviousInfo.CsvSaveFolder);
            // The suggested name comes from GetMeasureCsvFileName for this measure key. The user
            // may change it in the dialog.
            sdFileDlg.FileName = targetFile;
            sdFileDlg.Filter = AppResources.ResourceKeys.CsvFileFilter();

            // Closing the dialog without OK ends the export before anything is loaded or written.
            if (sdFileDlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            // WriteMeasureCsv receives this view model, and its Comment property carries
            // CsvInfoAttribute 15. Swapping the stored comment in keeps unsaved edits out of the
            // CSV, and this copy lets finally restore the user's text.
            string wkComment = this.Comment;

            try
            {
                // The wait cursor is cleared in finally, so it is reset on every exit from the try
                // block, including the early returns and exceptions.
                Mouse.OverrideCursor = Cursors.Wait;
                MeasureInfo measureInfo = this.xmlOperatorLibrary.LoadMeasureInfo(this.measureKey);
                // Export uses a freshly loaded record, not this.measureInfo. If loading fails, a
                // load-error message is shown and nothing is written.
                if (measureInfo == null)
                {
                    messageInfo.MessageId = AppResources.ResourceKeys.MeasureLoadErrorMessageId();
                    this.commonLibrary.ShowMessage(messageInfo);
                    return;
                }

                this.Comment = measureInfo.Comment;

                // Only the file-name part of the chosen path names the temporary CSV; the full
                // chosen path is the copy target below.
                string tmpFile = this.createCsvForEdit(Path.GetFileName(sdFileDlg.FileName), measureInfo);
                // A null or empty result means no CSV was produced. createCsvForEdit returns null
                // for any data type other than 702 and 707.
                if (string.IsNullOrEmpty(tmpFile))
                {
                    this.Comment = wkComment;
                    messageInfo.MessageId = AppResources.ResourceKeys.MeasureLoadErrorMessageId();
                    this.commonLibrary.ShowMessage(messageInfo);
                    return;
                }

                // The success flag reused here records whether the temporary CSV reached the
                // chosen path. It alone decides whether the completion message appears.
                wkSavePicture = this.fileOperatorLibrary.CopyFile(tmpFile, sdFileDlg.FileName, true);
                if (!wkSavePicture)
                {
                    // CSVファイル出力に失敗しました。
                    messageInfo.MessageId = AppResources.ResourceKeys.CsvWriteErrorMessageId();
                    this.commonLibrary.ShowMessage(messageInfo);
                }

                // The temporary CSV is deleted whether or not the copy succeeded.
                FileUtil.DeleteFile(tmpFile);

                // The chosen folder is remembered even when the copy failed, so the next dialog
                // opens there.
                this.appInfo.PreviousInfo.CsvSaveFolder = Path.GetDirectoryName(sdFileDlg.FileName);
            }
            catch (Exception)
            {
                // Exceptions go to the caller unchanged; the finally block still restores the
                // comment and cursor first.
                throw;
            }
            finally
            {
                // The user's in-memory comment comes back on every exit from the try block, so the
                // swap above never shows on screen.
                this.Comment = wkComment;
                Mouse.OverrideCursor = null;
            }

            // Only a successful copy leads here. The message ID and both replacement strings come
            // from resources.
            if (wkSavePicture)
            {
                // 処理が完了しました
                messageInfo.MessageId = AppResources.ResourceKeys.FileSavedMessageId();
                messageInfo.BeforeString = AppResources.ResourceKeys.CsvFileReplaceBefore();
                messageInfo.AfterString = AppResources.ResourceKeys.CsvFileReplaceAfter();
                this.commonLibrary.ShowMessage(messageInfo);
            }
        }

        /// <summary>
        /// CSVを作成してメールする
        /// </summary>
        public void SendCsv()
        {
            MessageDispInfo messageInfo = new MessageDispInfo();
            // Set only when the user agrees to save first. Validation and saving are then done
            // after all confirmations, just before the CSV is built.
            bool saveFlg = false;

            // 編集したコメントを保存して、CSVを出力するかを確認
            if (hasChanged())
            {
                messageInfo.MessageId = AppResources.ResourceKeys.SaveBeforeSendConfirmMessageId();
                CommonEnum.FrmResults ret = this.commonLibrary.ShowMessage(messageInfo);
                // OK means save then send, Cancel means send without saving and without a second
                // prompt, and any other answer aborts.
                if (ret == CommonEnum.FrmResults.Ok)
                {
                    saveFlg = true;
                }
                else if (ret != CommonEnum.FrmResults.Cancel)
                {
                    return;
                }
            }
            else
            {
                // With no edits, a separate send confirmation is shown, and anything other than OK
                // aborts.
                messageInfo.MessageId = AppResources.ResourceKeys.SendMailConfirmMessageId();
                if (this.commonLibrary.ShowMessage(messageInfo) != CommonEnum.FrmResults.Ok)
                {
                    return;
                }
            }

            if (saveFlg)
            {
                // A failed comment check stops the send, so nothing is mailed with an invalid
                // comment.
                if (!this.inputCheck())
                {
                    return;
                }
            }

            // As in SaveCsv, the comment is swapped for the stored one while the CSV is built, and
            // this copy restores the user's text afterwards.
            string wkComment = this.Comment;

            try
            {
                string tmpFile = string.Empty;

                // The record is reloaded so the attachment reflects storage, including anything
                // inputCheck has just saved.
                MeasureInfo measureInfo = this.xmlOperatorLibrary.LoadMeasureInfo(this.measureKey);
                if (measureInfo == null)
                {
                    messageInfo = new MessageDispInfo();
                    messageInfo.MessageId = AppResources.ResourceKeys.MeasureLoadErrorMessageId();
                    this.commonLibrary.ShowMessage(messageInfo);
                    return;
                }

                this.Comment = measureInfo.Comment;

                // No dialog is used; the attachment name is the default CSV name derived from the
                // measure key.
                string orgFile = this.fileOperatorLibrary.GetMeasureCsvFileName(this.measureKey);
                tmpFile = this.createCsvForEdit(orgFile, measureInfo);
                if (string.IsNullOrEmpty(tmpFile))
                {
                    this.Comment = wkComment;
                    messageInfo = new MessageDispInfo();
                    messageInfo.MessageId = AppResources.ResourceKeys.MeasureLoadErrorMessageId();
                    this.commonLibrary.ShowMessage(messageInfo);
                    return;
                }

                // The only recipient is the mail address stored in the record's profile.
                string userAddress = measureInfo.Profile.UserMailAddress;

                // 利用者にメール送信する
                string status = CommonXaiConnectUtil.SendMail(this.appInfo, CommonEnum.MailKind.MeasureRaw, new List<string> { userAddress }, new List<string> { tmpFile });
                // The temporary CSV is removed right after the send call, whether or not sending
                // worked.
                FileUtil.DeleteFile(tmpFile);

                // A null or empty status from SendMail is treated as failure. Any other text
                // counts as sent and leads to the completion message.
                if (string.IsNullOrEmpty(status))
                {
                    this.Comment = wkComment;
                    messageInfo = new MessageDispInfo();
                    messageInfo.MessageId = AppResources.ResourceKeys.cannotSendMail();
                    this.commonLibrary.ShowMessage(messageInfo);
                    return;
                }
            }
            catch (Exception)
            {
                // Rethrown as is; finally still restores the comment.
                throw;
            }
            finally
            {
                // Restores the comment on every exit from the try block, including the early
                // returns on failure.
                this.Comment = wkComment;
            }

            // メール送信完了メッセージ
            messageInfo = new MessageDispInfo();
            // Reached only when no early return happened above, so this message means the mail
            // call reported success.
            messageInfo.MessageId = AppResources.ResourceKeys.SendMailCompletedMessageId();
            this.commonLibrary.ShowMessage(messageInfo);
        }

        /// <summary>
        /// 測定結果を削除する
        /// </summary>
        /// <returns>判定結果</returns>
        public bool DeleteMeasure()
        {
            // Nothing is deleted unless the user confirms with OK. Any other answer returns false.
            MessageDispInfo messageInfo = new MessageDispInfo();
            messageInfo.MessageId = AppResources.ResourceKeys.DeleteConfirmMessageId();
            if (this.commonLibrary.ShowMessage(messageInfo) == CommonEnum.FrmResults.Ok)
            {
                // ファイルを削除する
                this.fileOperatorLibrary.DeleteMeasure(this.measureKey);

                // 測定結果のキー設定を削除する
                if (this.appInfo.AppKeyInfo.MeasureKeyList != null)
                {
                    // The key is removed from the list only if the list exists and contains it, so
                    // a missing list or key does not stop the deletion.
                    if (this.appInfo.AppKeyInfo.MeasureKeyList.Contains(this.measureKey))
                    {
                        this.appInfo.AppKeyInfo.MeasureKeyList.Remove(this.measureKey);
                    }
                }

                // Clearing the current key records in the shared application info that no
                // measurement is selected any more.
                this.appInfo.AppKeyInfo.MeasureKey = null;

                // テンポラリをすべて削除する
                this.fileOperatorLibrary.deleteAllTemp();

                // 削除完了メッセージ
                messageInfo = new MessageDispInfo();
                messageInfo.MessageId = AppResources.ResourceKeys.DeleteCompletedMessageId();
                this.commonLibrary.ShowMessage(messageInfo);
                // True tells the caller the record and its files are gone, along with every
                // temporary file, and the completion message has been shown.
                return true;
            }

            return false;
        }

        /// <summary>
        /// 測定結果の報告書を作成画面へ行く
        /// </summary>
        /// <returns>判定結果</returns>
        public bool GoToReportEdit()
        {
            MessageDispInfo messageInfo = new MessageDispInfo();
            messageInfo.MessageId = AppResources.ResourceKeys.ReportEditConfirmMessageId();
            // The first prompt confirms leaving for the report screen. Unsaved edits then trigger
            // a second prompt.
            if (this.commonLibrary.ShowMessage(messageInfo) == CommonEnum.FrmResults.Ok)
            {
                // 編集したコメントを保存して、保存するかを確認
                if (this.hasChanged())
                {
                    messageInfo.MessageId = AppResources.ResourceKeys.SaveBeforeReportConfirmMessageId();
                    CommonEnum.FrmResults ret = this.commonLibrary.ShowMessage(messageInfo);
                    // OK saves (a failed check keeps the user here), Cancel discards temporary
                    // picture files and proceeds, and any other answer stays.
                    if (ret == CommonEnum.FrmResults.Ok)
                    {
                        if (!this.inputCheck())
                        {
                            return false;
                        }
                        else
                        {
                            messageInfo.MessageId = AppResources.ResourceKeys.SaveCompletedMessageId();
                            this.commonLibrary.ShowMessage(messageInfo);
                        }
                    }
                    else if (ret == CommonEnum.FrmResults.Cancel)
                    {
                        // 保存しない場合はテンポラリを削除しておく
                        this.fileOperatorLibrary.deleteAllTemp();
                    }
                    else
                    {
                        // Any answer other than OK or Cancel keeps the user on this screen.
                        return false;
                    }
                }

                // True lets the caller move to the report screen. This happens after a save, after
                // discarding, or when nothing had changed.
                return true;
            }

            return false;
        }

        /// <summary>
        /// コメントを保存する
        /// </summary>
        public void SaveMeasure()
        {
            MessageDispInfo messageInfo = new MessageDispInfo();
            messageInfo.MessageId = AppResources.ResourceKeys.SaveConfirmMessageId();
            // Unlike the export and navigation methods, this does not check hasChanged, so
            // confirming always validates and rewrites the record.
            if (this.commonLibrary.ShowMessage(messageInfo) == CommonEnum.FrmResults.Ok)
            {
                // A failed check returns without the completion message; inputCheck has already
                // skipped the save.
                if (!this.inputCheck())
                {
                    return;
                }

                // 更新完了メッセージ
                messageInfo = new MessageDispInfo();
                messageInfo.MessageId = AppResources.ResourceKeys.SaveCompletedMessageId();
                this.commonLibrary.ShowMessage(messageInfo);
            }
        }

        /// <summary>
        /// 一覧画面へ戻る
        /// </summary>
        /// <returns>判定結果</returns>
        public bool GoToBack()
        {
            // 編集したコメントを保存して、保存するかを確認
            MessageDispInfo messageInfo;
            // Without edits the caller may leave at once. With edits, leaving needs the user's OK,
            // which also discards temporary picture files.
            if (this.hasChanged())
            {
                messageInfo = new MessageDispInfo();
                messageInfo.MessageId = AppResources.ResourceKeys.BackConfirmMessageId();
                if (this.commonLibrary.ShowMessage(messageInfo) == CommonEnum.FrmResults.Ok)
                {
                    // テンポラリをすべて削除する
                    this.fileOperatorLibrary.deleteAllTemp();

                    // Leaving after confirmation drops the unsaved picture edits, because their
                    // temporary files were just deleted.
                    return true;
                }
                else
                {
                    // Any answer other than OK keeps the user on the screen with the edits intact.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 画像ファイル編集画面へ移動
        /// </summary>
        /// <param name="imageFileNumber">番号</param>
        public void GoToPictureEdit(int imageFileNumber)
        {
            // 選択した画像の枠をオレンジにする
            this.frmMaster.FirstPictureBorder.BorderBrush = imageFileNumber == 1 ? System.Windows.Media.Brushes.Orange : System.Windows.Media.Brushes.Black;
            // Exactly one border turns orange for 1, 2 or 3. For any other number all three stay
            // black, and the switch below returns.
            this.frmMaster.SecondPictureBorder.BorderBrush = imageFileNumber == 2 ? System.Windows.Media.Brushes.Orange : System.Windows.Media.Brushes.Black;
            this.frmMaster.ThirdPictureBorder.BorderBrush = imageFileNumber == 3 ? System.Windows.Media.Brushes.Orange : System.Windows.Media.Brushes.Black;

            switch (imageFileNumber)
            {
                // 画像説明１
                case 1:
                    // The slot's current path and edit status are placed in the shared key info,
                    // which is where the picture window, given only appInfo, finds them.
                    this.appInfo.AppKeyInfo.ImageFile = this.tempPictureFilePath1;
                    this.appInfo.AppKeyInfo.ImageFileNumber = 1;
                    this.appInfo.AppKeyInfo.EditStatus = this.editStatus1;
                    break;

                // 画像説明2
                case 2:
                    this.appInfo.AppKeyInfo.ImageFile = this.tempPictureFilePath2;
                    this.appInfo.AppKeyInfo.ImageFileNumber = 2;
                    this.appInfo.AppKeyInfo.EditStatus = this.editStatus2;
                    break;

                // 画像説明3
                case 3:
                    this.appInfo.AppKeyInfo.ImageFile = this.tempPictureFilePath3;
                    this.appInfo.AppKeyInfo.ImageFileNumber = 3;
                    this.appInfo.AppKeyInfo.EditStatus = this.editStatus3;
                    break;
                default:
                    // An unknown slot number opens no window and changes no state apart from the
                    // border colours already set.
                    return; // 既定外は処理終了
            }

            // 画面を遷移する
            Window win = new PictureEdit(this.appInfo);
            // The picture window is owned by the window that contains this page.
            win.Owner = Window.GetWindow(this.frmMaster);
            // ShowDialog blocks until the picture window closes, so the values read back below are
            // the ones it left in the key info.
            win.ShowDialog();

            // ステータスを保存する
            switch (imageFileNumber)
            {
                case 1:
                    // Value requires the picture window to leave a non-null EditStatus; a null
                    // here throws InvalidOperationException. The returned status decides what
                    // savePicture will later do for this slot.
                    this.editStatus1 = this.appInfo.AppKeyInfo.EditStatus.Value;
                    this.tempPictureFilePath1 = this.appInfo.AppKeyInfo.ImageFile;
                    // The preview is loaded straight from the returned path with getPicture, which
                    // can be a temporary file that is not yet in the record.
                    Bitmap1 = this.fileOperatorLibrary.getPicture(this.tempPictureFilePath1);
                    break;

                case 2:
                    this.editStatus2 = this.appInfo.AppKeyInfo.EditStatus.Value;
                    this.tempPictureFilePath2 = this.appInfo.AppKeyInfo.ImageFile;
                    // Same read-back as slot 1, for slot 2.
                    Bitmap2 = this.fileOperatorLibrary.getPicture(this.tempPictureFilePath2);
                    break;

                case 3:
                    this.editStatus3 = this.appInfo.AppKeyInfo.EditStatus.Value;
                    this.tempPictureFilePath3 = this.appInfo.AppKeyInfo.ImageFile;
                    // Same read-back as slot 1, for slot 3.
                    Bitmap3 = this.fileOperatorLibrary.getPicture(this.tempPictureFilePath3);
                    break;
            }

            // 選択情報をクリアする
            this.appInfo.AppKeyInfo.EditStatus = null;
            // The shared selection is cleared, so later readers of the key info do not see this
            // slot's path or number.
            this.appInfo.AppKeyInfo.ImageFile = string.Empty;
            this.appInfo.AppKeyInfo.ImageFileNumber = null;

            // ボタンを黒に戻す
            this.frmMaster.FirstPictureBorder.BorderBrush = System.Windows.Media.Brushes.Black;
            // All borders return to black now that the picture window is closed.
            this.frmMaster.SecondPictureBorder.BorderBrush = System.Windows.Media.Brushes.Black;
            this.frmMaster.ThirdPictureBorder.BorderBrush = System.Windows.Media.Brushes.Black;
        }

        /// <summary>
        /// 測定結果の画像を保存する
        /// </summary>
        /// <param name="measureInfo">測定情報</param>
        private void savePicture(MeasureInfo measureInfo)
        {
            // FirstEdit falls through to Edit, so both copy the temporary picture for slot
            // 1 into the record under the fixed name pictureFileName1. Delete deletes that file and nulls the
            // name.
            switch (this.editStatus1)
            {
                // 変更なし
                case CommonEnum.EditStatus.None:
                    // Slot 1 is untouched. The record keeps whatever ImageName1 it was loaded
                    // with.
                    break;

                // 変更あり
                case CommonEnum.EditStatus.FirstEdit:

                // サイズ補正あり
                case CommonEnum.EditStatus.Edit:
                    this.fileOperatorLibrary.CopyMeasurePictureFromTemp(this.measureKey, CommonConst.pictureFileName1, 1);
                    // The record name is always the fixed slot-1 constant, whatever the name was
                    // before, so later loads find the copied file.
                    measureInfo.ImageName1 = CommonConst.pictureFileName1;
                    break;

                // 変更クリア
                case CommonEnum.EditStatus.Delete:
                    this.fileOperatorLibrary.DeleteMeasurePicture(this.measureKey, CommonConst.pictureFileName1);
                    // A null name marks the slot as empty. inputCheck then rebuilds the path and
                    // bitmap from this null name.
                    measureInfo.ImageName1 = null;
                    break;
            }

            // Slot 2 follows the same rules under the name pictureFileName2.
            switch (this.editStatus2)
            {
                // 変更なし
                case CommonEnum.EditStatus.None:
                    break;

                // 変更あり
                case CommonEnum.EditStatus.FirstEdit:

                // サイズ補正あり
                case CommonEnum.EditStatus.Edit:
                    // Slot 2 copies from temporary slot 2 under its own fixed name.
                    this.fileOperatorLibrary.CopyMeasurePictureFromTemp(this.measureKey, CommonConst.pictureFileName2, 2);
                    measureInfo.ImageName2 = CommonConst.pictureFileName2;
                    break;

                // 変更クリア
                case CommonEnum.EditStatus.Delete:
                    this.fileOperatorLibrary.DeleteMeasurePicture(this.measureKey, CommonConst.pictureFileName2);
                    // Clears slot 2's name after deleting its file.
                    measureInfo.ImageName2 = null;
                    break;
            }

            // Slot 3 follows the same rules under the name pictureFileName3.
            switch (this.editStatus3)
            {
                // 変更なし
                case CommonEnum.EditStatus.None:
                    break;

                // 変更あり
                case CommonEnum.EditStatus.FirstEdit:

                // サイズ補正あり
                case CommonEnum.EditStatus.Edit:
                    // Slot 3 copies from temporary slot 3 under its own fixed name.
                    this.fileOperatorLibrary.CopyMeasurePictureFromTemp(this.measureKey, CommonConst.pictureFileName3, 3);
                    measureInfo.ImageName3 = CommonConst.pictureFileName3;
                    break;

                // 変更クリア
                case CommonEnum.EditStatus.Delete:
                    this.fileOperatorLibrary.DeleteMeasurePicture(this.measureKey, CommonConst.pictureFileName3);
                    // Clears slot 3's name after deleting its file.
                    measureInfo.ImageName3 = null;
                    break;
            }
        }

        /// <summary>
        /// 編集内容に変更があるかを判定する
        /// </summary>
        /// <returns>変更があればtrue</returns>
        private bool hasChanged()
        {
            // Without a loaded record nothing counts as changed, so export, mail and navigation
            // skip their save prompts.
            if (this.measureInfo == null)
            {
                return false;
            }

            // 変更があった場合はtrue
            if (this.Comment != this.measureInfo.Comment)
            {
                // String inequality compares values, so a null stored comment against an empty
                // edited one, null versus "", counts as a change.
                return true;
            }

            // Any picture status other than None counts as an edit, even if the picture ended
            // up the same.
            if (this.editStatus1 != CommonEnum.EditStatus.None)
            {
                return true;
            }

            if (this.editStatus2 != CommonEnum.EditStatus.None)
            {
                return true;
            }

            if (this.editStatus3 != CommonEnum.EditStatus.None)
            {
                return true;
            }

            // Reached only when the comment matches and all three statuses are None.
            return false;
        }

        /// <summary>
        /// 測定結果のCSVを作成する
        /// </summary>
        /// <param name="tmpFileName">ファイル名</param>
        /// <param name="measureInfo">測定情報</param>
        /// <returns>作成したCSVファイル名</returns>
        private string createCsvForEdit(string tmpFileName, MeasureInfo measureInfo)
        {
            // DataType chooses the 702 or 707 CSV classes. The profile and summary objects both
            // point at the same record passed in.
            if (this.DataType == (int)CommonEnum.DataTypes.Type702)
            {
                Csv702Profile profile = new Csv702Profile();
                profile.measureInfo = measureInfo;

                Csv702 csv = new Csv702();
                csv.measureInfo = measureInfo;

                List<Csv702Detail> details = new List<Csv702Detail>();
                // One detail wrapper is made per data record, in record order. A record with no
                // data rows gives an empty list.
                foreach (Data702Detail detailInfo in measureInfo.MData702.DataRecords)
                {
                    Csv702Detail detail = new Csv702Detail();
                    detail.detail = detailInfo;

                    details.Add(detail);
                }

                // This view model is passed as well, so its CsvInfoAttribute properties are
                // available to the writer. Callers treat a null or empty result as failure.
                return this.fileOperatorLibrary.WriteMeasureCsv(tmpFileName, this, profile, csv, details);
            }
            else if (this.DataType == (int)CommonEnum.DataTypes.Type707)
            {
                Csv707Profile profile = new Csv707Profile();
                profile.measureInfo = measureInfo;

                Csv707 csv = new Csv707();
                csv.measureInfo = measureInfo;

                List<Csv707Detail> details = new List<Csv707Detail>();
                // Same wrapping for 707 data rows, in record order.
                foreach (Data707Detail detailInfo in measureInfo.MData707.DataRecords)
                {
                    Csv707Detail detail = new Csv707Detail();
                    detail.detail = detailInfo;

                    details.Add(detail);
                }

                // Returns the writer's result unchanged, as in the 702 branch.
                return this.fileOperatorLibrary.WriteMeasureCsv(tmpFileName, this, profile, csv, details);
            }

            // Any other data type produces no CSV. Both SaveCsv and SendCsv then show the
            // load-error message.
            return null;
        }
        #endregion
    }
}
