/*
 * Appends timestamped lines to a per-function log file under the configured log folder, filtered
 * by the configured log level. WriteDebugLog sets entries that carry a debug string to debug level
 * and passes them to WriteLog, which does all its work under an instance lock. WriteLog resolves
 * message IDs through the MessageDispLibrary carried by each entry and adds exception details.
 * Every failure inside WriteLog, from folder creation to the file write, is caught, so WriteLog
 * does not throw to its caller.
 */
using System;
using System.Text;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using System.IO;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class
{
    /// <summary>
    /// The function name chooses the log file, so instances with different names write to different
    /// files.
    /// </summary>
    public class OutputLogLibrary
    {
        /// <summary>アプリケーション情報</summary>
        private PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo.AppInfo AppInfo;

        /// <summary>関数名</summary>
        private string _funcName;

        /// <summary>出力ログ関数名プロパティ</summary>
        public string FuncName
        {
            set { _funcName = value; }
            get { return _funcName; }
        }

        /// <summary>タブ</summary>
        private const string TAB = "\t";

        /// <summary>メッセージＩＤNull用定数</summary>
        private const string NULL_MSG_ID = "NullMsgId";

        /// <summary>ログ出力に使用するロックオブジェクト</summary>
        private readonly object LockObj = new object();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="app">アプリケーション情報クラス</param>
        /// <param name="funcName">関数名</param>
        public OutputLogLibrary(AppInfo app, string funcName = "")
        {
            // The application info is required because WriteLog reads the folder, level and
            // file-name settings from it on every call.
            if (app == null) { throw new ArgumentNullException(
                XaiConnect.Resource.Message.NullArgError
                ); }

            AppInfo = app;
            // The default empty name gives a file name that starts with an underscore.
            this.FuncName = funcName;
        }

        #region ログ出力

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="outputLogInfo">ログ出力情報クラス</param>
        public void WriteDebugLog(OutputLogInfo outputLogInfo)
        {
            /// デバッグメッセージがあれば、デバッグログ
            if (string.IsNullOrEmpty(outputLogInfo.DebugString) == false)
            { outputLogInfo.Level = OutputLogInfo.LogLevelTypes.Debug; }

            // Entries without a debug string keep the level the caller set.
            this.WriteLog(outputLogInfo);
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="outputLogInfo">ログ出力情報クラス</param>
        public void WriteLog(PeltaLio.XaiConnect.CommonXaiConnect.Class.Info.OutputLogInfo outputLogInfo)
        {
            // The lock is an instance field, so it orders only writes made through this object.
            lock (LockObj)
            {
                // An entry is written only when its level's numeric value does not exceed
                // OutputLogLevel; with OutputLogLevel 2, an entry whose level value is 3 is
                // dropped. An empty or invalid folder path makes the directory or path handling
                // throw, and the outer catch drops the entry.
                try
                {
                    /// ログフォルダを取得
                    string LogFolder = AppInfo.TerminalConfigInfo.LogFolderPath;

                    /// ログレベル
                    if (AppInfo.AppConfigInfo.OutputLogLevel < (int)outputLogInfo.Level)
                    { return; }

                    /// ログフォルダがなければ作成
                    if (Directory.Exists(LogFolder) == false) { Directory.CreateDirectory(LogFolder); }

                    /// ファイル名作成
                    string FileName = string.Format("{0}_{1}.log",
                                             this.FuncName,
                                             AppInfo.TerminalConfigInfo.OutputLogVariableName);

                    /// フォルダ名の後に￥が無ければつける
                    if (LogFolder.Substring(LogFolder.Length - 1, 1).Equals(@"\") != true)
                    {
                        LogFolder = LogFolder + @"\";
                        // The corrected path is written back to the shared terminal settings, so
                        // later calls find the separator already present.
                        AppInfo.TerminalConfigInfo.LogFolderPath = LogFolder;
                    }

                    /// パスを作成
                    string FilePath = LogFolder + FileName;

                    /// ログの内容
                    string LogContent = string.Empty;

                    /// メッセージの取得
                    string Message = string.Empty;

                    if (string.IsNullOrEmpty(outputLogInfo.MessageId) == false)
                    {
                        // A message ID takes priority over a debug string; a substitution count
                        // mismatch in GetShowMessage throws here and drops the whole entry.
                        Message = outputLogInfo.MessageId + TAB + this.GetShowMessage(outputLogInfo);
                    }
                    else if (string.IsNullOrEmpty(outputLogInfo.DebugString) == false)
                    {
                        Message = outputLogInfo.DebugString;
                    }
                    /// メッセージ無し
                    else
                    {
                        // MessageId is null or empty in this branch, so the line holds only a tab
                        // and the placeholder text.
                        Message = outputLogInfo.MessageId + TAB + NULL_MSG_ID;
                    }

                    /// 例外があれば追加
                    if (outputLogInfo.Excep != null)
                    { Message = Message + "\r" + outputLogInfo.Excep.Message + "\r" + outputLogInfo.Excep.StackTrace; }

                    /// ログの内容作成
                    LogContent = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") +
                                TAB + outputLogInfo.Level +
                                TAB + Message;

                    /// ファイルへ書き込み
                    StreamWriter stream1 = null;
                    // Write failures are caught separately so the finally block still closes the
                    // file.
                    try
                    {
                        // The file is opened in append mode for each entry and closed right after
                        // the single line is written.
                        stream1 = new StreamWriter(FilePath, true, System.Text.Encoding.GetEncoding("UTF-8"));
                        stream1.WriteLine(LogContent);
                    }
                    catch { }
                    finally
                    {
                        if (stream1 != null)
                        {
                            stream1.Close();
                            stream1.Dispose();
                        }
                    }
                }
                catch
                { return; }
            }
        }

        /// <summary>
        /// 表示するメッセージを取得
        /// </summary>
        /// <param name="outputLogInfo">ログ出力情報クラス</param>
        private string GetShowMessage(OutputLogInfo outputLogInfo)
        {
            // Unlike the display version, the newline placeholder is not replaced, and the lookup
            // goes through the MessageDispLibrary held by the entry, which must be set whenever
            // MessageId is.
            string MessageContents = string.Empty;

            /// メッセージを取得 
            MessageContents = outputLogInfo.MessageDispLib.GetMessage(outputLogInfo.MessageId);

            /// 変換情報がある場合は変換する
            if (outputLogInfo.BeforeString.Length > 0 && outputLogInfo.AfterString.Length > 0)
            {

                /// 変換変数
                string[] BeforeValue = outputLogInfo.BeforeString.Split(outputLogInfo.Separator);
                string[] AfterValue = outputLogInfo.AfterString.Split(outputLogInfo.Separator);

                /// 配列数の確認
                if (BeforeValue.Length != AfterValue.Length)
                {
                    throw new ArgumentException("メッセージ置き換え用変数の配列数が一致しません。");
                }
                else
                {
                    // Pairs are applied in order on the accumulated text, so a later pair can
                    // match text an earlier one inserted.
                    for (int i = 0; i < BeforeValue.Length; i++)
                    {
                        /// 置き換え
                        MessageContents = MessageContents.Replace(BeforeValue[i], AfterValue[i]);
                    }
                }
            }

            return MessageContents;
        }

        #endregion
    }
}
