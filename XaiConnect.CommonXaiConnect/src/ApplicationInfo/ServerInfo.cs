namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo
{
	/// <summary>
	/// サーバ情報クラス
	/// </summary>
	public class ServerInfo
    {
        /// <summary>
        /// スタンドアロン版の最新バージョン情報
        /// </summary>
        [System.Xml.Serialization.XmlElement("VersionStandalone")]
        public string VersionStandalone { get; set; }

        /// <summary>
        /// ネットワーク版の最新バージョン情報
        /// </summary>
        [System.Xml.Serialization.XmlElement("VersionNetwork")]
        public string VersionNetwork { get; set; }

        /// <summary>
        /// コンテンツ情報ファイルのURL
        /// </summary>
        [System.Xml.Serialization.XmlElement("ContentsUrl")]
        public string ContentsUrl { get; set; }

        /// <summary>
        /// ペアリング情報URL
        /// </summary>
        [System.Xml.Serialization.XmlElement("PairingUrl")]
        public string PairingUrl { get; set; }

        /// <summary>
        /// ダウンロードURL
        /// </summary>
        [System.Xml.Serialization.XmlElement("DownloadUrl")]
        public string DownloadUrl { get; set; }
    }
}
