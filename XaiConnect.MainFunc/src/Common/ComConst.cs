namespace PeltaLio.XaiConnect.MainFunc.Class {

    /// <summary>
    /// 計測データ結合画面の定数
    /// </summary>
    public class ComConst {

        /// <summary>
        /// 計測データの保存に関わる定数
        /// </summary>
        public class SAVDATA {

            /// <summary>ログに書く機能名（707計測データの結合）</summary>
            public const string TargetMeasure707 = "MeasureJoin";
        }
    }
}
