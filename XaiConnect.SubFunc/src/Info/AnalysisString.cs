namespace PeltaLio.XaiConnect.SubFunc.Class.Info
{
    /// <summary>
    /// 送受信データ解析のログ文とメッセージID
    /// </summary>
    public class AnalysisString
    {
        #region ログ見出し

        /// <summary>
        /// 送信データの見出し
        /// </summary>
        public const string SendDataDebug = "送信データ：";

        /// <summary>
        /// 受信データ長の見出し
        /// </summary>
        public const string RecvDataResponseLength = "受信データ長：";

        /// <summary>
        /// 受信データの見出し
        /// </summary>
        public const string RecvDataResponse = "受信データ：";

        /// <summary>
        /// 受信データ展開の見出し
        /// </summary>
        public const string DataExpandStart = "受信データ展開：";

        /// <summary>
        /// 受信データ展開（赤外線）の見出し
        /// </summary>
        public const string DataExpandStartInfrared = "受信データ展開（赤外線）：";

        /// <summary>
        /// 応答データの見出し
        /// </summary>
        public const string OutputLogTitleResponse237 = "応答データ：";

        #endregion

        #region メッセージID

        /// <summary>
        /// 受信データ展開エラー
        /// </summary>
        public const string OutputErrorLogId = "COMU_RESPONSEDATA_E01_1";

        /// <summary>
        /// 受信データ区切り文字エラー
        /// </summary>
        public const string OutputLogId = "COMU_RESPONSEFRAME_E01_1";

        #endregion

        #region エラー内容

        /// <summary>
        /// 定義外の応答
        /// </summary>
        public const string ErrorResponseNotDefined = "（データ長または応答内容が定義と一致しません）";

        /// <summary>
        /// STXエラー
        /// </summary>
        public const string ErrorSOH = "（STXがありません）";

        /// <summary>
        /// チェックサムエラー
        /// </summary>
        public const string ErrorCheckSum = "（チェックサムが一致しません）";

        /// <summary>
        /// CRエラー
        /// </summary>
        public const string ErrorCR = "（CRがありません）";

        /// <summary>
        /// ETXエラー
        /// </summary>
        public const string ErrorETX = "（ETXがありません）";

        /// <summary>
        /// 赤外線識別子エラー
        /// </summary>
        public const string ErrorComTypeInfrared = "（赤外線通信の識別子がありません）";

        #endregion
    }
}
