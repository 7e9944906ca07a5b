namespace PeltaLio.XaiConnect.SubFunc.Class
{
    /// <summary>
    /// 検知器の応答のエラーコード（0はエラーなし）
    /// </summary>
    public enum AnalysisError
    {
        /// <summary>
        /// 否定応答（EEPROM応答の共通エラー1と同じ）
        /// </summary>
        NgNak = 1,
        /// <summary>
        /// 処理中
        /// </summary>
        NgBusy = 2,
        /// <summary>
        /// 書き込み失敗
        /// </summary>
        NgFace = 3,
        /// <summary>
        /// 検証失敗
        /// </summary>
        NgVerify = 4,
        /// <summary>
        /// EEPROMアドレス範囲外（EEPROM応答のエラー2と同じ）
        /// </summary>
        NgEepromLen = 2,
        /// <summary>
        /// 電池残量わずか（有線の電池残量エラーフラグ1と同じ）
        /// </summary>
        NgBatteryNearEnd = 1,
    }
}
