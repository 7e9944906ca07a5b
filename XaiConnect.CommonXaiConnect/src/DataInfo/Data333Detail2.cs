/*
 * Holds device settings and two determination thresholds read from XML, and builds two display
 * strings from them. ShowInfo casts four codes to their CommonEnum types and joins their ToText
 * text. Legend compares the thresholds and picks one of three Japanese legend formats. The
 * thresholds are stored as integers scaled by 10000.
 */
using System.Xml.Serialization;
using PeltaLio.XaiConnect.Common.Class.EnumExtention;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    public class Data333Detail2
    {
        [XmlElement("TargetDeviceNotation")]
        public int TargetDeviceNotation { get; set; }
        [XmlElement("WithPreventionFunction")]
        public int WithPreventionFunction { get; set; }
        [XmlElement("ManufacturingDate")]
        public int ManufacturingDate { get; set; }
        [XmlElement("MeasurementMode")]
        public int MeasurementMode { get; set; }
        [XmlElement("MeasurementTime")]
        public int MeasurementTime { get; set; }
        [XmlElement("DeterminationThresholdAL1")]
        public int DeterminationThresholdAL1 { get; set; }
        [XmlElement("DeterminationThresholdAL2")]
        public int DeterminationThresholdAL2 { get; set; }

        [XmlElement("ShowInfo")]
        public string ShowInfo {
            // Each separator is a full-width space (U+3000) and follows the first three parts
            // only, so the text has no trailing space.
            get {  return $"{((CommonEnum.TargetDeviceNotations)TargetDeviceNotation).ToText()}　" + 
                          $"{((CommonEnum.WithPreventionFunctions)WithPreventionFunction).ToText()}　" + 
                          $"{((CommonEnum.ManufacturingDates)ManufacturingDate).ToText()}　" + 
                          $"{((CommonEnum.MeasurementModes)MeasurementMode).ToText()}"; }
        }

        [XmlElement("Legend")]
        public string Legend {
            get
            {
                // The rules are checked in order and the first match wins. With AL1 = 0 and AL2 =
                // 500, 0.050 appears in both parts of the first format. With AL1 = 300 and AL2 =
                // 500, the third format shows 0.030 and 0.050. Any other combination, such as AL2
                // below 1 or AL1 above AL2, gives "".
                if (DeterminationThresholdAL1 == 0 && DeterminationThresholdAL2 >= 1)
                {
                    // Dividing by 10000d keeps the fraction, and "0.000" gives three decimals:
                    // 12340 becomes 1.234. ToString uses the current culture's decimal separator.
                    var al2 = (DeterminationThresholdAL2 / 10000d).ToString("0.000");
                    return $"注意：～{al2}　禁止：{al2}～"; 
                }
                
                if (DeterminationThresholdAL1 == DeterminationThresholdAL2 && DeterminationThresholdAL2 >= 1)
                {
                    var al2 = (DeterminationThresholdAL2 / 10000d).ToString("0.000");
                    return $"危険：～{al2}　禁止：{al2}～"; 
                }
                
                if (DeterminationThresholdAL1 >= 1 && DeterminationThresholdAL2 > DeterminationThresholdAL1)
                {
                    var al1 = (DeterminationThresholdAL1 / 10000d).ToString("0.000");
                    var al2 = (DeterminationThresholdAL2 / 10000d).ToString("0.000");
                    return $"注意：～{al1}　危険：～{al2}　禁止：{al2}～"; 
                }
                
                return "";
            }
        }
    }
}
