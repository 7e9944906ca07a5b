namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.CommonResource
{
    /// <summary>
    /// 測定データの保存キーの定義
    /// </summary>
    public class DefinitionLib
    {
        #region 測定キー

        /// <summary>
        /// 測定キーの接頭文字（後に検知器製造番号）
        /// </summary>
        public const string MeasureDirKeyYUIUGAI = "measure_";

        /// <summary>
        /// 検知器製造番号と測定キーの区切り文字
        /// </summary>
        public const string MeasureDirKeyWAKACHI = "_";

        #endregion
    }
}
