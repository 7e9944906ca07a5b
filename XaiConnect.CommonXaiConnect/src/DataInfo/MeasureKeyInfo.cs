/*
 * Lists keys as repeated Key elements with no wrapper, each read into a KeyInfo.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    public class MeasureKeyInfo
    {
        [XmlElement("Key")]
        public List<KeyInfo> Keys { get; set; }
    }
}
