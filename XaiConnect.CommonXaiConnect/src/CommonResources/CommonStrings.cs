using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.CommonResources {

    /// <summary>
    /// Top画面の表示文字列とメッセージID。固定の文字列は静的メンバー、
    /// メッセージIDはAppInfo.CommonStringsのインスタンスメンバーとして持つ。
    /// </summary>
    public class CommonStrings {

        #region 表示文字列
        /// <summary>バージョン表示の前に付けるアプリケーション名</summary>
        public const string ApplicationName = CommonConst.appShowName + " Ver.";
        /// <summary>空文字</summary>
        public const string WORD_EMPTY = "";
        /// <summary>測定器読み取り中のプログレス表示</summary>
        public const string MSG_DEVICE_READ_DATA = "測定器からデータを読み取っています。";
        #endregion

        #region メッセージID
        /// <summary>COMポート未選択</summary>
        public string MSG_E_NONE_SELC_COM { get; set; } = "TOP_NONESELECTCOM_E01_1";
        /// <summary>測定開始確認</summary>
        public string MSG_I_NORMAL_CONFIRM_MEASURE_START { get; set; } = "TOP_CONFIRMMEASURESTART_Q01_4";
        /// <summary>取り込み失敗</summary>
        public string MSG_E_HAS_FALED_IMPORT { get; set; } = "TOP_IMPORTFAILED_E01_1";
        /// <summary>取り込み完了</summary>
        public string MSG_I_NORMAL_SUCCESS_LOAD_MEASURE { get; set; } = "TOP_LOADMEASURESUCCESS_I01_1";
        /// <summary>サーバ情報未設定</summary>
        public string MSG_E_SETTING_SERVER { get; set; } = "TOP_SETTINGSERVER_E01_1";
        /// <summary>新バージョンの案内</summary>
        public string MSG_I_RECEIVE_NEW_VER { get; set; } = "TOP_RECEIVENEWVER_Q01_4";
        /// <summary>読み取りログの行区切り</summary>
        public string LOG_NEW_LINE { get; set; } = "\r\n";
        #endregion
    }
}
