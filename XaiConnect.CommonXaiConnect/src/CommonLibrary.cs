/*
 * Bundles a message display library and a log output library so callers can report an exception, a
 * logged message or a plain log entry with one call. The constructor builds both helpers from the
 * owner window and the application info. Each public method then fills an OutputLogInfo, a
 * MessageDispInfo or both with a message ID and passes them to WriteLog and ShowMessage. Where a
 * message is both logged and shown, WriteLog runs first, so a logging failure stops the dialog
 * from appearing. For ShowMessage the log level comes from the message definition's kind.
 */
using System;
using System.Windows;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class
{
    /// <summary>
    /// 共通ライブラリ
    /// </summary>
    public class CommonLibrary
    {
        #region 変数

        /// <summary>
        /// アプリケーション情報
        /// </summary>
        private AppInfo appInfo;
        /// <summary>
        /// メッセージ表示ライブラリ
        /// </summary>
        private MessageDispLibrary messageDispLib;
        /// <summary>
        /// ログ出力ライブラリ
        /// </summary>
        private OutputLogLibrary outputLogLib;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="appInfo">アプリケーション情報</param>
        /// <param name="owner">オーナーウィンドウ</param>
        /// <param name="funcName">生成元のクラス名</param>
        public CommonLibrary(AppInfo appInfo, Window owner, String funcName = "")
        {
            // If building either helper throws, the fixed error box is shown and any field not yet
            // assigned stays null for the life of this instance.
            try
            {
                this.appInfo = appInfo;
                // メッセージ表示ライブラリ作成
                this.messageDispLib = new MessageDispLibrary(owner);

                // イベントログライブラリ作成
                this.outputLogLib = new OutputLogLibrary(this.appInfo, funcName);

            }
            catch
            {
                // MessageBox is called directly because the message library may not exist at this
                // point.
                MessageBox.Show("例外エラー表示＆ログ出力に失敗しました", "エラー", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion


        #region 例外エラー処理

        /// <summary>
        /// 例外エラーメッセージ表示とイベントログ出力
        /// </summary>
        /// <param name="excep">例外情報</param>
        public void ExecException(Exception excep, String msgId = "")
        {
            string msgId2 = msgId;
            // Any exception from logging or display is caught and replaced by the fixed error box,
            // so it does not reach the caller's own catch block.
            try
            {
                // 指定がない場合はTaskTrayExceptionエラー
                if (string.IsNullOrEmpty(msgId2))
                {
                    // An empty ID falls back to the generic exception message.
                    msgId2 = CommonConst.MSG_COMMON_EXCEPTION;
                }

                // メッセージ情報の作成
                MessageDispInfo msgDispInfo = new MessageDispInfo();
                msgDispInfo.MessageId = msgId2;

                // ログ出力情報の作成
                OutputLogInfo outputLogInfo = new OutputLogInfo();
                outputLogInfo.MessageDispLib = this.messageDispLib;
                outputLogInfo.MessageId = msgId2;
                outputLogInfo.Excep = excep;

                // Exceptions that are also shown to the user are logged at Always, while
                // ExecExceptionNoMessage uses Errorlog; how each level is filtered is up to
                // OutputLogLibrary.
                outputLogInfo.Level = OutputLogInfo.LogLevelTypes.Always;

                // ログ出力
                this.outputLogLib.WriteLog(outputLogInfo);

                // メッセージ表示
                this.messageDispLib.ShowMessage(msgDispInfo);
            }
            catch
            {
                MessageBox.Show("例外エラー表示＆ログ出力に失敗しました", "エラー", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }

        /// <summary>
        /// 例外エラーメッセージ表示はせず、イベントログ(エラー)だけ出力
        /// </summary>
        /// <param name="excep">例外情報</param>
        public void ExecExceptionNoMessage(Exception excep, String msgId = "")
        {
            // Same ID defaulting and same fallback box as ExecException, but only a log entry is
            // written; a dialog appears only if logging itself throws.
            string msgId2 = msgId;
            try
            {
                // 指定がない場合はTaskTrayExceptionエラー
                if (string.IsNullOrEmpty(msgId2))
                {
                    msgId2 = CommonConst.MSG_COMMON_EXCEPTION;
                }

                // ログ出力情報の作成
                OutputLogInfo outputLogInfo = new OutputLogInfo();
                outputLogInfo.MessageDispLib = this.messageDispLib;
                outputLogInfo.MessageId = msgId2;
                outputLogInfo.Excep = excep;

                // Errorlog rather than Always marks an exception that was not shown to the user.
                outputLogInfo.Level = OutputLogInfo.LogLevelTypes.Errorlog;

                // ログ出力
                this.outputLogLib.WriteLog(outputLogInfo);
            }
            catch
            {
                MessageBox.Show("例外エラー表示＆ログ出力に失敗しました", "エラー", MessageBoxButton.OK, MessageBoxImage.Error);
            }

        }
        #endregion

        #region ログ出力

        /// <summary>
        /// ログ出力メッセージ表示はせず、イベントログ出力
        /// </summary>
        /// <param name="outputLogInfo"></param>
        public void OutputLog(OutputLogInfo outputLogInfo)
        {

            // The caller's entry is passed on unchanged, and with no catch here any logging error
            // reaches the caller.
            this.outputLogLib.WriteLog(outputLogInfo);
        }
        #endregion

        #region ログ出力(Info)<IDとLevelでメッセージ取得>
        /// <summary>
        /// イベントログ出力とメッセージ表示
        /// </summary>
        /// <param name="msgId">メッセージID</param>
        public void OutputLogAndMessage(string msgId, OutputLogInfo.LogLevelTypes level = OutputLogInfo.LogLevelTypes.Warning)
        {
            // The default level is Warning. The log entry has no exception and no Before/After
            // strings, and the dialog receives only the ID.
            OutputLogInfo outputLogInfo = new OutputLogInfo();

            outputLogInfo.MessageDispLib = this.messageDispLib;
            outputLogInfo.Level = level;
            outputLogInfo.MessageId = msgId;

            // Logging happens before display, so the entry is written even if showing the message
            // then throws.
            this.outputLogLib.WriteLog(outputLogInfo);


            // メッセージ情報の作成
            MessageDispInfo msgDispInfo = new MessageDispInfo();
            msgDispInfo.MessageId = msgId;

            // メッセージ表示
            this.messageDispLib.ShowMessage(msgDispInfo);
        }

        #endregion

        #region デバッグログ出力

        /// <summary>
        /// デバッグログ出力
        /// </summary>
        /// <param name="outputLogInfo">ログ</param>
        public void OutputDebugLog(OutputLogInfo outputLogInfo)
        {
            // The level becomes Debug only when DebugString has text; otherwise the caller's level
            // is kept and the entry is still written.
            if (!String.IsNullOrEmpty(outputLogInfo.DebugString))
            {
                outputLogInfo.Level = OutputLogInfo.LogLevelTypes.Debug;
            }
            this.outputLogLib.WriteLog(outputLogInfo);
        }
        #endregion

        #region メッセージ表示

        /// <summary>
        /// メッセージ指定によるメッセージ表示もしくはドロップダウンメッセージ取得処理
        /// </summary>
        /// <param name="msgDispInfo">メッセージ情報</param>
        /// <returns>ダイアログボタンの結果</returns>
        public CommonEnum.FrmResults ShowMessage(MessageDispInfo msgDispInfo)
        {
            // ログ出力。レベルはMSG定義の1文字目判断
            MessageBaseInfo msgBaseInfo = this.messageDispLib.GetMsgBaseInfo(msgDispInfo.MessageId);
            // The definition is looked up first so its Kind can set the log level, and
            // Before/After strings are copied so the log entry carries the same surrounding text
            // as the dialog.
            OutputLogInfo outputLogInfo = new OutputLogInfo();
            outputLogInfo.Level = this.DecisionLogLevel(msgBaseInfo.Kind);
            outputLogInfo.MessageId = msgDispInfo.MessageId;
            outputLogInfo.BeforeString = msgDispInfo.BeforeString;
            outputLogInfo.AfterString = msgDispInfo.AfterString;
            outputLogInfo.MessageDispLib = this.messageDispLib;

            this.outputLogLib.WriteLog(outputLogInfo);

            // Returns the button the user chose, as reported by the message library; unlike the
            // exception methods there is no catch.
            return this.messageDispLib.ShowMessage(msgDispInfo);
        }
        /// <summary>
        /// メッセージ指定によるメッセージ文字列取得処理
        /// </summary>
        /// <param name="msgDispInfo">メッセージ情報</param>
        /// <returns>メッセージ文字列</returns>
        public string GetShowMessage(MessageDispInfo msgDispInfo)
        {
            // Only builds the message text; nothing is logged or shown.
            return this.messageDispLib.GetShowMessage(msgDispInfo);
        }
        #endregion

        #region プライベートメソッド

        /// <summary>
        /// ログレベル判定
        /// </summary>
        /// <param name="kind">種別(Option)</param>
        private OutputLogInfo.LogLevelTypes DecisionLogLevel(string kind)
        {
            // Always is only a starting value; every path below either returns early or overwrites
            // it.
            OutputLogInfo.LogLevelTypes level = OutputLogInfo.LogLevelTypes.Always;

            // A null or empty kind is treated as an error.
            if (string.IsNullOrEmpty(kind))
            {
                return OutputLogInfo.LogLevelTypes.Errorlog;
            }

            // 1文字目で判定
            switch (kind.Substring(0, 1))
            {
                // 情報
                case "I":
                // Only Info accepts lower case: kind "Warn" gives "W" and Warning, but "warn"
                // gives "w", falls to default and becomes Info; the same holds for "e".
                case "i":
                    level = OutputLogInfo.LogLevelTypes.Info;
                    break;
                // エラー
                case "E":
                    level = OutputLogInfo.LogLevelTypes.Errorlog;
                    break;
                // 警告
                case "W":
                    level = OutputLogInfo.LogLevelTypes.Warning;
                    break;
                // Any other first letter, including a lower-case "e" or "w", is logged as Info.
                default:
                    // その他は情報とする
                    level = OutputLogInfo.LogLevelTypes.Info;
                    break;
            }

            return level;
        }

        #endregion
    }

}
