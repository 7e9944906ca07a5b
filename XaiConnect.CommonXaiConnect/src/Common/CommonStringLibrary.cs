/*
 * Holds string constants for the report list screen: the names of screens to compare against the
 * one it returned from, the row property names used as sort keys, and one message id for a failed
 * mail send.
 */
namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Common {

    /// <summary>
    /// 報告書一覧画面の文字（戻り元の画面名、ソートするプロパティ名、メッセージID）
    /// </summary>
    public class CommonStringLibrary {

        // 戻り元の画面名（AppKeyInfo.BfrClassName と比較する）
        public const string CLASS_NAME_REPORT_EDIT351 = "ReportEdit304";        // 報告書編集（304）
        public const string CLASS_NAME_REPORT_EDIT702 = "ReportEdit702";        // 報告書編集（702）
        public const string CLASS_NAME_REPORT_EDIT333 = "ReportEdit333";        // 報告書編集（333）
        public const string CLASS_NAME_REPORT_EDIT704 = "ReportEdit707";        // 報告書編集（707）

        // ソートするプロパティ名（報告書一覧の行）
        public const string PROP_DISPLAY_MESABIJI = "MeasureDate";             // 計測日時
        /// <summary>
        /// Sorting works by property name, so each of these strings must match a property on the
        /// report list row exactly, including case.
        /// </summary>
        public const string PROP_REPORT_NO = "Id";                             // No.
        public const string PROP_CREATE_DATE = "ReportDate";                   // 作成日時
        public const string PROP_MESATITLE = "StrDetectorModelName";           // 機種（機種で絞る列）
        public const string PROP_DATA_TYPE = "RapporteurName";                 // 報告者名（報告者で絞る列）

        // メッセージID
        public const string INFOMATION_SEND_MAIL_ERROR = "REPORTLIST_MAILSEND_E01_1";    // メールの送信に失敗しました
    }
}
