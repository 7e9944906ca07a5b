/*
 * Holds the message ID strings the settings screen uses for its information, confirmation, error
 * and warning messages.
 */
namespace PeltaLio.XaiConnect.SubFunc.Class.Info
{
    /// <summary>
    /// 設定画面のメッセージIDです(文言は PeltaLio.XaiConnect.Resource.Message)。
    /// </summary>
    public class MessageConst
    {
        /// <summary>
        /// The constant name and the ID agree on kind and number, so I_COM003 maps to …_I03_1 and
        /// E_COM010 to …_E10_1.
        /// </summary>
        public const string I_COM003 = "SETTING_READCOMPLETE_I03_1";                // 読込完了
        public const string I_COM004 = "SETTING_NOTREAD_I04_1";                     // 未読込で保存
        /// <summary>
        /// The IDs ending in _4 are the save and read confirmations I05 and I06 and the empty-item
        /// query Q12. Every other ID ends in _1.
        /// </summary>
        public const string I_COM005 = "SETTING_SAVECONFIRM_I05_4";                 // 保存確認
        public const string I_COM006 = "SETTING_READCONFIRM_I06_4";                 // 読込確認
        public const string I_COM007 = "SETTING_SAVENOPORT_I07_1";                  // 保存時COMポート未選択
        public const string I_COM028 = "SETTING_READNOPORT_I28_1";                  // 読込時COMポート未選択
        public const string I_COM029 = "SETTING_INPUTLENGTH_I29_1";                 // 文字数不一致
        public const string I_COM035 = "SETTING_SPECIFICORDER_I35_1";               // 警報閾値の大小
        public const string I_COM036 = "SETTING_SAVECOMPLETE_I36_1";                // 保存完了
        public const string Q_COM012 = "SETTING_EMPTYITEM_Q12_4";                   // 未入力確認
        public const string E_COM003 = "SETTING_CANTGOBACK_E03_1";                  // 前画面に戻れない
        public const string E_COM009 = "SETTING_INPUTRANGE_E09_1";                  // 範囲外
        public const string E_COM010 = "SETTING_INPUTMAXLENGTH_E10_1";              // 文字数超過
        public const string W_CM_200 = "SETTING_LEDGERUPLOAD_W200_1";               // 台帳更新失敗
    }
}
