namespace PeltaLio.XaiConnect.MainFunc.Class {

    /// <summary>
    /// 地図画面の経過時間フラグを表示・非表示にするスクリプト関数名
    /// </summary>
    public class FlagInfo {

        /// <summary>フラグを表示する</summary>
        public const string Show = "showFlag";
        /// <summary>フラグを隠す</summary>
        public const string Hide = "hideFlag";
    }
}
