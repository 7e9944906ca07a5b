/*
 * Collects the report list screen's fixed strings: property names, the screen name, a log prefix,
 * the mixed-model suffix, the date pattern, two sort-arrow shapes and message IDs. The property
 * name strings must match real property names exactly. The arrow strings are path geometry drawn
 * inside a 10 by 6 box.
 */
namespace PeltaLio.XaiConnect.MainFunc.Class {

    /// <summary>
    /// 報告書一覧画面の定数（プロパティ名、メッセージID、書式）
    /// </summary>
    public class LocalizeCommon {

        #region プロパティ名

        /// <summary>
        /// Each value is spelled the same as a property name. If that property is renamed, update
        /// the string too, since the compiler does not check it.
        /// </summary>
        public const string ReportRecords = "ReportRecords";       // 報告書一覧
        public const string TrgReportDate = "TrgReportDate";       // 期間の対象：報告日
        public const string TrgMeasureDate = "TrgMeasureDate";     // 期間の対象：測定日
        public const string Today = "Today";                       // 今日
        public const string Week = "Week";                         // 今週
        public const string OneWeek = "OneWeek";                   // 1週間
        public const string NoSendPdfOnly = "NoSendPdfOnly";       // 未送信のみ
        public const string AllRecord = "AllRecord";               // 全選択

        #endregion

        #region 画面名・文言・書式

        public const string ClassName = "ReportList";                            // 画面名
        /// <summary>
        /// Ends with the key label and a colon, so the measurement key is appended right after it
        /// in the log line.
        /// </summary>
        public const string LoadArchiveMeasureInfoError = "測定情報を読み込めません。測定キー：";  // ログ文言
        /// <summary>
        /// Same text as AppConst.CHARACTER_STRING_MARK_AND_SO_ON, so keep the two alike.
        /// </summary>
        public const string MixedType = "、他";                                               // 複数機種の報告書の機種名に付ける文字
        /// <summary>
        /// With year, month and day in that order and fixed widths, text order follows time order.
        /// </summary>
        public const string DateFormat = "yyyy/MM/dd HH:mm:ss";                              // 報告日・測定日の書式
        /// <summary>
        /// Path markup: M moves, L draws a line, Z closes the shape. The up arrow has its base from
        /// (0,6) to (10,6) and its tip at (5,0).
        /// </summary>
        public const string ArrowUpData = "M 0,6 L 5,0 L 10,6 Z";                            // 昇順ソートマーク
        /// <summary>
        /// The up arrow flipped: base from (0,0) to (10,0) and tip at (5,6), so it points down in
        /// the same 10 by 6 box.
        /// </summary>
        public const string ArrowDownData = "M 0,0 L 10,0 L 5,6 Z";                          // 降順ソートマーク

        #endregion

        #region メッセージID

        public const string MeasureMissing = "REPORTLIST_MEASUREMISSING_W01_1"; // 測定ファイルが見つからない報告書があります
        public const string PdfNoSelect = "REPORTLIST_PDFNOSELECT_I01_1";   // PDF保存する報告書が選択されていません
        public const string PdfCopyError = "REPORTLIST_PDFCOPY_E01_1";      // PDFファイルの保存に失敗しました
        public const string PdfSaved = "REPORTLIST_PDFSAVED_I01_1";         // PDFファイルを保存しました
        public const string MailNoSelect = "REPORTLIST_MAILNOSELECT_I01_1"; // 送信する報告書が選択されていません
        public const string MailConfirm = "REPORTLIST_MAILCONFIRM_Q01_4";   // 送信してよろしいですか
        public const string MailSent = "REPORTLIST_MAILSENT_I01_1";         // 送信しました
        public const string SendMailError = "REPORTLIST_MAILSEND_E01_1";    // 送信に失敗しました
        public const string EditNoSelect = "REPORTLIST_EDITNOSELECT_I01_1"; // 編集する報告書が選択されていません
        public const string ArchiveNoSelect = "REPORTLIST_ARCHIVENOSELECT_I01_1"; // アーカイブする報告書が選択されていません
        public const string ArchiveConfirm = "REPORTLIST_ARCHIVECONFIRM_Q01_4"; // アーカイブに移動してよろしいですか
        public const string Archived = "REPORTLIST_ARCHIVED_I01_1";         // アーカイブに移動しました
        public const string DeleteNoSelect = "REPORTLIST_DELETENOSELECT_I01_1"; // 削除する報告書が選択されていません
        public const string DeleteConfirm = "REPORTLIST_DELETECONFIRM_Q01_4"; // 削除してよろしいですか
        public const string Deleted = "REPORTLIST_DELETED_I01_1";           // 削除しました

        #endregion
    }
}
