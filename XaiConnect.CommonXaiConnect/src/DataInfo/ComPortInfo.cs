/*
 * Describes one serial port entry for XML storage: Id is written as an attribute, and the port
 * address and names are written as child elements.
 */
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    public class ComPortInfo
    {
        #region [ 属性 ]

        [XmlAttribute("Id")]
        public int Id { get; set; }

        /// <summary>
        /// ポートアドレス
        /// </summary>
        [XmlElement("ComPort")]
        public string ComPort { get; set; }

        /// <summary>
        /// ポート名
        /// </summary>
        [XmlElement("ComPortName")]
        public string ComPortName { get; set; }

        [XmlElement("CheckerName")]
        public string CheckerName { get; set; }

        /// <summary>
        /// Kept only in memory because XmlSerializer skips it, so a freshly loaded entry is false
        /// until code sets it.
        /// </summary>
        [XmlIgnore]
        public bool RegistFlg { get; set; }

        #endregion [ 属性 ]
    }
}
