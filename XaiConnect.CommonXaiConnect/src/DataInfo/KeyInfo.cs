/*
 * One key, with a numeric Id attribute and the key string as the element's text content.
 */
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    public class KeyInfo
    {
        [XmlAttribute("Id")]
        public int Id { get; set; }

        [XmlText]
        public string Key { get; set; }
    }
}
