namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo
{
	/// <summary>
	/// ユーザー情報クラス
	/// </summary>
	public class UserInfo
    {
        /// <summary>
        /// メールアドレス
        /// </summary>
        [System.Xml.Serialization.XmlElement("MailAddress")]
        public string MailAddress { get; set; }

        /// <summary>
        /// 承認キー
        /// </summary>
        [System.Xml.Serialization.XmlElement("ApprovalKey")]
        public string ApprovalKey { get; set; }
    }
}
