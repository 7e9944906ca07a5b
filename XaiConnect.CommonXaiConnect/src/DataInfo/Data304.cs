/*
 * Defines an XML-mapped summary record, Data304, with a list of Data304Detail rows, and turns some
 * of its raw integer codes into display text. IdentificationResult joins labels for list positions
 * 1 to 4 whose code equals IdentificationResults.Exist. Concentration and Peak cast TotalRange to
 * choose the ML or MV sensor value, then pass it with a per-range limit to GetStrValue.
 * GetStrValue returns either the number with its unit text or "Over Range". These three are
 * computed on each read and have no setter, so XmlSerializer does not write them. The constructor
 * sets TotalRange and copies it into ChartRange once, before XmlSerializer applies any element
 * values.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using PeltaLio.XaiConnect.Common.Class.EnumExtention;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;

// ReSharper disable InconsistentNaming
namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    /// <summary>
    /// The date and time fields are plain strings that this class never parses; only TotalRange,
    /// IdentificationResultAll and the ML and MV sensor values feed the computed properties below.
    /// </summary>
    public class Data304
    {
        [XmlElement("Key")]
        public string Key { get; set; }
        [XmlElement("StartDateTime")]
        public string StartDateTime { get; set; }
        [XmlElement("EndDateTime")]
        public string EndDateTime { get; set; }
        [XmlElement("LogKind")]
        public int LogKind { get; set; }
        
        [XmlElement("DayNo")]
        public int DayNo { get; set; }
        [XmlElement("FWVersion")]
        public int FWVersion { get; set; }
        
        [XmlElement("FinalBumpTestResult")]
        public int FinalBumpTestResult { get; set; }
        [XmlElement("FinalBumpTestDate")]
        public string FinalBumpTestDate { get; set; }
        [XmlElement("FinalProofreadingResult")]
        public int FinalProofreadingResult { get; set; }
        [XmlElement("FinalProofreadingDate")]
        public string FinalProofreadingDate { get; set; }

        /// <summary>
        /// Holds one code per position. IdentificationResult reads positions 1 to 4 only, so
        /// position 0 and anything past 4 are ignored there. XmlSerializer writes one
        /// IdentificationResultAll element per entry.
        /// </summary>
        [XmlElement("IdentificationResultAll")]
        public List<int> IdentificationResultAll { get; set; }
        
        /// <summary>
        /// Concentration and Peak cast this to CommonEnum.AutoRanges to pick LEL or vol; any other
        /// value makes both return an empty string.
        /// </summary>
        [XmlElement("TotalRange")]
        public int TotalRange { get; set; }
        [XmlElement("IdentificationResultTotal")]
        public int IdentificationResultTotal { get; set; }
        [XmlElement("EndReason")]
        public int EndReason { get; set; }
        
        [XmlElement("LastValueSensorML")]
        public int LastValueSensorML { get; set; }
        [XmlElement("PeakValueSensorML")]
        public int PeakValueSensorML { get; set; }
        [XmlElement("AverageValueSensorML")]
        public int AverageValueSensorML { get; set; }
        [XmlElement("LastValueSensorMV")]
        public int LastValueSensorMV { get; set; }
        [XmlElement("PeakValueSensorMV")]
        public int PeakValueSensorMV { get; set; }
        [XmlElement("AverageValueSensorMV")]
        public int AverageValueSensorMV { get; set; }

        public string IdentificationResult
        {
            get
            {
                // The labels are indexed to match IdentificationResultAll. The empty entry at 0 is
                // never used, because the loop starts at 1.
                var list = new List<string> { "", "メタン", "13A", "13A etc", "LPG etc" };
                var kindName = "";
                // Example: in a four-entry list where positions 1 and 3 equal Exist and position 2
                // does not, the result is "メタン,13A etc". Position 4 is skipped because it is past
                // the end of the list. An empty list gives "".
                for (var i = 1; i < 5; i++)
                {
                    // Lets short lists through: a missing position counts as not found. The list
                    // itself must not be null.
                    if (i >= IdentificationResultAll.Count) 
                        continue;
                    
                    if (IdentificationResultAll[i] != (int)CommonEnum.IdentificationResults.Exist)
                        continue;
                    
                    // Adds a comma only between labels, so a single match has no separator.
                    if (!string.IsNullOrEmpty(kindName))
                    {
                        kindName += ",";
                    }
                    kindName += list[i];
                }
                return kindName;
            }
        }
        public string Concentration
        {
            get
            {
                // The same enum value both chooses the sensor and, through ToText, supplies the
                // unit text appended to the number.
                var unit = (CommonEnum.AutoRanges)TotalRange;
                switch (unit)
                {
                    // The LEL range reads the ML sensor, with 121 as the over-range limit.
                    case CommonEnum.AutoRanges.LEL:
                        return GetStrValue(LastValueSensorML, unit, 121);
                    // The vol range reads the MV sensor, with 171 as the over-range limit.
                    case CommonEnum.AutoRanges.vol:
                        return GetStrValue(LastValueSensorMV, unit, 171);
                    default:
                        return "";
                }
            }
        }
        /// <summary>
        /// Uses the same range choice and limits as Concentration, but on the peak values instead
        /// of the last values.
        /// </summary>
        public string Peak
        {
            get
            {
                var unit = (CommonEnum.AutoRanges)TotalRange;
                switch (unit)
                {
                    case CommonEnum.AutoRanges.LEL:
                        return GetStrValue(PeakValueSensorML, unit, 121);
                    case CommonEnum.AutoRanges.vol:
                        return GetStrValue(PeakValueSensorMV, unit, 171);
                    default:
                        return "";
                }
            }
        }

        [XmlElement("ChartRange")]
        public int ChartRange { get; set; }

        /// <summary>
        /// The constructor leaves this null, unlike IdentificationResultAll, so callers should not
        /// assume a list exists.
        /// </summary>
        [XmlElement("DataRecords")]
        public List<Data304Detail> DataRecords { get; set; }

        public Data304()
        {
            // Starting with an empty list lets IdentificationResult be read on a fresh instance.
            this.IdentificationResultAll = new List<int>();
            // XML that contains a TotalRange element overwrites this after construction.
            this.TotalRange = -9;
            // Copies the value once; ChartRange does not follow later changes to TotalRange,
            // including those made by deserialization.
            this.ChartRange = this.TotalRange;
        }

        /// <summary>
        /// The limit check is inclusive. With max 121, a value of 120 formats as 120 followed by
        /// the unit's ToText text, while 121 gives "Over Range". Negative values are formatted, not
        /// rejected.
        /// </summary>
        private string GetStrValue(int value, CommonEnum.AutoRanges unit, int max)
        {
            return value >= max ? "Over Range" : $"{value}{unit.ToText()}";
        }
    }
    
    /// <summary>
    /// One detail row of Data304.DataRecords. Id is serialized as an XML attribute and everything
    /// else as elements. Several element names differ from their property names (VOLFixedIcon,
    /// SensitivityLevel, OxygenConcentrationValue, GasConcentrationValue). Renaming a property
    /// therefore keeps the XML format, but changing an element name does not.
    /// </summary>
    [System.Serializable]
    public class Data304Detail
    {
        [XmlAttribute("Id")]
        public int Id { get; set; }
        [XmlElement("AlertTime")]
        public string AlertTime { get; set; }
        /// <summary>
        /// A single int code per row, whereas Data304.IdentificationResultAll holds a list of
        /// codes.
        /// </summary>
        [XmlElement("IdentificationResult")]
        public int IdentificationResult { get; set; }
        [XmlElement("DisplayScreen")]
        public int DisplayScreen { get; set; }
        /// <summary>
        /// 固定表示アイコン
        /// </summary>
        [XmlElement("VOLFixedIcon")]
        public int FixedIconVOL { get; set; }
        /// <summary>
        /// 感度レベル表示（LPG）変換表示アイコン表示状態
        /// </summary>
        [XmlElement("SensitivityLevel")]
        public int ConversionIconLPG { get; set; }
        /// <summary>
        /// 予熱中ランプ状態
        /// </summary>
        [XmlElement("PreparingLampStatus")]
        public int PreparingLampStatus { get; set; }
        /// <summary>
        /// 酸素濃度値
        /// </summary>
        [XmlElement("OxygenConcentrationValue")]
        public double ConcentrationValueOxygen { get; set; }
        /// <summary>
        /// ガス濃度値
        /// </summary>
        [XmlElement("GasConcentrationValue")]
        public int ConcentrationValueGas { get; set; }
        /// <summary>
        /// 鑑定結果LEL
        /// </summary>
        [XmlElement("IdentificationResultLEL")]
        public int IdentificationResultLEL { get; set; }
        /// <summary>
        /// 鑑定結果VOL
        /// </summary>
        [XmlElement("IdentificationResultVOL")]
        public int IdentificationResultVOL { get; set; }
        /// <summary>
        /// オートレンジ
        /// </summary>
        [XmlElement("AutoRange")]
        public int AutoRange { get; set; }
        /// <summary>
        /// 変換状況LPG
        /// </summary>
        [XmlElement("ConversionStatusLPG")]
        public int ConversionStatusLPG { get; set; }
        /// <summary>
        /// メタン濃度値
        /// </summary>
        [XmlElement("ConcentrationValueSensorML")]
        public int ConcentrationValueSensorML { get; set; }
        /// <summary>
        /// メタン濃度値2
        /// </summary>
        [XmlElement("ConcentrationValueSensorML2")]
        public int ConcentrationValueSensorML2 { get; set; }
        /// <summary>
        /// SLセンサー
        /// </summary>
        [XmlElement("ConcentrationValueSensorSL")]
        public int ConcentrationValueSensorSL { get; set; }
        /// <summary>
        /// MVセンサー
        /// </summary>
        [XmlElement("ConcentrationValueSensorMV")]
        public int ConcentrationValueSensorMV { get; set; }
        /// <summary>
        /// SVセンサー
        /// </summary>
        [XmlElement("ConcentrationValueSensorSV")]
        public int ConcentrationValueSensorSV { get; set; }
        /// <summary>
        /// 温度
        /// </summary>
        [XmlElement("Temperature")]
        public int Temperature { get; set; }
    }
}
