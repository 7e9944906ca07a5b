namespace PeltaLio.XaiConnect.CommonXaiConnect.Class {

    /// <summary>
    /// Constants the screens of several parts share: message ids, texts and formats.
    /// </summary>
    public class Consts {

        #region 検知器通信（005）

        /// <summary>
        /// 測定キーの日時書式
        /// </summary>
        public const string DateKeyFormat = "yyyyMMddHHmmss";

        #endregion

    }
}
