/*
 * Returns fixed message ids and one exception text for the report edit screen through instance
 * methods, so callers create a Message object first.
 */
namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Item {

    /// <summary>
    /// 報告書編集画面のメッセージIDと例外文言
    /// </summary>
    public class Message {

        /// <summary>
        /// システムエラーのメッセージID
        /// </summary>
        public string GetSystemErrorMessage() {
            return "REPORTEDIT_SYSTEMERROR_E01_1";
        }

        /// <summary>
        /// 前の画面に戻れないときの例外文言
        /// </summary>
        public string GetPreviousBack() {
            // Returns a plain sentence rather than a resource key, so it is used as it stands and
            // not looked up.
            return "前の画面に戻れません。";
        }

        /// <summary>
        /// 画面の移動に失敗したときのメッセージID
        /// </summary>
        public string GetBrowserError() {
            return "REPORTEDIT_BROWSERERROR_E01_1";
        }
    }
}
