using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    /// <summary>
    /// State of a firmware transfer. It holds the file data without its header, the send position,
    /// the retry counters, and the address window being written.
    /// </summary>
    public class FirmwareInfo
    {
        /// <summary>
        /// ファイル名（FW）
        /// </summary>
        [XmlElement("FileName")]
        public string FileName { get; set; }
        /// <summary>
        /// ファイル（ヘッダーサイズ取り除き済み）
        /// </summary>
        [XmlElement("FileData")]
        public byte[] FileData { get; set; }
        /// <summary>
        /// ファイルデータ送信位置
        /// </summary>
        [XmlElement("FileDataIdx")]
        public int FileDataIdx { get; set; }
        /// <summary>
        /// リトライカウント（FW送信）
        /// </summary>
        [XmlElement("RetryCount")]
        public int RetryCount { get; set; }
        /// <summary>
        /// リトライ回数（FW送信）
        /// </summary>
        [XmlElement("RetryIdx")]
        public int RetryIdx { get; set; }
        /// <summary>
        /// リトライ合計送信回数
        /// </summary>
        [XmlElement("RetryTotalIdx")]
        public int RetryTotalIdx { get; set; }
        /// <summary>
        /// アドレス開始（FW送信）
        /// </summary>
        [XmlElement("AddressStart")]
        public int AddressStart { get; set; }
        /// <summary>
        /// アドレスサイズ（FW送信）
        /// </summary>
        [XmlElement("AddressSize")]
        public int AddressSize { get; set; }
        /// <summary>
        /// アドレス終了（FW送信）
        /// </summary>
        [XmlElement("AddressNext")]
        public int AddressNext { get; set; }
    }
}
