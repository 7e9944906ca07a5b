namespace PeltaLio.XaiConnect.SubFunc.Class.Info
{
    /// <summary>
    /// 707測定データ解析のログ文とメッセージID
    /// </summary>
    public class ReceiveMessage
    {
        #region メッセージID

        /// <summary>
        /// データ長エラー
        /// </summary>
        public const string E_analysisErrorLength = "ANALYSIS707_LENGTH_E01_1";

        /// <summary>
        /// SUM値エラー
        /// </summary>
        public const string E_analysisCheckSumError = "ANALYSIS707_SUMCHECK_E01_1";

        /// <summary>
        /// レコード順序エラー
        /// </summary>
        public const string E_analysisStepError = "ANALYSIS707_STEP_E01_1";

        /// <summary>
        /// レコード種別エラー
        /// </summary>
        public const string E_analysisErrorLengthNo = "ANALYSIS707_RECORDKIND_E01_1";

        /// <summary>
        /// 測定取込エラー
        /// </summary>
        public const string E_analysisPackets = "ANALYSIS707_PACKETS_W01_1";

        #endregion

        #region エラー内容

        /// <summary>
        /// データ長エラー
        /// </summary>
        public const string D_analysisErrorLength = "（記録長23の倍数ではありません）";

        /// <summary>
        /// SUM値エラー
        /// </summary>
        public const string D_analysisCheckSumError = "（レコードのSUM値が一致しません）";

        /// <summary>
        /// ヘッダー2順序エラー
        /// </summary>
        public const string D_analysisH2StepError = "（ヘッダー2の位置が正しくありません）";

        /// <summary>
        /// データ順序エラー
        /// </summary>
        public const string D_analysisDataStepError = "（データの位置が正しくありません）";

        /// <summary>
        /// レコード種別エラー
        /// </summary>
        public const string D_analysisErrorLengthNo = "（未定義のレコード種別です）";

        /// <summary>
        /// 日時なし
        /// </summary>
        public const string Data707_PacketDateGetErr = "（開始日時も終了日時もありません）";

        /// <summary>
        /// データなし
        /// </summary>
        public const string Data707_PacketEmpty = "（データがありません）";

        /// <summary>
        /// データ内容の見出し
        /// </summary>
        public const string LogLevel_E_Analysis707 = "707測定データ：";

        #endregion
    }
}
