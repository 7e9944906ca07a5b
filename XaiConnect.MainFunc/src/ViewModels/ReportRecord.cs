/*
 * Holds one report record for list display: settable fields filled by the caller, plus read-only
 * image and text properties derived from them. The constructor stores the AppInfo and builds a
 * FileOperatorLibrary from it. Each Bitmap getter asks that library for a report picture keyed by
 * ReportKey and one ImageFile name. Each TextVisibility getter turns the result into the text
 * Hidden or Visible. The DataGrid getters pass stored text through ConvertDataGridString, and only
 * IsSelect raises a change notification.
 */
using System.Windows.Media.Imaging;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using System.Collections.Generic;

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels {
    /// <summary>
    /// Unlike MeasureRecord, there is no report flag: every picture comes from getReportPicture.
    /// The three list properties stay null until a caller assigns them.
    /// </summary>
    public class ReportRecord : BaseViewModel {
        /// <summary>アプリケーション情報</summary>
        protected AppInfo appInfo;
        /// <summary>
        /// Built once in the constructor and read by the three Bitmap getters.
        /// </summary>
        protected FileOperatorLibrary fileOperatorLibrary;

        #region "プロパティ"

        /// <summary>ID</summary>
        public int Id { get; set; }

        /// <summary>報告管理キー</summary>
        public string ReportKey { get; set; }
        /// <summary>
        /// Report and measure dates are kept as strings, so no parsing or format check happens
        /// here.
        /// </summary>
        public string ReportDate { get; set; }
        public string MeasureDate { get; set; }
        /// <summary>検知器タイプ</summary>
        public List<int> DetectorTypeList { get; set; }

        /// <summary>検知器モデル名</summary>
        public List<string> DetectorModelList { get; set; }
        /// <summary>検知器モデル名</summary>
        public string StrDetectorModelName { get; set; }

        /// <summary>報告者名</summary>
        public string RapporteurName { get; set; }

        public string DataGridRapporteurName
        {
            get { return CommonXaiConnectUtil.ConvertDataGridString(RapporteurName); }
        }


        public string ImageFile1 { get; set; }

        public string ImageFile2 { get; set; }
        public string ImageFile3 { get; set; }

        /// <summary>
        /// 測定条件情報
        /// </summary> 
        public string Comment1 { get; set; }

        public string DataGridComment1
        {
            get { return CommonXaiConnectUtil.ConvertDataGridString(Comment1); }
        }

        /// <summary>
        /// 異常検知器概要
        /// </summary> 
        public string Comment2 { get; set; }

        public string DataGridComment2
        {
            get { return CommonXaiConnectUtil.ConvertDataGridString(Comment2); }
        }

        /// <summary>
        /// PDF送付日
        /// </summary>
        public string SendPdfDate { get; set; }
        /// <summary>
        /// Nullable, so a record can leave this unset; nothing in this class reads it.
        /// </summary>
        public int? ReturnStatus { get; set; }

        /// <summary>
        /// 測定管理キー
        /// </summary> 
        public List<string> MeasureKeyList { get; set; }


        /// <summary>
        /// Returns null when the library, ReportKey or ImageFile1 is missing. Otherwise it calls
        /// the library on every read, with no caching.
        /// </summary>
        public BitmapImage Bitmap1 {
            get {
                if(fileOperatorLibrary == null || string.IsNullOrEmpty(ReportKey) || string.IsNullOrEmpty(ImageFile1)) {
                    return null;
                }

                BitmapImage image = fileOperatorLibrary.getReportPicture(ReportKey, ImageFile1);

                return image;
            }
        }
        /// <summary>
        /// Same guard and lookup as Bitmap1, using ImageFile2.
        /// </summary>
        public BitmapImage Bitmap2 {
            get {
                if(fileOperatorLibrary == null || string.IsNullOrEmpty(ReportKey) || string.IsNullOrEmpty(ImageFile2)) {
                    return null;
                }

                BitmapImage image = fileOperatorLibrary.getReportPicture(ReportKey, ImageFile2);
                return image;
            }
        }
        /// <summary>
        /// Same guard and lookup as Bitmap1, using ImageFile3.
        /// </summary>
        public BitmapImage Bitmap3 {
            get {
                if (fileOperatorLibrary == null || string.IsNullOrEmpty(ReportKey) || string.IsNullOrEmpty(ImageFile3)) {
                    return null;
                }

                BitmapImage image = fileOperatorLibrary.getReportPicture(ReportKey, ImageFile3);
                return image;
            }
        }

        /// <summary>
        /// Reads Bitmap1, so each call repeats the picture lookup. A null image, from the guard or
        /// from the library, gives Hidden.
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
        /// Raises the notification on every set, even when the value is unchanged.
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
        #endregion

        /// <summary>
        /// コンストラクター
        /// </summary>
        /// <param name="appInfo"></param>
        public ReportRecord(AppInfo appInfo) {

            this.appInfo = appInfo;

            // The library is built from the same appInfo stored above, so both fields hold the
            // constructor argument.
            this.fileOperatorLibrary = new FileOperatorLibrary(this.appInfo);




        }

    }
};
