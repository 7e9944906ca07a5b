namespace PeltaLio.XaiConnect.SubFunc.Class.Info
{
    /// <summary>
    /// 測定データファイル（SDカード）取込のログ文とメッセージID
    /// </summary>
    public class InputFileStrings
    {
        #region メッセージID

        /// <summary>
        /// 読込エラー（ログの出力元名を兼ねる）
        /// </summary>
        public const string ReadErrorMessageId = "INPUTFILE_READ_E01_1";

        #endregion

        #region 取込

        /// <summary>
        /// フォルダ選択の説明
        /// </summary>
        public const string FolderDialogDescription = "測定データファイルのあるフォルダを選択してください。";

        /// <summary>
        /// 測定データファイルの検索パターン
        /// </summary>
        public const string MeasureFilePattern = "*.dat";

        #endregion

        #region ログ

        /// <summary>
        /// ログの出力元名
        /// </summary>
        public const string LogSourceName = "InputFileMeasure";

        /// <summary>
        /// 
        /// </summary>
        public const string LogFolderSelectedBefore = "測定データフォルダ「";

        /// <summary>
        /// 
        /// </summary>
        public const string LogFolderSelectedAfter = "」を選択しました。";

        /// <summary>
        /// 
        /// </summary>
        public const string LogFileReading = "測定データファイルを読み込みます：";

        /// <summary>
        /// 
        /// </summary>
        public const string LogFileRead = "測定データファイルを読み込みました。";

        /// <summary>
        /// 
        /// </summary>
        public const string LogFileAnalyzed = "測定データファイルを解析しました。";

        #endregion
    }
}
