/*
 * Collects fixed strings for the 707 report edit screen: two message IDs, the exception text, and
 * three map script function names.
 */
namespace PeltaLio.XaiConnect.MainFunc.Class.Common {

    /// <summary>
    /// 報告書編集（707）画面の文字（メッセージID、例外文言、地図のスクリプト関数名）
    /// </summary>
    public class Literal {

        public const string MAIN45 = "REPORTEDIT707_SYSTEMERROR_E01_1";    // システムエラー
        public const string MAIN29 = "REPORTEDIT707_MAILSERVER_E01_1";     // メールサーバーに接続できません
        /// <summary>
        /// Same text as ErrDef.getMsgErr0001, so change both together to keep the wording the same.
        /// </summary>
        public const string MAIN8 = "前の画面に戻れません。";                // 例外文言
        /// <summary>
        /// These three must match function names in the map page's script. The compiler does not
        /// check them.
        /// </summary>
        public const string MAIN47 = "startArea";                          // 地図：領域指定
        public const string MAIN48 = "evacuateMap";                        // 地図：待避
        public const string MAIN60 = "changeZoom";                         // 地図：ズームレベル変更
    }
}
