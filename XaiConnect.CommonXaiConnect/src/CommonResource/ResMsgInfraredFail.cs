namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.CommonResource
{
    /// <summary>
    /// 赤外線通信のメッセージID
    /// </summary>
    public class ResMsgInfraredFail
    {
        #region メッセージID

        /// <summary>
        /// 赤外線保存エラー
        /// </summary>
        public const string InfraredFailError = "COMU_INFRARED_E01_1";

        #endregion
    }
}
