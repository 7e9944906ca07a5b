/*
 * Gathers the fixed strings of the 707 report edit screen. These are the labels for the reporter
 * fields, the display and key date patterns, the report key prefix and the PDF file pieces, the
 * member and method names used to save the map page's HTML, message IDs, and two data names for
 * map export messages. Values are plain literals with no logic of their own.
 */
namespace PeltaLio.XaiConnect.MainFunc.Class {

    /// <summary>
    /// 報告書編集（707）画面の文字（項目名、書式、ファイル名、メッセージID）
    /// </summary>
    public class CommonString {

        #region 報告書編集（707）

        // 項目名
        public const string XAP10080707_ITEM_COMPANYNAME = "会社名";
        public const string XAP10080707_ITEM_RAPPORTEURNAME = "報告者名";
        public const string XAP10080707_ITEM_DIVISIONNAME = "部署名";
        public const string XAP10080707_ITEM_EMPLOYEECODE = "社員番号";
        public const string XAP10080707_ITEM_COMMENT1 = "コメント1";
        public const string XAP10080707_ITEM_COMMENT2 = "コメント2";

        // 書式
        public const string DATE_TIME_FORMAT = "yyyy/MM/dd HH:mm:ss";                   // 報告日・測定日時
        /// <summary>
        /// Fixed width of 14 digits with no separators, so report keys sharing the same prefix sort
        /// by time when compared as text.
        /// </summary>
        public const string DB_DATE_FULL_FORMAT = "yyyyMMddHHmmss";                     // 報告書キーの日時部

        // 報告書キー・ファイル
        public const string XAP10080707_TEXT_REPORTKEY_PREFIX = "Report_";              // 報告書キーの接頭辞
        public const string XAP10060707_REPORT_PDF_EXP = ".pdf";                        // PDFの拡張子
        /// <summary>
        /// File dialog filter in the "description|pattern" form: the text before the bar is shown,
        /// and *.pdf after it selects the files.
        /// </summary>
        public const string XAP10080707_REPORT_PDF_EXP_FILTER = "PDFファイル (*.pdf)|*.pdf";
        /// <summary>
        /// The leading backslash lets this be appended straight onto the HTML folder path without
        /// adding a separator.
        /// </summary>
        public const string XAP10080707_MAP_CAPTURE_HTML = "\\ReportMapCapture.html";   // 地図画像化用HTML（HTMLフォルダ直下）

        // 地図HTMLの保存（ブラウザのドキュメントのメンバー名、書き込むFileのメソッド名）
        public const string XAP10080707_DOCUMENT_ELEMENT_MEMBER = "documentElement";
        /// <summary>
        /// With the line above, this names the page's documentElement and its outerHTML, the markup
        /// of the whole page. WriteAllText names the File method. All three are names rather than
        /// calls, so the code that uses them reaches them by name.
        /// </summary>
        public const string XAP10080707_DOCUMENT_HTML_MEMBER = "outerHTML";
        public const string XAP10080707_FILE_WRITE_METHOD = "WriteAllText";

        // メッセージID
        public const string XAP10090707_ERROR_WRM_MEASURERECORD_SORT = "REPORTEDIT_MEASUREMISSING_W01_1";
        public const string XAP10080707_ERROR_WRM_01 = "REPORTEDIT_PDFCOPY_E01_1";
        public const string XAP10080707_INFO_SIR = "REPORTEDIT_PDFSAVED_I01_1";
        public const string XAP10080707_INFO_QUESTION = "REPORTEDIT_MAILSAVECONFIRM_Q01_4";
        public const string XAP10080707_INFO_DEF_END_SNDALL = "REPORTEDIT_MAILEDITED_Q01_3";
        public const string XAP10080707_ERROR_QUEST_SNDALL = "REPORTEDIT_MAILCONFIRM_Q01_4";
        public const string XAP10080707_ERROR_SND = "REPORTEDIT_MAILSEND_E01_1";
        /// <summary>
        /// W_AP120 holds the mail-sent notice ID, an I-type message despite its name.
        /// </summary>
        public const string W_AP120 = "REPORTEDIT_MAILSENT_I01_1";
        public const string XAP10080707_ERROR_INTERIM_SAVE = "REPORTEDIT_SAVECONFIRM_Q01_4";
        public const string XAP10080707_INFO_INTERIM_SAVE = "REPORTEDIT_SAVED_I01_1";
        public const string XAP10080707_ERROR_WRM_ABN = "REPORTEDIT_BACKCONFIRM_Q01_4";
        public const string XAP10080707_ERROR_WRM_DELPORTAL = "REPORTEDIT_RELEASELAST_W01_1";
        public const string XAP10080707_INFO_QUESTION_DEL = "REPORTEDIT_RELEASECONFIRM_Q01_4";
        public const string XAP10080707_INFO_DEL = "REPORTEDIT_RELEASED_I01_1";

        #endregion

        #region 地図エクスポート

        // 出力完了メッセージのデータ名
        public const string DATA_NAME_KML = "KML";
        /// <summary>
        /// Each is inserted as the data name in the export-finished message, one for each export
        /// format.
        /// </summary>
        public const string DATA_NAME_GPX = "GPX";

        #endregion
    }
}
