using System;
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    /// <summary>
    /// Holds two target gas kind codes and the final proofreading result and date for gas 1, gas 2
    /// and the pump. Each is mapped to an XML element of the same name, and the dates are kept as
    /// unparsed strings.
    /// </summary>
    public class ProfileSpInfo : ICloneable
    {
        [XmlElement("TargetGasKind1")]
        public int TargetGasKind1 { get; set; }
        [XmlElement("TargetGasKind2")]
        public int TargetGasKind2 { get; set; }

        [XmlElement("Gas1FinalProofreadingResult")]
        public int Gas1FinalProofreadingResult { get;set; }
        [XmlElement("Gas1FinalProofreadingDate")]
        public string Gas1FinalProofreadingDate { get; set; }
        [XmlElement("Gas2FinalProofreadingResult")]
        public int Gas2FinalProofreadingResult { get; set; }
        [XmlElement("Gas2FinalProofreadingDate")]
        public string Gas2FinalProofreadingDate { get; set; }
        [XmlElement("PumpFinalProofreadingResult")]
        public int PumpFinalProofreadingResult { get; set; }
        [XmlElement("PumpFinalProofreadingDate")]
        public string PumpFinalProofreadingDate { get; set; }

        /// <summary>
        /// Copies the eight properties one by one into a new instance. A property added to the
        /// class must also be added here, or the clone gets its default value.
        /// </summary>
        public object Clone()
        {
            return new ProfileSpInfo()
            {
                TargetGasKind1 = TargetGasKind1,
                TargetGasKind2 = TargetGasKind2,
                Gas1FinalProofreadingResult = Gas1FinalProofreadingResult,
                Gas1FinalProofreadingDate = Gas1FinalProofreadingDate,
                Gas2FinalProofreadingResult = Gas2FinalProofreadingResult,
                Gas2FinalProofreadingDate = Gas2FinalProofreadingDate,
                PumpFinalProofreadingResult = PumpFinalProofreadingResult,
                PumpFinalProofreadingDate = PumpFinalProofreadingDate,
            };
        }
    }
}
