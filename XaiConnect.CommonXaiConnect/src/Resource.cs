/*
 * Holds compile-time string constants for the PDF report and CSV output: template file names built
 * from CommonConst names, blank and background PDF names, chart image name parts, encodings, a
 * number format and fixed labels printed on the pages. Because every member is a const, code in
 * other assemblies gets the value copied in when it is built, so a change here needs those callers
 * rebuilt. The nested StrRef class groups the pieces used to build text inside CSV cells.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;

namespace PeltaLio.XaiConnect.CommonXaiConnect {

    /// <summary>
    /// PDF・CSV出力で使うファイル名と表示文字列です。
    /// </summary>
    public class Resource {

        #region PDF出力

        public const string IDS_ERR_021 = "appInfo";                                                  // 引数なしエラーの引数名
        /// <summary>
        /// Starts and ends with a backslash, so it fits directly between a system folder path and a
        /// template file name: system folder + this + IDS_PDF_MAIN_JSON gives the same path that
        /// XmlOperatorLibrary.SavePdfTemplate writes for the main template.
        /// </summary>
        public const string IDS_SYSTEM_FOLDERCOMMOM = "\\" + CommonConst.pdfTemplateFolderName + "\\"; // システムフォルダ内のPDFテンプレートフォルダ
        /// <summary>
        /// Each template name here is a CommonConst template name plus .xml, the same name and
        /// extension SavePdfTemplateDefault creates, so both sides follow a rename of the
        /// CommonConst value.
        /// </summary>
        public const string IDS_PDF_BASE_JSON = CommonConst.pdfTemplateBase + ".xml";                   // PDF_フォーマット基
        public const string IDS_PDF_MAIN_JSON = CommonConst.pdfTemplateMain + ".xml";                   // PDF_フォーマット（常時）
        public const string IDS_PDF_702_JSON = CommonConst.pdfTemplate702 + ".xml";                     // PDF_フォーマット（702）
        public const string IDS_PDF_707_JSON = CommonConst.pdfTemplate707 + ".xml";                     // PDF_フォーマット（707）
        public const string IDS_PDF_333_JSON = CommonConst.pdfTemplate333 + ".xml";                     // PDF_フォーマット（333）
        public const string IDS_PDF_304_JSON = CommonConst.pdfTemplate304 + ".xml";                     // PDF_フォーマット（304）
        public const string IDS_PDF_COMMENT_JSON = CommonConst.pdfTemplateComment + ".xml";             // PDF_フォーマットコメント
        public const string IDS_PDF_MAIN_JSON_TEMP = "\\";                                              // 一時フォルダ内の作業ファイルの区切り
        public const string IDS_PDF_BLANK_PDF = "Blank.pdf";                                            // mainページの白紙PDF
        public const string IDS_PDF_702_BLANK_PDF = "Blank702.pdf";                                     // コメントページの白紙PDF
        public const string IDS_PDF_702_BACKGROUND_PDF = "Background702.pdf";                           // 702ログページの背景PDF
        public const string IDS_PDF_707_BACKGROUND_PDF = "Background707.pdf";                           // 707ログページの背景PDF
        public const string IDS_PDF_333_BACKGROUND_PDF = "Background333.pdf";                           // 333ログページの背景PDF
        public const string IDS_PDF_304_BACKGROUND_PDF = "Background304.pdf";                           // 304ログページの背景PDF
        public const string IDS_FILENAME_MONITOR = "\\chart_";                                          // グラフ画像ファイル名の頭（一時フォルダ内、グラフ描画と同じ）
        public const string IDS_PDF_CHART_SUM = "";                                                     // グラフ画像ファイル名の末尾（なし）
        public const string IDS_PDF_IMAGE_EXTENSION = ".png";                                           // グラフ画像の拡張子
        /// <summary>
        /// Identity-H is the horizontal identity CID encoding in PDF, which lets an embedded font
        /// draw Japanese characters instead of using a single-byte encoding.
        /// </summary>
        public const string IDS_ENCODING_934 = "Identity-H";                                            // 日本語を表示できるフォントのエンコーディング
        /// <summary>
        /// In Shift_JIS a half-width character takes one byte and a full-width character two, so
        /// the byte count works as a display width: one full-width plus one half-width character
        /// counts as 3.
        /// </summary>
        public const string IDS_ENCODING_SJIS = "Shift_JIS";                                            // 全角半角のバイト数を数える文字コード
        /// <summary>
        /// Groups thousands and shows no decimals, rounding the value: 12345.6 becomes 12,346 with
        /// a comma as group separator.
        /// </summary>
        public const string IDS_DOUBLE_FORMAT = "#,0";                                                  // 総走行距離の書式

        #endregion

        #region 表示文字列

        public const string IDS_DISPLAY_BETWEEN = " ～ ";                                               // 期間の区切り
        public const string IDS_DISPLAY_TOTAL_MILEAGE = "総走行距離";
        public const string IDS_DISPLAY_MAP = "地図";
        /// <summary>
        /// Followed by the total page count, so a three-page report prints 1/3 on the main page.
        /// </summary>
        public const string IDS_DISPLAY_PAGE = "1/";                                                    // mainページのページ数（1/総ページ数）
        public const string IDS_DISPLAY_SLASH = "/";                                                    // ページ数の区切り
        public const string IDS_DISPLAY_BLANK = "";                                                     // 空文字
        /// <summary>
        /// Removing this before splitting on IDS_NEW_LINE turns CRLF comment lines into LF lines:
        /// a, CR, LF, b becomes a, LF, b.
        /// </summary>
        public const string IDS_DISPLAY_SPACE = "\r";                                                   // コメントの改行（CRLF）から取り除く文字
        public const string IDS_NEW_LINE = "\n";                                                        // コメントの改行
        public const string IDS_TIMES = "回";                                                           // 警報回数の単位
        public const string IDS_DISPLAY_FINAL_BUMP_TEST_DATE = "日常点検日時：";
        public const string IDS_DISPLAY_FINAL_BUMP_TEST_RESULT = "点検結果：";
        public const string IDS_DISPLAY_MEASURED_VALUE = "総合判定";
        public const string IDS_DISPLAY_MEASURED_RESULT = "判定";
        public const string IDS_DISPLAY_MEASURED_TIME = "測定日時";

        #endregion

        /// <summary>
        /// CSVのセル内で使う文字列です。
        /// </summary>
        public class StrRef {
            public const string Separator = ",";                                                        // 連結の先頭（先頭のPlusSignsと共に取り除かれる）
            public const string Unknown = "不明";                                                       // 特定結果なし
            public const string PlusSigns = "+";                                                        // 特定結果の連結
            public const string ListStart = "(";
            public const string ListEnd = ")";
        }
    }
}
