namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.CommonResource
{
    /// <summary>
    /// メンテナンス画面の表示書式
    /// </summary>
    public class ResMainWindow
    {
        #region 日付

        /// <summary>
        /// 年（下2桁）/月/日の書式（前に CommonConst.prefixYear）
        /// </summary>
        public const string CalDateFormat = "{0:00}/{1:00}/{2:00}";

        #endregion
    }
}
