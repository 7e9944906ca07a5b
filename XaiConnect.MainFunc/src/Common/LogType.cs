namespace PeltaLio.XaiConnect.MainFunc.Class {

    /// <summary>
    /// 地図画面のログに書く機能名
    /// </summary>
    public class LogType {

        /// <summary>地図画面</summary>
        public const string All = "Map";
    }
}
