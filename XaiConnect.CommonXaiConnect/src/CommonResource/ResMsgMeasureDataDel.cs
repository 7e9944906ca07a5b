namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.CommonResource
{
    /// <summary>
    /// 検知器の測定データ削除のメッセージID
    /// </summary>
    public class ResMsgMeasureDataDel
    {
        #region メッセージID

        /// <summary>
        /// 削除エラー
        /// </summary>
        public const string DataDelError = "MEASURE_DATADEL_E01_1";

        #endregion
    }
}
