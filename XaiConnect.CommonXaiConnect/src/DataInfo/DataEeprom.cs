/*
 * Carries one EEPROM write as XML: a byte array for the address (documented as four bytes, though
 * its length is not checked here), one byte value and one byte error code.
 */
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    public class DataEeprom
    {
        /// <summary>
        /// 4byteアドレス
        /// </summary>
        [XmlElement("Address")]
        public byte[] Address { get; set; }
        /// <summary>
        /// 書き込み値
        /// </summary>
        [XmlElement("Value")]
        public byte Value { get; set; }
        /// <summary>
        /// エラー
        /// </summary>
        [XmlElement("Error")]
        public byte Error { get; set; }
    }
}
