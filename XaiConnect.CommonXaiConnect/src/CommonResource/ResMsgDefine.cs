namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.CommonResource
{
    /// <summary>
    /// 検知器の設定に関するメッセージID
    /// </summary>
    public class ResMsgDefine
    {
        /// <summary>
        /// 検知器の機種に関するメッセージID
        /// </summary>
        public class MANSetDefine
        {
            #region メッセージID

            /// <summary>
            /// 測定データの形式が定まらない検知器の種別
            /// </summary>
            public const string PMessage_Command_Error2 = "COMU_DETECTORTYPE_E01_1";

            #endregion
        }
    }
}
