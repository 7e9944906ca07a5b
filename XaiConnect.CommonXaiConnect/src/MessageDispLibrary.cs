/*
 * Shows resource-backed messages in a WPF message box and reports which button the user pressed.
 * ShowMessage gets the icon and buttons from the underscore-separated message ID through
 * GetMsgBaseInfo, then builds the text through GetShowMessage. GetShowMessage looks up the
 * resource string, turns the newline placeholder into carriage returns and applies positional
 * substitutions. The only state is the owner window given at construction; when it is not null,
 * the box is shown with that window as its owner. GetMessage is public, so other classes can reuse
 * the plain resource lookup.
 */
using System;
using System.Text;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using System.Windows;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class
{
    /// <summary>
    /// メッセージ表示ライブラリクラス
    /// </summary>
    public class MessageDispLibrary
    {
        /// <summary>親ウィンドウ</summary>
        private Window OwnerWin;

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="owner">親ウィンドウ</param>
        public MessageDispLibrary(Window owner)
        {
            // Null is accepted, and ShowMessage then shows the box without an owner.
            OwnerWin = owner;
        }

        #endregion

        #region メッセージ表示

        /// <summary>
        /// メッセージ表示
        /// </summary>
        /// <param name="msgDispInfo">メッセージ表示用情報</param>
        /// <returns>フォームの実行結果</returns>
        public CommonEnum.FrmResults ShowMessage(MessageDispInfo msgDispInfo)
        {
            string MessageContents = string.Empty;
            string DispMessage = string.Empty;
            string DebugInfoExceptMessage = string.Empty;

            /// ベースメッセージを取得
            MessageBaseInfo msgBase = GetMsgBaseInfo(msgDispInfo.MessageId);

            /// 表示するメッセージを取得
            MessageContents = GetShowMessage(msgDispInfo);

            /// 例外がある場合はメッセージを取得
            if (msgDispInfo.Excep != null)
            {
                // Exception message and stack trace are joined by a bare carriage return, the same
                // break GetShowMessage puts into the text.
                DebugInfoExceptMessage = msgDispInfo.Excep.Message + "\r" + msgDispInfo.Excep.StackTrace;
            }

            /// メッセージの取得
            DispMessage = msgDispInfo.MessageId + "\t" + MessageContents + "\t" + DebugInfoExceptMessage;

            /// メッセージの表示
            MessageBoxResult MesRes;
            // The shown text is ID, tab, message, tab, exception details, so the second tab is
            // present even when there is no exception.
            if (OwnerWin != null)
            {
                MesRes = MessageBox.Show(OwnerWin, DispMessage,
                                         GlobalDefine.ApplicationName,
                                         msgBase.Button,
                                         msgBase.Icon);
            }
            else
            {
                MesRes = MessageBox.Show(DispMessage,
                                         GlobalDefine.ApplicationName,
                                         msgBase.Button,
                                         msgBase.Icon);
            }

            /// ボタンの結果を戻す
            if (MesRes == MessageBoxResult.OK || MesRes == MessageBoxResult.Yes)
            { return CommonEnum.FrmResults.Ok; }
            else if (MesRes == MessageBoxResult.No)
            { return CommonEnum.FrmResults.No; }
            else if (MesRes == MessageBoxResult.Cancel)
            { return CommonEnum.FrmResults.Cancel; }
            // Any result not matched above, including MessageBoxResult.None, becomes
            // FrmResults.None.
            return CommonEnum.FrmResults.None;
        }

        /// <summary>
        /// ベースメッセージ情報取得
        /// </summary>
        /// <param name="msgId">メッセージＩＤ</param>
        /// <returns>ベースメッセージ情報</returns>
        public MessageBaseInfo GetMsgBaseInfo(string msgId)
        {
            MessageBaseInfo msgBaseInfo = new MessageBaseInfo();

            // The ID needs at least four underscore-separated parts, or the indexing below throws
            // IndexOutOfRangeException. For example, X_Y_W_3 gives part 2 "W", an exclamation
            // icon, and part 3 "3", Yes/No/Cancel buttons.
            string[] temp = msgId.Split('_');

            msgBaseInfo.Kind = temp[2];
            msgBaseInfo.Icon = GetIcon(temp[2]);
            msgBaseInfo.Button = GetButton(temp[3]);
            // GetString returns null when no resource has this key, so Sentense can be null.
            string MessageContents = XaiConnect.Resource.Message.ResourceManager.GetString(msgId);
            msgBaseInfo.Sentense = MessageContents;

            return msgBaseInfo;
        }

        /// <summary>
        /// 表示するメッセージを取得
        /// </summary>
        /// <param name="msgDispInfo">メッセージ表示用情報</param>
        public string GetShowMessage(MessageDispInfo msgDispInfo)
        {
            // GetMessage returns null for an unknown ID, and the newline replacement below then
            // throws NullReferenceException.
            string MessageContents = string.Empty;

            /// メッセージを取得
            MessageContents = GetMessage(msgDispInfo.MessageId);

            /// 改行コードを入れる
            MessageContents = MessageContents.Replace(GlobalDefine.TemplateParam.NewLine, "\r");

            /// 変換情報がある場合は変換する
            if (msgDispInfo.BeforeString.Length > 0 && msgDispInfo.AfterString.Length > 0)
            {

                /// 変換変数
                string[] BeforeValue = msgDispInfo.BeforeString.Split(msgDispInfo.Separator);
                // Both strings are split on the same separator and paired by position.
                string[] AfterValue = msgDispInfo.AfterString.Split(msgDispInfo.Separator);

                /// 配列数の確認
                if (BeforeValue.Length != AfterValue.Length)
                {
                    // A count mismatch is rejected before any replacement, so no partly
                    // substituted text is returned.
                    throw new ArgumentException("メッセージ置き換え用変数の配列数が一致しません。");
                }
                else
                {
                    // Replacements run in order on the accumulated text, so a later pair can match
                    // text an earlier pair inserted. For example, before "{0},{1}" and after "a,b"
                    // with separator ',' turn "{0} of {1}" into "a of b".
                    for (int i = 0; i < BeforeValue.Length; i++)
                    {
                        /// 置き換え
                        MessageContents = MessageContents.Replace(BeforeValue[i], AfterValue[i]);
                    }
                }
            }

            return MessageContents;
        }

        /// <summary>
        /// メッセージを取得
        /// </summary>
        /// <param name="msgId">メッセージＩＤ</param>
        /// <returns>メッセージ</returns>
        public string GetMessage(string msgId)
        {
            return XaiConnect.Resource.Message.ResourceManager.GetString(msgId);
        }

        /// <summary>
        /// 表示ボタンを取得
        /// </summary>
        /// <param name="msgKind">メッセージ種別</param>
        /// <returns>表示ボタン</returns>
        private MessageBoxButton GetButton(string msgKind)
        {
            MessageBoxButton msgButton = MessageBoxButton.OK;

            // A missing button part falls back to a single OK button.
            if (string.IsNullOrEmpty(msgKind))
            { return msgButton; }

            // Only the first character counts, so "2" and "25" both give OK/Cancel, and unknown
            // characters give OK.
            string type = msgKind.Substring(0, 1);

            switch (type)
            {
                case "1":
                    msgButton = MessageBoxButton.OK;
                    break;
                case "2":
                    msgButton = MessageBoxButton.OKCancel;
                    break;
                case "3":
                    msgButton = MessageBoxButton.YesNoCancel;
                    break;
                case "4":
                    msgButton = MessageBoxButton.YesNo;
                    break;
                default:
                    msgButton = MessageBoxButton.OK;
                    break;
            }

            return msgButton;
        }

        /// <summary>
        /// アイコンを取得
        /// </summary>
        /// <param name="msgKind">メッセージ種別</param>
        /// <returns>アイコン</returns>
        private MessageBoxImage GetIcon(string msgKind)
        {
            MessageBoxImage msgIcon = MessageBoxImage.None;

            // A missing kind shows the Hand icon, while an unrecognised first character shows no
            // icon.
            if (string.IsNullOrEmpty(msgKind))
            { return MessageBoxImage.Hand; }

            string type = msgKind.Substring(0, 1);

            switch (type)
            {
                case "Q":
                    msgIcon = MessageBoxImage.Question;
                    break;
                // In the MessageBoxImage enum, Asterisk is the same value as Information,
                // Exclamation as Warning and Hand as Error.
                case "I":
                    msgIcon = MessageBoxImage.Asterisk;
                    break;
                case "W":
                    msgIcon = MessageBoxImage.Exclamation;
                    break;
                case "E":
                    msgIcon = MessageBoxImage.Hand;
                    break;
                default:
                    msgIcon = MessageBoxImage.None;
                    break;
            }

            return msgIcon;
        }
        #endregion
    }
}
