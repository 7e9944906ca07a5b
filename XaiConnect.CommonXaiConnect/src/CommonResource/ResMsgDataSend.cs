namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.CommonResource
{
    /// <summary>
    /// 検知器への設定送信のメッセージID
    /// </summary>
    public class ResMsgDataSend
    {
        #region メッセージID

        /// <summary>
        /// EEPROM範囲外
        /// </summary>
        public const string MENTENotEeprom = "MENTE_NOTEEPROM_E01_1";

        /// <summary>
        /// 設定不受理
        /// </summary>
        public const string MENTENotAccept = "MENTE_NOTACCEPT_E01_1";

        #endregion
    }
}
