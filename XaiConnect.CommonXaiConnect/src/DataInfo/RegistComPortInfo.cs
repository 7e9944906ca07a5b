/*
 * Root ResistComPort document that holds the ports as repeated ComPortInfo elements with no
 * wrapper.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    [XmlRoot("ResistComPort")]
    public class RegistComPortInfo
    {
        [XmlElement("ComPortInfo")]
        public List<ComPortInfo> ComPortInfo { get; set; }
    }
}
