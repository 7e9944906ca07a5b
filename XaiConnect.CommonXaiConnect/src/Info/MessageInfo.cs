using System;
using System.Windows;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Info
{
    /// <summary>
    /// Definition of one message: its ID, kind and text, plus the MessageBox buttons and icon shown
    /// with it.
    /// </summary>
    public class MessageBaseInfo
    {
        /// <summary>
        /// メッセージID
        /// </summary>
        public string Id;

        /// <summary>
        /// メッセージ区分
        /// </summary>
        public string Kind;

        /// <summary>
        /// メッセージ文言
        /// </summary>
        public string Sentense;

        /// <summary>
        /// ボタン情報
        /// </summary>
        public MessageBoxButton Button;

        /// <summary>
        /// アイコン情報
        /// </summary>
        public MessageBoxImage Icon;
    }

    /// <summary>
    /// Request to show a message by ID, optionally with an exception. The before and after strings
    /// default to empty, and the separator defaults to a comma.
    /// </summary>
    public class MessageDispInfo
    {
        /// <summary>
        /// メッセージID
        /// </summary>
        public string MessageId;

        /// <summary>
        /// 例外情報
        /// </summary>
        public Exception Excep;

        /// <summary>
        /// 付加文字列(前)
        /// </summary>
        public string BeforeString = string.Empty;

        /// <summary>
        /// 付加文字列(後)
        /// </summary>
        public string AfterString = string.Empty;

        /// <summary>
        /// セパレータ
        /// </summary>
        public char Separator = ',';
    }

    /// <summary>
    /// Request to write a log entry. Level defaults to Debug, and the extra strings default to
    /// empty.
    /// </summary>
    public class OutputLogInfo
    {
        public MessageDispLibrary MessageDispLib;

        /// <summary>
        /// デバッグ用文字列
        /// </summary>
        public string DebugString = string.Empty;

        /// <summary>
        /// ログレベル情報区分
        /// </summary>
        public LogLevelTypes Level = LogLevelTypes.Debug;

        /// <summary>
        /// メッセージID
        /// </summary>
        public string MessageId;

        /// <summary>
        /// 例外情報
        /// </summary>
        public Exception Excep;

        /// <summary>
        /// 付加文字列(前)
        /// </summary>
        public string BeforeString = string.Empty;

        /// <summary>
        /// 付加文字列(後)
        /// </summary>
        public string AfterString = string.Empty;

        /// <summary>
        /// セパレータ
        /// </summary>
        public char Separator = ',';

        /// <summary>
        /// ログレベル情報区分
        /// </summary>
        public enum LogLevelTypes {
            /// <summary>
            /// The underlying values run from Always = 0 to Debug = 4. Anything that compares or
            /// stores levels by number depends on this order.
            /// </summary>
            Always,
            Errorlog,
            Warning,
            Info,
            Debug
        }
    }
}
