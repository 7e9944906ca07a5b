namespace PeltaLio.XaiConnect.MainFunc.Class {

    /// <summary>
    /// 測定アーカイブ一覧画面のメッセージID
    /// </summary>
    public class CommonMessageData {

        public const string ViewModel_AbnormalMessageInfo = "ARCHIVEMEASURELIST_LOADERROR_E01_1";  // 測定情報を読み込めません
        public const string Alarm_Measure = "ARCHIVEMEASURELIST_MEASUREMISSING_W01_1";             // 読み込めない測定データがあります
        public const string vsnot_selected = "ARCHIVEMEASURELIST_MOVENOSELECT_I01_1";              // 戻す測定データが選択されていません
        /// <summary>
        /// Moving back is refused with this warning when the measurement is already in a report.
        /// Alarm_DeleteReport is the matching refusal for deleting.
        /// </summary>
        public const string vsimpossibleMove = "ARCHIVEMEASURELIST_MOVEREPORTED_W01_1";            // 報告書に登録済みのため戻せません
        public const string vsreportMoveConfirmed = "ARCHIVEMEASURELIST_MOVECONFIRM_Q01_2";       // 測定一覧に戻してよろしいですか
        public const string Complete_Move = "ARCHIVEMEASURELIST_MOVED_I01_1";                      // 測定一覧に戻しました
        public const string vsnot_selected_Delete = "ARCHIVEMEASURELIST_DELETENOSELECT_I01_1";     // 削除する測定データが選択されていません
        public const string Alarm_DeleteReport = "ARCHIVEMEASURELIST_DELETEREPORTED_W01_1";        // 報告書に登録済みのため削除できません
        public const string vscheck_Delete = "ARCHIVEMEASURELIST_DELETECONFIRM_Q01_2";            // 削除してよろしいですか
        public const string Complete_Delete = "ARCHIVEMEASURELIST_DELETED_I01_1";                  // 削除しました
        /// <summary>
        /// vsjudge_Delete and Complete_VailidDelete cover deleting by period: no period chosen, or
        /// no measurement data to delete.
        /// </summary>
        public const string vsjudge_Delete = "ARCHIVEMEASURELIST_DELETENOPERIOD_I01_1";           // 削除する期間が選択されていません
        public const string Complete_VailidDelete = "ARCHIVEMEASURELIST_DELETENOTARGET_I01_1";    // 削除の対象となる測定データがありません
    }
}
