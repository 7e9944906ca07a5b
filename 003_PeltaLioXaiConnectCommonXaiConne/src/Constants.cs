namespace PeltaLio.XaiConnect.CommonXaiConnect.Class {

    /// <summary>
    /// Constants the screens of several parts share: message ids, texts and formats.
    /// </summary>
    public class Constants {
        #region 計測一覧・写真編集

        /// <summary>メッセージIDの前置き（なし）</summary>
        public const string NEW_LINE = "";
        /// <summary>計測一覧の例外エラー</summary>
        public const string VCMN_005_METHOD = "MEASURELIST_EXCEPTION_E01_1";
        /// <summary>計測一覧のメール送信エラー</summary>
        public const string MCA00501_022 = "MEASURELIST_SMTP_E01_1";
        /// <summary>戻り先の画面がない</summary>
        public const string VCMN_010_005 = "戻り先の画面がありません。";
        /// <summary>画面を閉じる処理のエラー（アプリケーション終了）</summary>
        public const string MESSAGE_ID_185 = "COMMON_CLOSE_E01_1";
        /// <summary>写真編集の例外エラー</summary>
        public const string TCONT001_002_METHOD = "PICTUREEDIT_EXCEPTION_E01_1";
        /// <summary>ソートキー：画像</summary>
        public const string IMAGE_FILES = "ImageFile1";
        /// <summary>ソートキー：登録日</summary>
        public const string REGIST_DATE = "MeasureStartDate";
        /// <summary>ソートキー：利用者</summary>
        public const string OS_JOB_NO = "UserName";
        /// <summary>ソートキー：検知器機種</summary>
        public const string OS_JOB_DATE = "StrDetectorModelName";
        /// <summary>ソートキー：データ種別</summary>
        public const string OS_GENBA_NAME = "StrDataKind";
        /// <summary>ソートキー：シリアル番号</summary>
        public const string OS_REPORT_NAME = "SerialNo";
        /// <summary>地図スクリプト：マーカー追加</summary>
        public const string ADDMAARKER = "addMarker";
        /// <summary>地図スクリプト：マーカー削除</summary>
        public const string DELETEMARKER = "deleteMarker";
        /// <summary>地図スクリプト：編集マーカー非表示</summary>
        public const string EDITMARKERCLEAR = "editMarkerClear";
        /// <summary>地図スクリプト：編集マーカー復旧</summary>
        public const string EDITMARKERRESTORE = "editMarkerRestore";

        #endregion
    }
}
