namespace PeltaLio.XaiConnect.MainFunc.Class {

    /// <summary>
    /// 計測データ結合画面の定数（地図ページ、スクリプト関数名、メッセージID、地図データの書式）
    /// </summary>
    public class CommonConstants {

        /// <summary>地図ページ（MappingDef.LINEINFOHTML）</summary>
        public const string LineInfoHtml = "lineinfo.html";
        /// <summary>ラインを描くスクリプト関数名</summary>
        public const string InitializeTipMapScript = "initializeTipMap";
        /// <summary>ラインを消すスクリプト関数名</summary>
        public const string ClearTipMapScript = "clearTipMap";
        /// <summary>地図で選ばれたキーのプロパティ名</summary>
        public const string SelectKeyPropertyName = "StrSelectKey";
        /// <summary>結合する計測データが選ばれていない</summary>
        public const string NoSelectionMessageId = "MEASUREJOIN_NOSELECT_W01_1";
        /// <summary>結合の確認</summary>
        public const string JoinConfirmMessageId = "MEASUREJOIN_CONFIRM_Q01_4";
        /// <summary>結合の完了</summary>
        public const string JoinCompletedMessageId = "MEASUREJOIN_COMPLETE_I01_1";
        /// <summary>結合線のキー</summary>
        public const string JoinLineKey = "join";
        /// <summary>地図データの区切り</summary>
        public const string DataBorder = ",";
        /// <summary>地図データの開始</summary>
        public const string NodeBegin = "{";
        /// <summary>地図データの項目（経度, 緯度, キー, 地点番号）</summary>
        public const string NodeMapData = "\"lon\":{0},\"lat\":{1},\"key\":\"{2}\",\"no\":\"{3}\"";
        /// <summary>地図データの終了</summary>
        public const string NodeEnd = "}";
    }
}
