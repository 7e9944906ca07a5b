namespace PeltaLio.XaiConnect.MainFunc.Class {

    /// <summary>
    /// 計測データ結合画面の定数（地図ページ、スクリプト関数名、メッセージID、地図データの書式）
    /// </summary>
    public class CommonConstants {

        /// <summary>地図ページ（MappingDef.LINEINFOHTML）</summary>
        public const string Const_106 = "lineinfo.html";
        /// <summary>ラインを描くスクリプト関数名</summary>
        public const string Const_107 = "initializeTipMap";
        /// <summary>ラインを消すスクリプト関数名</summary>
        public const string Const_108 = "clearTipMap";
        /// <summary>地図で選ばれたキーのプロパティ名</summary>
        public const string Const_109 = "StrSelectKey";
        /// <summary>結合する計測データが選ばれていない</summary>
        public const string Const_510 = "MEASUREJOIN_NOSELECT_W01_1";
        /// <summary>結合の確認</summary>
        public const string Const_519 = "MEASUREJOIN_CONFIRM_Q01_4";
        /// <summary>結合の完了</summary>
        public const string Const_511 = "MEASUREJOIN_COMPLETE_I01_1";
        /// <summary>結合線のキー</summary>
        public const string Const_512 = "join";
        /// <summary>地図データの区切り</summary>
        public const string Const_513 = ",";
        /// <summary>地図データの開始</summary>
        public const string Const_514 = "{";
        /// <summary>地図データの項目（経度, 緯度, キー, 地点番号）</summary>
        public const string Const_515 = "\"lon\":{0},\"lat\":{1},\"key\":\"{2}\",\"no\":\"{3}\"";
        /// <summary>地図データの終了</summary>
        public const string Const_516 = "}";
    }
}
