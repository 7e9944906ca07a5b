namespace PeltaLio.XaiConnect.MainFunc.Class {

    /// <summary>
    /// 画面の例外文言
    /// </summary>
    public class ErrDef {

        /// <summary>
        /// 前の画面に戻れないときの例外文言を返す
        /// </summary>
        public static string getMsgErr0001() {
            return "前の画面に戻れません。";
        }
    }
}
