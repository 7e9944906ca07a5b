namespace PeltaLio.MainFunc.Resources
{
    /// <summary>
    /// 計測編集(333)のメッセージID・文言定義
    /// </summary>
    public class MessageId
    {
        #region 計測編集(333)

        /// <summary>画面名</summary>
        public const string MeasureEdit333_Title = "MeasureEdit333";
        /// <summary>測定データ読込エラー</summary>
        public const string MainFunc_Common_Load_Error = "MEASUREEDIT_LOADERROR_E01_1";
        /// <summary>測定情報読込エラー</summary>
        public const string MenuMeasure_ResisterError = "測定情報を読み込めませんでした。";
        /// <summary>項目名：コメント</summary>
        public const string File_Number_Measure = "コメント";
        /// <summary>保存してCSV出力するか確認</summary>
        public const string Measure_MeasureDataDownload_Update = "MEASUREEDIT_SAVECSVCONFIRM_Q01_3";
        /// <summary>CSVファイルのフィルター</summary>
        public const string MenuBase_GraphCsvFilter = "CSVファイル (*.csv)|*.csv";
        /// <summary>CSV出力失敗</summary>
        public const string File_WriteError = "MEASUREEDIT_CSVWRITE_E01_1";
        /// <summary>ファイル保存完了</summary>
        public const string File_WriteComplete = "MEASUREEDIT_FILESAVED_I01_1";
        /// <summary>置換語：CSVファイル</summary>
        public const string File_File_Csv_Data = "CSVファイル";
        /// <summary>置換後：指定したフォルダのCSVファイル</summary>
        public const string Common_Word_Save = "指定したフォルダにCSVファイル";
        /// <summary>保存してメール送信するか確認</summary>
        public const string Measure_MeasureDataSend_Update = "MEASUREEDIT_SAVESENDCONFIRM_Q01_3";
        /// <summary>メール送信確認</summary>
        public const string Measure_MeasureDataSend = "MEASUREEDIT_SENDCONFIRM_Q01_4";
        /// <summary>メール送信失敗</summary>
        public const string File_SendError = "MEASUREEDIT_SENDMAIL_E01_1";
        /// <summary>メール送信完了</summary>
        public const string File_SendComplete = "MEASUREEDIT_SENDMAIL_I01_1";
        /// <summary>削除確認</summary>
        public const string File_DeleteConfirm = "MEASUREEDIT_DELETECONFIRM_Q01_4";
        /// <summary>削除完了</summary>
        public const string Measure_MeasureDataDelete_End = "MEASUREEDIT_DELETE_I01_1";
        /// <summary>報告書編集へ遷移確認</summary>
        public const string Measure_GotoReportEdit = "MEASUREEDIT_REPORTCONFIRM_Q01_4";
        /// <summary>保存して報告書編集へ遷移するか確認</summary>
        public const string Measure_MeasureDataReportEdit_Update = "MEASUREEDIT_SAVEREPORTCONFIRM_Q01_3";
        /// <summary>保存完了</summary>
        public const string Measure_MeasureData_Transition = "MEASUREEDIT_SAVE_I01_1";
        /// <summary>保存確認</summary>
        public const string File_SaveConfirm_Measure = "MEASUREEDIT_SAVECONFIRM_Q01_4";
        /// <summary>編集破棄確認</summary>
        public const string File_SaveConfirm_Back = "MEASUREEDIT_BACKCONFIRM_Q01_4";
        /// <summary>警報日時の形式</summary>
        public const string Common_DateTime_Format = "yyyy/MM/dd HH:mm:ss";

        #endregion
    }
}
