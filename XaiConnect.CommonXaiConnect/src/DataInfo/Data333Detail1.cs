/*
 * Describes one XML-mapped detail row: an Id attribute, an alert time kept as a string, an int
 * measured value, a double temperature and an int judge code; the class has no logic.
 */
using System;
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    [Serializable]
    public class Data333Detail1
    {
        [XmlAttribute("Id")]
        public int Id { get; set; }
        [XmlElement("AlertTime")]
        public string AlertTime { get; set; }
        [XmlElement("MeasuredValue")]
        public int MeasuredValue { get; set; }
        [XmlElement("Temperature")]
        public double Temperature { get; set; }
        
        [XmlElement("JudgeInfo")]
        public int JudgeInfo { get; set; }
    }
}
