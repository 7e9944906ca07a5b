namespace PeltaLio.XaiConnect.Common.Class.SendMail
{
    /// <summary>
    /// SMTP認証方式（MailConfigInfo.AuthMethodの値）
    /// </summary>
    public enum SmtpAuthMethod
    {
        /// <summary>認証なし</summary>
        None = 0,
        /// <summary>AUTH PLAIN</summary>
        Plain = 1,
        /// <summary>AUTH LOGIN</summary>
        Login = 2,
        /// <summary>AUTH CRAM-MD5</summary>
        CramMd5 = 3,
    }
}
