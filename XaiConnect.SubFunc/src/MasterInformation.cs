/*
 * Holds string constants for the COM port registration and application settings screens. Most of
 * them are message IDs, while the first two hold literal Japanese text. Because they are const,
 * callers in other assemblies compile the values into their own code, so changing one takes effect
 * there only after those callers are rebuilt.
 */
namespace PeltaLio.XaiConnect.SubFunc.Class
{
    /// <summary>
    /// COMポート登録画面とアプリ設定画面のメッセージID・文言です(メッセージ文は PeltaLio.XaiConnect.Resource.Message)。
    /// </summary>
    public class MasterInformation
    {
        /// <summary>
        /// This constant and the next hold display text rather than a message ID.
        /// </summary>
        public const string MESSAGE_CANT_GO_BACK = "前画面に戻れません。";                          // 例外文言
        public const string MESSAGE_CHECKER_INPUT_ERROR = "チェッカー名";                          // 入力チェック項目名
        /// <summary>
        /// This is the only ID with the COMPORTREGIST prefix; the rest share ENVSETTING.
        /// </summary>
        public const string MESSAGE_SERVER_ERROR = "COMPORTREGIST_SERVERERROR_E01_1";               // サーバ未接続
        public const string MESSAGE_CHANGE_COMPLETE = "ENVSETTING_CHANGECOMPLETE_I01_1";            // 変更完了
        public const string MESSAGE_ADD_COMPLETE = "ENVSETTING_ADDCOMPLETE_I02_1";                  // 追加完了
        public const string MESSAGE_DELETE_COMPLETE = "ENVSETTING_DELETECOMPLETE_I03_1";            // 削除完了
        public const string MESSAGE_SELECT_STAMP_LIST_ERROR = "ENVSETTING_SELECTSTAMP_E01_1";       // 変更対象未選択
        public const string MESSAGE_SELECT_STAMP_LIST_DELETE_ERROR = "ENVSETTING_SELECTSTAMPDELETE_E02_1"; // 削除対象未選択
        public const string MESSAGE_INPUT_STAMP_NAME_ERROR = "ENVSETTING_STAMPNAME_E03_1";          // 配置文字の入力誤り
        public const string MESSAGE_SAME_STAMP_NAME_ERROR = "ENVSETTING_SAMESTAMPNAME_E04_1";       // 配置文字の重複
        public const string MESSAGE_OVER_HH_STAMP_ERROR = "ENVSETTING_STAMPLENGTH_E05_1";           // 押印の文字数超過
        public const string MESSAGE_CONFIRM_DELETE_STAMP = "ENVSETTING_DELETESTAMP_Q01_4";          // 削除確認
    }
}
