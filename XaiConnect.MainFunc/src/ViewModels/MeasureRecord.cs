/*
 * Holds one measurement record for list display and export: settable fields filled by the caller,
 * plus read-only properties derived from them. The constructor stores the AppInfo and builds a
 * FileOperatorLibrary from it. The three Bitmap getters pass MeasureKey and an ImageFile name to
 * that library, and isReport picks the archive or the regular picture call. TextVisibility getters
 * are derived from the Bitmaps, while the Str and DataGrid getters reformat stored values.
 * Fourteen properties carry CsvInfo attributes numbered 1 to 14, each with a heading text, and two
 * of them add the Mente output mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.Common.Class.Csv;
using PeltaLio.XaiConnect.Common.Class.EnumExtention;

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels {
    /// <summary>
    /// Only IsSelect raises a change notification; the other setters raise none. The four list
    /// properties are not created by the constructor and stay null until a caller assigns them.
    /// </summary>
    public class MeasureRecord : BaseViewModel {
        /// <summary>アプリケーション情報</summary>
        protected AppInfo appInfo;
        /// <summary>
        /// Built in the constructor from appInfo and read only by the three Bitmap getters, which
        /// return null if it is null.
        /// </summary>
        protected FileOperatorLibrary fileOperatorLibrary;

        #region "プロパティ"
        //読込データの種別を格納 true:報告書 false:検知器

        public bool isReport { get; set; }
        /// <summary>ID</summary>
        public int Id { get; set; }

        /// <summary>測定管理キー</summary>
        public string MeasureKey { get; set; }

        /// <summary>経度</summary>
        public Double Lon { get; set; }

        /// <summary>緯度</summary>
        public Double Lat { get; set; }

        /// <summary>測定開始日時</summary>
        [CsvInfo(9, "測定開始")]
        public string MeasureStartDate { get; set; }

        /// <summary>測定終了日時</summary>
        [CsvInfo(10, "測定終了")]
        public string MeasureEndDate { get; set; }

        /// <summary>ユーザ名</summary>
        [CsvInfo(7, "利用者")]
        public string UserName { get; set; }

        /// <summary>
        /// Converts UserName through ConvertDataGridString on every read. The stored UserName, not
        /// this value, carries the CsvInfo attribute.
        /// </summary>
        public string DataGridUserName {
            get {
                return CommonXaiConnectUtil.ConvertDataGridString(UserName);
            }
        }

        /// <summary>検知器モデル</summary>
        public string DetectorModel { get; set; }

        /// <summary>
        /// Compared with CommonEnum.DataTypes members by StrDetectorModelName, StrWarningCount and
        /// StrWarningCountCalc. Because it is a plain int, any value those checks do not test falls
        /// to their default branch.
        /// </summary>
        public int DataType { get; set; }

        /// <summary>検知器モデル名</summary>
        public string DetectorModelName { get; set; }

        /// <summary>検知器モデル名</summary>
        [CsvInfo(2, "検知器機種")]
        public string StrDetectorModelName {
            get {
                var modelName = DetectorModelName;

                // Only for Type702 is the result of getStrGasKind702 on DetectorModel appended.
                // Every other type returns DetectorModelName unchanged, which is null if it was
                // never set.
                if ((DataType == (int) CommonEnum.DataTypes.Type702)) {
                    modelName += CommonXaiConnectUtil.getStrGasKind702(DetectorModel);
                }

                return modelName;
            }
        }

        /// <summary>
        /// Stored as an int and cast to CommonEnum.DataKinds by StrDataKind. A value with no
        /// matching member still casts without error, so the text shown then depends on the ToText
        /// extension.
        /// </summary>
        public int DataKind { get; set; }

        public string StrDataKind {
            get {
                return ((CommonEnum.DataKinds) DataKind).ToText();
            }
        }

        /// <summary>地点種別</summary>
        public int? PointKind { get; set; }

        /// <summary>シリアル番号</summary>
        [CsvInfo(1, "検知器S/N")]
        public string SerialNo { get; set; }

        /// <summary>シリアル番号</summary>
        public string DataGridSerialNo {
            get {
                return CommonXaiConnectUtil.ConvertDataGridString(SerialNo);
            }
        }

        /// <summary>
        /// Up to three picture file names. A null or empty name makes the matching Bitmap return
        /// null and the matching TextVisibility return Hidden.
        /// </summary>
        public string ImageFile1 { get; set; }

        public string ImageFile2 { get; set; }
        public string ImageFile3 { get; set; }

        /// <summary>
        /// コメント
        /// </summary>
        [CsvInfo(14, "コメント")]
        public string Comment { get; set; }

        public string DataGridComment {
            get {
                return CommonXaiConnectUtil.ConvertDataGridString(Comment);
            }
        }

        /// <summary>
        /// 報告管理キー
        /// </summary> 
        public string ReportKey { get; set; }
        /// <summary>
        /// マーカーリスト
        /// </summary>
        public List<MeasureMarkerInfo> markerList { get; set; }

        /// <summary>
        /// アラームラインのリスト
        /// </summary>
        public List<List<MeasureLineInfo>> alarmLineList { get; set; }

        /// <summary>
        /// 通常ライン
        /// </summary>
        public List<MeasureLineInfo> normalLine { get; set; }

        /// <summary>
        /// 地点登録された印のリスト
        /// </summary>
        public List<List<MeasureMarkerInfo>> flagList { get; set; }

        /// <summary>
        /// Not cached: each read calls fileOperatorLibrary again, and TextVisibility1 reads this
        /// getter, so showing both repeats the lookup.
        /// </summary>
        public BitmapImage Bitmap1 {
            get {
                if (fileOperatorLibrary == null || string.IsNullOrEmpty(MeasureKey) || string.IsNullOrEmpty(ImageFile1)) {
                    return null;
                }

                BitmapImage image;
                // isReport chooses the archive lookup when true (the report case in the field's
                // note) and the regular measure lookup when false (the detector case). The
                // constructor sets it to false unless told otherwise.
                if (isReport) {
                    image = fileOperatorLibrary.getArchiveMeasurePicture(MeasureKey, ImageFile1);
                } else {
                    image = fileOperatorLibrary.getMeasurePicture(MeasureKey, ImageFile1);
                }

                return image;
            }
        }
        /// <summary>
        /// Same guard and isReport branching as Bitmap1, using ImageFile2.
        /// </summary>
        public BitmapImage Bitmap2 {
            get {
                if (fileOperatorLibrary == null || string.IsNullOrEmpty(MeasureKey) || string.IsNullOrEmpty(ImageFile2)) {
                    return null;
                }
                BitmapImage image;
                if (isReport) {
                    image = fileOperatorLibrary.getArchiveMeasurePicture(MeasureKey, ImageFile2);
                } else {
                    image = fileOperatorLibrary.getMeasurePicture(MeasureKey, ImageFile2);
                }

                return image;
            }
        }

        /// <summary>
        /// Same guard and isReport branching as Bitmap1, using ImageFile3.
        /// </summary>
        public BitmapImage Bitmap3 {
            get {
                if (fileOperatorLibrary == null || string.IsNullOrEmpty(MeasureKey) || string.IsNullOrEmpty(ImageFile3)) {
                    return null;
                }
                BitmapImage image;
                if (isReport) {
                    image = fileOperatorLibrary.getArchiveMeasurePicture(MeasureKey, ImageFile3);
                } else {
                    image = fileOperatorLibrary.getMeasurePicture(MeasureKey, ImageFile3);
                }

                return image;
            }
        }

        /// <summary>
        /// Returns the strings Hidden or Visible, not a Visibility value. A null image, whether
        /// from the guard or from the library, gives Hidden.
        /// </summary>
        public string TextVisibility1 {
            get {
                if (Bitmap1 == null) {
                    return "Hidden";
                } else {
                    return "Visible";
                }

            }
        }

        public string TextVisibility2 {
            get {
                if (Bitmap2 == null) {
                    return "Hidden";
                } else {
                    return "Visible";
                }

            }
        }

        public string TextVisibility3 {
            get {
                if (Bitmap3 == null) {
                    return "Hidden";
                } else {
                    return "Visible";
                }

            }
        }

        /// <summary>選択状態を取得または設定します。</summary>
        private bool m_IsSelect = false;

        /// <summary>
        /// Raises the notification on every set, including when the new value equals the old one.
        /// </summary>
        public bool IsSelect {
            get {
                return m_IsSelect;
            }
            set {
                m_IsSelect = value;
                RaisePropertyChanged(nameof(IsSelect));
            }
        }

        /// <summary>
        /// 最終日常点検報告日時
        /// </summary>
        [CsvInfo(3, "最終日常点検日時", CsvInfoAttribute.OutputModes.Mente)]
        public string FinalBumpTestDate { get; set; }

        /// <summary>
        /// 結果
        /// </summary>
        [CsvInfo(4, "結果", CsvInfoAttribute.OutputModes.Mente)]
        public string StrFinalBumpTestResult { get; set; }

        /// <summary>
        /// 会社名
        /// </summary>
        [CsvInfo(5, "会社名")]
        public string CompanyName { get; set; }

        /// <summary>
        /// 部署名
        /// </summary>
        [CsvInfo(6, "部署名")]
        public string DivisionName { get; set; }

        /// <summary>
        /// 社員コード
        /// </summary>
        [CsvInfo(8, "社員コード番号")]
        public string EmployeeCode { get; set; }


        /// <summary>
        /// 警報回数(編集前)
        /// </summary>
        public int WarningCount { get; set; }

        /// <summary>
        /// 警報回数(合計)
        /// </summary>
        public int WarningCountCalc { get; set; }

        /// <summary>
        /// 警報回数(編集前) CSV用
        /// </summary>
        [CsvInfo(11, "警報回数（編集前）")]
        public string StrWarningCount
        {
            // Shows the count with a 回 suffix for Type702 or Type707 and a dash for any other
            // type. For example, a WarningCount of 3 gives 3回.
            get {
                if(DataType == (int)CommonEnum.DataTypes.Type702
                    || DataType == (int)CommonEnum.DataTypes.Type707
                    ) {
                    return WarningCount + "回";
                } else {
                    return "-";
                }
            }
        }

        /// <summary>
        /// 警報回数(合計) CSV用
        /// </summary>
        [CsvInfo(12, "警報回数（編集後）")]
        public string StrWarningCountCalc {
            // Narrower than StrWarningCount: only Type702 shows WarningCountCalc. A Type707 record
            // therefore exports its count before editing but a dash after.
            get {
                if (DataType == (int)CommonEnum.DataTypes.Type702) {
                    return WarningCountCalc + "回";
                } else {
                    return "-";
                }
            }
        }

        /// <summary>
        /// ピーク鳴動レベル
        /// </summary>
        [CsvInfo(13, "ピーク鳴動レベル")]
        public string StrPeekLevel { get; set; }

        /// <summary>
        /// 積算測定距離
        /// </summary>
        public int CumulativeMileage { get; set; }
        #endregion

        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="appInfo"></param>
        public MeasureRecord(AppInfo appInfo,bool isReport = false) {

            this.appInfo = appInfo;
            // isReport defaults to false, so callers that omit it get the regular measure picture
            // lookups.
            this.isReport = isReport;

            // Each record builds its own library from the appInfo it was given.
            this.fileOperatorLibrary = new FileOperatorLibrary(this.appInfo);
        }
    }
};
