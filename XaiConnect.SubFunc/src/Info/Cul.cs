namespace PeltaLio.XaiConnect.SubFunc.Class.Info
{
    /// <summary>
    /// 測定データファイル（SDカード）取込のログ文とメッセージID
    /// </summary>
    public class Cul
    {
        #region メッセージID

        /// <summary>
        /// 読込エラー（ログの出力元名を兼ねる）
        /// </summary>
        public const string CLF0571 = "INPUTFILE_READ_E01_1";

        #endregion

        #region 取込

        /// <summary>
        /// フォルダ選択の説明
        /// </summary>
        public const string CLF0573 = "測定データファイルのあるフォルダを選択してください。";

        /// <summary>
        /// 測定データファイルの検索パターン
        /// </summary>
        public const string CLF0574 = "*.dat";

        #endregion

        #region ログ

        /// <summary>
        /// ログの出力元名
        /// </summary>
        public const string CLF0575 = "InputFileMeasure";

        /// <summary>
        /// 
        /// </summary>
        public const string CLF0576 = "測定データフォルダ「";

        /// <summary>
        /// 
        /// </summary>
        public const string CLF0577 = "」を選択しました。";

        /// <summary>
        /// 
        /// </summary>
        public const string CLF0578 = "測定データファイルを読み込みます：";

        /// <summary>
        /// 
        /// </summary>
        public const string CLF0579 = "測定データファイルを読み込みました。";

        /// <summary>
        /// 
        /// </summary>
        public const string CLF0580 = "測定データファイルを解析しました。";

        #endregion
    }
}
