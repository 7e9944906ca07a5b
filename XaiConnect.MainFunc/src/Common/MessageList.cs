namespace PeltaLio.XaiConnect.MainFunc.Class {

    /// <summary>
    /// 地図エクスポート画面のメッセージID
    /// </summary>
    public class MessageList {

        /// <summary>読み込めない計測データがありました</summary>
        public const string LDW_MSG_170076 = "MAPEXPORT_READERROR_W01_1";
        /// <summary>ファイルを出力しました（[DATA]にデータ名）</summary>
        public const string LDW_MSG_140001 = "MAPEXPORT_EXPORTED_I01_1";
        /// <summary>ファイルを出力できませんでした</summary>
        public const string LDW_MSG_170067 = "MAPEXPORT_EXPORTERROR_E01_1";
    }
}
