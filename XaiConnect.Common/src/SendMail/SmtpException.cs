using System;

namespace PeltaLio.XaiConnect.Common.Class.SendMail
{
    /// <summary>
    /// Smtpクラスから送出される例外を表す。
    /// </summary>
    public class SmtpException : Exception
    {
        /// <summary>
        /// SmtpExceptionクラスの新しいインスタンスを初期化する。
        /// </summary>
        public SmtpException()
        {
        }

        /// <summary>
        /// SmtpExceptionクラスの新しいインスタンスを初期化する。<br/>
        /// </summary>
        /// <param name="message">SMTPサーバの応答</param>
        public SmtpException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// SmtpExceptionクラスの新しいインスタンスを初期化する。<br/>
        /// 内部例外を含む。
        /// </summary>
        /// <param name="message">メッセージ</param>
        /// <param name="inner">内部例外</param>
        public SmtpException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
