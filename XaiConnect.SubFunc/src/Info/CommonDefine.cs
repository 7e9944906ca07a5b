namespace PeltaLio.XaiConnect.SubFunc.Class.Info
{
    /// <summary>
    /// 検知器通信の共通定義
    /// </summary>
    public class CommonDefine
    {
        #region プロファイル

        /// <summary>
        /// プロファイルキーの接頭文字（後に検知器製造番号）
        /// </summary>
        public const string SENSORMANAGERPROFILEPREFIX = "P_";

        #endregion
    }
}
