namespace PeltaLio.XaiConnect.CommonXaiConnect.Class {

    /// <summary>
    /// Constants the screens of several parts share: message ids, texts and formats.
    /// </summary>
    public class Consts {
        #region 計測一覧・計測編集

        /// <summary>本日チェックのプロパティ名</summary>
        public const string DATA_FILTER_TODAY = "Today";
        /// <summary>今週チェックのプロパティ名</summary>
        public const string DATA_FILTER_WEEK = "Week";
        /// <summary>1週間以内チェックのプロパティ名</summary>
        public const string DATA_FILTER_ONE_WEEK = "OneWeek";
        /// <summary>全てチェックのプロパティ名</summary>
        public const string ALL_RECORD = "AllRecord";
        /// <summary>計測一覧画面名</summary>
        public const string FRM_MEASURE_LIST = "MeasureList";
        /// <summary>ソートキー：測定開始日時</summary>
        public const string START_DATE = "MeasureStartDate";
        /// <summary>ソートキー：測定管理キー</summary>
        public const string MEASURE_KEY = "MeasureKey";
        /// <summary>ソートキー：測定終了日時</summary>
        public const string MEASURE_END_MILLISECOND = "MeasureEndDate";
        /// <summary>ソートキー：シリアル番号</summary>
        public const string SERIAL_NO = "SerialNo";
        /// <summary>ソートキー：検知器モデル名</summary>
        public const string DETECTOR_MODEL_NAME = "StrDetectorModelName";
        /// <summary>計測一覧の地図ページ名</summary>
        public const string HTML_DOWN_ARROW_IMAGE_NAME = "index.html";
        /// <summary>測定開始日時の形式</summary>
        public const string DATETIME_FORMAT_V = "yyyy/MM/dd HH:mm:ss";
        /// <summary>ソートマーク（昇順）</summary>
        public const string SORT_ARROW_GEO_LOW = "M 0 4 L 8 4 L 4 0 Z";
        /// <summary>ソートマーク（降順）</summary>
        public const string SORT_ARROW_GEO_UP = "M 0 0 L 8 0 L 4 4 Z";
        /// <summary>CSVファイルのフィルター</summary>
        public const string FILTER_CSV = "CSVファイル (*.csv)|*.csv";
        /// <summary>CSVファイルのフィルター（計測編集）</summary>
        public const string FILE_DLG_CSV = FILTER_CSV;
        /// <summary>置換語：計測ファイル</summary>
        public const string ITEM_MEASURE_LIST_FILE = "計測ファイル";
        /// <summary>置換後：保存する計測ファイル</summary>
        public const string ITEM_SAVE_PROCESS = "保存する計測ファイル";
        /// <summary>置換後：結合・分割・地図エクスポートする計測ファイル</summary>
        public const string ITEM_MERGE_DIVIDE_EXPORT = "結合・分割・地図エクスポートする計測ファイル";
        /// <summary>置換語：CSVファイル</summary>
        public const string NOUN_CSV_FILE = "CSVファイル";
        /// <summary>置換後：指定したフォルダのCSVファイル</summary>
        public const string MSG_FILE_SAVE_IN_SPECIFIED_FOLDER = "指定したフォルダにCSVファイル";
        /// <summary>画像なしの時のテキスト表示</summary>
        public const string TextVisibilityPictureNone = "Hidden";
        /// <summary>画像ありの時のテキスト表示</summary>
        public const string TextVisibilityPictureFill = "Visible";
        /// <summary>計測編集(304)画面名</summary>
        public const string This = "MeasureEdit304";
        /// <summary>項目名：コメント</summary>
        public const string COMMENT = "コメント";
        /// <summary>測定情報読込エラー</summary>
        public const string ERROR_LOAD_MEASURE_INFO = "測定情報を読み込めませんでした。";

        /// <summary>位置情報を読み込めない計測データあり</summary>
        public const string MSG_MEASURE_LIST_GPS_NONE = "MEASURELIST_GPSNONE_W01_1";
        /// <summary>報告書編集開始確認</summary>
        public const string MSG_MEASURE_LIST_EDIT_CONF = "MEASURELIST_EDITCONFIRM_Q01_4";
        /// <summary>検知器機種が混在・未選択</summary>
        public const string MSG_MEASURE_LIST_NO_SET_DATA_TYPE = "MEASURELIST_NODATATYPE_W01_1";
        /// <summary>保存する計測ファイル未選択</summary>
        public const string MSG_MEASURE_LIST_NO_SET_SAVE_FILE_LIST = "MEASURELIST_NOFILE_W01_1";
        /// <summary>CSVファイル書込み失敗</summary>
        public const string MSG_MEASURE_LIST_CONT_CSV_WRITE_ERR = "MEASURELIST_CSVWRITE_E01_1";
        /// <summary>CSVファイル書込み完了</summary>
        public const string MSG_MEASURE_LIST_CSV_WRITE_OK = "MEASURELIST_CSVWRITE_I01_1";
        /// <summary>送信する計測ファイル未選択</summary>
        public const string MSG_MEASURE_LIST_NO_SET_SEND_LIST = "MEASURELIST_NOSENDFILE_W01_1";
        /// <summary>送信確認</summary>
        public const string MSG_SEND_CONFIRM = "MEASURELIST_SENDCONFIRM_Q01_4";
        /// <summary>CSV送信完了</summary>
        public const string MSG_MEASURE_LIST_SEND_CSV_OK = "MEASURELIST_SENDCSV_I01_1";
        /// <summary>CSV送信失敗</summary>
        public const string MSG_MEASURE_LIST_SEND_CSV_NG = "MEASURELIST_SENDCSV_E01_1";
        /// <summary>計測データ未選択</summary>
        public const string MSG_MEASURE_LIST_NO_SELECT_DATA = "MEASURELIST_NOSELECT_W01_1";
        /// <summary>結合・分割・地図エクスポートの対象不正</summary>
        public const string MSG_MEASURE_LIST_EXPORT_702757_NO_DATA_TYPE = "MEASURELIST_NOTARGET_W01_1";
        /// <summary>結合・分割・地図エクスポートの位置情報なし</summary>
        public const string MSG_MEASURE_LIST_EXPORT_702757_NO_DATA_702757 = "MEASURELIST_NOGPS_W01_1";
        /// <summary>アーカイブ対象未選択</summary>
        public const string MSG_MEASURE_LIST_NO_SELECT_WARN = "MEASURELIST_NOARCHIVE_W01_1";
        /// <summary>アーカイブ確認</summary>
        public const string MSG_MEASURE_LIST_ARCHIVE_CONFIRM = "MEASURELIST_ARCHIVECONFIRM_Q01_4";
        /// <summary>アーカイブ完了</summary>
        public const string MSG_MEASURE_LIST_CONT_ARCHIVE_OK = "MEASURELIST_ARCHIVE_I01_1";
        /// <summary>削除確認</summary>
        public const string MSG_MEASURE_LIST_DELETE_CONFIRM = "MEASURELIST_DELETECONFIRM_Q01_4";
        /// <summary>削除完了</summary>
        public const string MSG_MEASURE_LIST_CONT_DELETE_OK = "MEASURELIST_DELETE_I01_1";

        /// <summary>測定データ不正</summary>
        public const string ERROR_EDIT_DATA = "MEASUREEDIT_LOADERROR_E01_1";
        /// <summary>保存してCSV出力するか確認</summary>
        public const string CONFIRM_SAVE_EDIT_DATA304_CSV = "MEASUREEDIT_SAVECSVCONFIRM_Q01_3";
        /// <summary>CSV出力失敗</summary>
        public const string ERROR_CSV_OUTPUT_FAILED = "MEASUREEDIT_CSVWRITE_E01_1";
        /// <summary>ファイル保存完了</summary>
        public const string INFO_FILE_SAVE_MSG = "MEASUREEDIT_FILESAVED_I01_1";
        /// <summary>保存してメール送信するか確認</summary>
        public const string CONFIRM_SAVE_AND_SEND = "MEASUREEDIT_SAVESENDCONFIRM_Q01_3";
        /// <summary>メール送信確認</summary>
        public const string CONFIRM_EMAIL_SEND = "MEASUREEDIT_SENDCONFIRM_Q01_4";
        /// <summary>メール送信失敗</summary>
        public const string ERROR_MAIL_SEND = "MEASUREEDIT_SENDMAIL_E01_1";
        /// <summary>メール送信完了</summary>
        public const string INFO_MAIL_SEND_COMP = "MEASUREEDIT_SENDMAIL_I01_1";
        /// <summary>削除確認</summary>
        public const string CONFIRM_DELETE_DATA = "MEASUREEDIT_DELETECONFIRM_Q01_4";
        /// <summary>削除完了</summary>
        public const string INFO_DELETE_DATA_COMP = "MEASUREEDIT_DELETE_I01_1";
        /// <summary>報告書編集へ遷移確認</summary>
        public const string CONFIRM_TO_CARD_REPORT_EDIT_FORM = "MEASUREEDIT_REPORTCONFIRM_Q01_4";
        /// <summary>保存して報告書編集へ遷移するか確認</summary>
        public const string CONFIRM_SAVE_EDIT_DATA304 = "MEASUREEDIT_SAVEREPORTCONFIRM_Q01_3";
        /// <summary>保存完了</summary>
        public const string INFO_SAVE_COMP = "MEASUREEDIT_SAVE_I01_1";
        /// <summary>保存確認</summary>
        public const string CONFIRM_SAVE_EDIT_DATA = "MEASUREEDIT_SAVECONFIRM_Q01_4";
        /// <summary>編集破棄確認</summary>
        public const string CONFIRM_BACK_EDIT_DATA = "MEASUREEDIT_BACKCONFIRM_Q01_4";

        #endregion
        #region 検知器通信（005）

        /// <summary>
        /// 測定キーの日時書式
        /// </summary>
        public const string DateKeyFormat = "yyyyMMddHHmmss";

        #endregion

    }
}
