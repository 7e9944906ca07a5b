namespace PeltaLio.XaiConnect.MainFunc.Class.Common {

    /// <summary>
    /// 報告書アーカイブ一覧画面のメッセージID
    /// </summary>
    public class AppConstMessage {

        /// <summary>
        /// Paired with MSG025002: this question is asked before reports are moved back to the
        /// report list, and 025002 is the notice shown after.
        /// </summary>
        public const string MESSAGE_MSG025001 = "ARCHIVELIST_MOVECONFIRM_Q01_4";      // 報告書一覧に戻してよろしいですか
        public const string MESSAGE_MSG025002 = "ARCHIVELIST_MOVED_I01_1";            // 報告書一覧に戻しました
        public const string MESSAGE_MSG025003 = "ARCHIVELIST_DELETECONFIRM_Q01_4";    // 選択した報告書を削除してよろしいですか
        public const string MESSAGE_MSG025004 = "ARCHIVELIST_DELETED_I01_1";          // 削除しました
        /// <summary>
        /// Deleting by period has its own question. MSG025009 and MSG025012 cover the cases where
        /// nothing falls before the period or no period was chosen.
        /// </summary>
        public const string MESSAGE_MSG025005 = "ARCHIVELIST_PERIODDELETE_Q01_4";     // 期間より前の報告書を削除してよろしいですか
        public const string MESSAGE_MSG025009 = "ARCHIVELIST_DELETENOTARGET_I01_1";   // 削除の対象となる報告書はありません
        public const string MESSAGE_MSG025010 = "ARCHIVELIST_DELETENOSELECT_I01_1";   // 削除する報告書が選択されていません
        public const string MESSAGE_MSG025011 = "ARCHIVELIST_MOVENOSELECT_I01_1";     // 戻す報告書が選択されていません
        public const string MESSAGE_MSG025012 = "ARCHIVELIST_DELETENOPERIOD_I01_1";   // 削除する期間が選択されていません
        public const string MESSAGE_MSG025023 = "ARCHIVELIST_MEASUREMISSING_W01_1";   // 測定データが見つからない報告書があります
    }
}
