/*
 * Holds the folder names, file extensions, file name parts and read log strings the file
 * operations use. The folder names and the read log prefix are taken from CommonConst, so they
 * stay equal to it at compile time. The nested Common.DataType exposes the combination data type
 * as an int, for comparison with ProfileInfo.DetectorType.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class {

    /// <summary>
    /// ファイル操作（FileOperatorLibrary）のフォルダ名・ファイル名の定数
    /// </summary>
    public class Define {

        // フォルダ名（XMLの保存先と同じ CommonConst のフォルダ名）
        public const string REPORT_LIST_FOLDER_NAME = CommonConst.reportFolderName;      // レポート保存フォルダ
        public const string MEASURE_LIST_FOLDER_NAME = CommonConst.measureFolderName;    // 計測保存フォルダ
        public const string ARCHIVE_FOLDER_NAME = CommonConst.archiveFolderName;         // アーカイブ保存フォルダ
        public const string READLOG_FOLDER_NAME = CommonConst.readLogFolderName;         // リードログ保存フォルダ

        // 拡張子
        public const string JPEG_FILE_EXTENTION = ".jpg";                                // 画像ファイル
        /// <summary>
        /// Each extension includes its leading dot, so it is appended straight to a base name; the
        /// CSV and read log extensions share the same value.
        /// </summary>
        public const string CSV_FILE_EXTENTION = ".csv";                                 // CSVファイル
        public const string PDF_FILE_EXTENTION = ".pdf";                                 // PDFファイル
        public const string KML_OUTPUT_FILE_EXT = ".kml";                                // KMLファイル
        public const string GPX_OUTPUT_FILE_EXT = ".gpx";                                // GPXファイル
        /// <summary>
        /// ReadReadLog が「リードログ取得*.csv」で探すため、リードログはCSVの拡張子で保存する。
        /// </summary>
        public const string LOG_FILE_EXTENTION = ".csv";                                 // リードログファイル

        // ファイル名
        public const string DATETIME_FORMAT = "yyyyMMddHHmmss";                          // ファイル名の日時形式
        /// <summary>
        /// DATETIME_FORMAT gives a 14-digit stamp from year down to second with no separators, so
        /// names that share a head sort in time order.
        /// </summary>
        public const string MEASURE_LIST_FILENAME_HEAD = "計測一覧_";                    // 計測一覧CSVファイル名の先頭
        public const string MEASURE_FILENAME_HEAD = "計測データ_";                       // 計測CSVファイル名の先頭
        public const string KML_OUTPUT_FILE_HEAD = "地図_";                              // KML・GPXファイル名の先頭
        /// <summary>
        /// A KML or GPX name is made of KML_OUTPUT_FILE_HEAD, the serial number, this separator and
        /// the time stamp, in that order.
        /// </summary>
        public const string KML_OUTPUT_FILE_MID = "_";                                   // KML・GPXファイル名のシリアル番号と日時の間
        /// <summary>
        /// 後に端末ごとの名前（起動日時 yyyyMMdd_HHmmss）を付ける。CommonXaiConnectUtil.checkLogfileName が
        /// 「リードログ取得」で始まり「_」をひとつ含む名前だけを読むため、ここには「_」を付けない。
        /// </summary>
        public const string OUTPUT_LOG_DATETIME = CommonConst.LowerLogFileName;          // リードログファイル名の先頭

        // リードログ
        public const string READ_LOG_SUCCESS = "読込成功";                               // 成功
        public const string READ_LOG_FAILED = "読込失敗";                                // 失敗
        public const string ENCODING = "Shift_JIS";                                      // 文字コード
        /// <summary>
        /// This is two characters: a carriage return followed by a line feed.
        /// </summary>
        public const string CRLF_YEN = "\r\n";                                           // 改行

        // 例外
        public const string FILE_EXISTS_EXCEPTION = "同じ名前のファイルが既に存在します。"; // コピー先のファイルが存在する

        /// <summary>
        /// 共通の定義
        /// </summary>
        public class Common {

            /// <summary>
            /// データ種別（ProfileInfo.DetectorType の値）
            /// </summary>
            public class DataType {
                /// <summary>
                /// 複合型（グラフを持たない）
                /// </summary>
                public const int Combination = (int)CommonEnum.DataTypes.Type380;
            }
        }
    }
}
