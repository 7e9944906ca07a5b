namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.CommonResource
{
    /// <summary>
    /// 検知器通信の共通エラーのメッセージID
    /// </summary>
    public class ResMsgCommonError
    {
        #region メッセージID

        /// <summary>
        /// 通信エラー
        /// </summary>
        public const string CommunicationError = "COMU_COMMUNICATION_E01_1";

        /// <summary>
        /// 処理エラー
        /// </summary>
        public const string CommonError = "COMU_COMMON_E01_1";

        #endregion
    }
}
