namespace PeltaLio.XaiConnect.CommonXaiConnect.Class
{
    /// <summary>
    /// 画面と検知器通信のメッセージID
    /// </summary>
    public class MessageId
    {
        #region 検知器通信（005）

        /// <summary>
        /// ファームウェアファイル読込エラー
        /// </summary>
        public const string IDS_LOG_FIRMWARE_READ_NG = "FIRMWARE_READ_E01_1";

        /// <summary>
        /// 応答確認エラー
        /// </summary>
        public const string IDS_LOG_COMU_CHECK_NG = "COMU_CHECK_E01_1";

        /// <summary>
        /// 実行エラー
        /// </summary>
        public const string IDS_LOG_COMU_EXE_NG = "COMU_EXE_E01_1";

        /// <summary>
        /// 処理中エラー
        /// </summary>
        public const string IDS_LOG_COMU_EXE_BUSY_NG = "COMU_BUSY_E01_1";

        /// <summary>
        /// ファームウェアサイズエラー
        /// </summary>
        public const string IDS_LOG_COMU_FIRMWARE_SIZE_NG = "FIRMWARE_SIZE_E01_1";

        /// <summary>
        /// 消去エラー
        /// </summary>
        public const string IDS_LOG_COMU_ELASE_NG = "FIRMWARE_ERASE_E01_1";

        /// <summary>
        /// 電池残量わずか
        /// </summary>
        public const string IDS_LOG_COMU_CHECK_BAT_NEAR = "COMU_BATTERYNEAR_E01_1";

        /// <summary>
        /// EEPROMデータ長エラー
        /// </summary>
        public const string IDS_LOG_EEPROM_LEN_NG = "MENTE_EEPROMLEN_E01_1";

        #endregion

        #region 地図（002）

        /// <summary>
        /// 読み込めない測定データがあった
        /// </summary>
        public const string DataReadError = "MAP_READERROR_W01_1";

        /// <summary>
        /// 地図で測定データが選ばれていない
        /// </summary>
        public const string SelectMeasure = "MAP_SELECTMEASURE_W01_1";

        #endregion
    }
}
