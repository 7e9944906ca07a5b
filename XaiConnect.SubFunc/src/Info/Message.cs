namespace PeltaLio.XaiConnect.SubFunc.Class.Info
{
    /// <summary>
    /// 702測定データ解析のログ文とメッセージID
    /// </summary>
    public class Message
    {
        #region メッセージID

        /// <summary>
        /// データ長エラー
        /// </summary>
        public const string Message_E_analysisErrorLength_503 = "ANALYSIS702_LENGTH_E01_1";

        /// <summary>
        /// SUM値エラー
        /// </summary>
        public const string Message_E_analysisCheckSumError_503 = "ANALYSIS702_SUMCHECK_E01_1";

        /// <summary>
        /// レコード順序エラー
        /// </summary>
        public const string Message_E_analysisStepError_503 = "ANALYSIS702_STEP_E01_1";

        /// <summary>
        /// レコード種別エラー
        /// </summary>
        public const string Message_E_analysisErrorLengthNo_503 = "ANALYSIS702_RECORDKIND_E01_1";

        #endregion

        #region エラー内容

        /// <summary>
        /// データ長エラー
        /// </summary>
        public const string Message_D_analysisErrorLength_503 = "（記録長16の倍数ではありません）";

        /// <summary>
        /// SUM値エラー
        /// </summary>
        public const string Message_D_analysisCheckSumError_503 = "（レコードのSUM値が一致しません）";

        /// <summary>
        /// ヘッダー1順序エラー
        /// </summary>
        public const string Message_D_analysisStepError_503 = "（ヘッダー1の位置が正しくありません）";

        /// <summary>
        /// ヘッダー2順序エラー
        /// </summary>
        public const string Message_D_analysisH2StepError_503 = "（ヘッダー2の位置が正しくありません）";

        /// <summary>
        /// ヘッダー3順序エラー
        /// </summary>
        public const string Message_D_analysisH3StepError_503 = "（ヘッダー3の位置が正しくありません）";

        /// <summary>
        /// ヘッダー4順序エラー
        /// </summary>
        public const string Message_D_analysisH4StepError_503 = "（ヘッダー4の位置が正しくありません）";

        /// <summary>
        /// ヘッダー5順序エラー
        /// </summary>
        public const string Message_D_analysisH5StepError_503 = "（ヘッダー5の位置が正しくありません）";

        /// <summary>
        /// データ順序エラー
        /// </summary>
        public const string Message_D_analysisDataStepError_503 = "（データの位置が正しくありません）";

        /// <summary>
        /// フッター順序エラー
        /// </summary>
        public const string Message_D_analysisFooterStepError_503 = "（フッターの位置が正しくありません）";

        /// <summary>
        /// レコード種別エラー
        /// </summary>
        public const string Message_D_analysisErrorLengthNo_503 = "（未定義のレコード種別です）";

        /// <summary>
        /// データ内容の見出し
        /// </summary>
        public const string LogLevel_E_Analysis503 = "702測定データ：";

        #endregion

        #region 判定値

        /// <summary>
        /// 開始日時が全て0のときのキー
        /// </summary>
        public const string DateKeyError = "20000000000000";

        /// <summary>
        /// 試験日時が全て0（未実施）のときの値
        /// </summary>
        public const string DateKeyErrorYear = "";

        #endregion
    }
}
