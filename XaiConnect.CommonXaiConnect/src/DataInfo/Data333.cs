/*
 * Models one measurement for XML storage: final test results and dates, a DataMode, a list of
 * detail records, and one detail record for each mode. The display properties read DataMode to
 * choose which detail record supplies their value. MeasuredValue feeds ShowMeasuredValue, while
 * ShowJudgeInfo and ShowMeasuredTime read the detail records directly. The record that matches the
 * current mode, and DataRecordDecision2 for the time text, must be set before these properties are
 * read.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.Common.Class.EnumExtention;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    public class Data333
    {
        [XmlElement("Key")]
        public string Key { get; set; }

        [XmlElement("StartDateTime")]
        public string StartDateTime { get; set; }

        [XmlElement("EndDateTime")]
        public string EndDateTime { get; set; }

        [XmlElement("LoggingInterval1")]
        public int LoggingInterval1 { get; set; }

        [XmlElement("LoggingInterval2")]
        public int LoggingInterval2 { get; set; }

        [XmlElement("GasKindId")]
        public int GasKindId { get; set; }

        [XmlElement("FinalBumpTestResult")]
        public int FinalBumpTestResult { get; set; }

        [XmlElement("FinalBumpTestDate")]
        public string FinalBumpTestDate { get; set; }

        [XmlElement("FinalProofreadingResult")]
        public int FinalProofreadingResult { get; set; }

        [XmlElement("FinalProofreadingDate")]
        public string FinalProofreadingDate { get; set; }

        [XmlElement("FinalLowConcentrationResult")]
        public int FinalLowConcentrationResult { get; set; }

        [XmlElement("FinalLowConcentrationDate")]
        public string FinalLowConcentrationDate { get; set; }

        [XmlElement("FinalHighConcentrationResult")]
        public int FinalHighConcentrationResult { get; set; }

        [XmlElement("FinalHighConcentrationDate")]
        public string FinalHighConcentrationDate { get; set; }

        /// <summary>
        /// The XML name FinalPumpResult differs from the property name. Renaming either one changes
        /// which element existing files map to.
        /// </summary>
        [XmlElement("FinalPumpResult")]
        public int FinalPumpConcentrationResult { get; set; }

        [XmlElement("FinalPumpDate")]
        public string FinalPumpConcentrationDate { get; set; }

        [XmlElement("DataMode")]
        public CommonEnum.DataModes333 DataMode { get; set; }

        /// <summary>
        /// XmlElement on a list writes each item as its own DataRecords element with no wrapper.
        /// The constructor creates the list empty.
        /// </summary>
        [XmlElement("DataRecords")]
        public List<Data333Detail1> DataRecords { get; set; }

        [XmlElement("DataRecordPeek")]
        public Data333Detail1 DataRecordPeek { get; set; }

        [XmlElement("DataRecordAverage")]
        public Data333Detail1 DataRecordAverage { get; set; }

        [XmlElement("DataRecordDecision1")]
        public Data333Detail1 DataRecordDecision1 { get; set; }

        [XmlElement("DataRecordDecision2")]
        public Data333Detail2 DataRecordDecision2 { get; set; }

        /// <summary>
        /// Takes the value from the record that DataMode selects: Peek, Average, or Decision (read
        /// from DataRecordDecision1). Any other mode, including Monitor, returns 0. It has only a
        /// getter, so XmlSerializer does not write it.
        /// </summary>
        [XmlElement("MeasuredValue")]
        public int MeasuredValue
        {
            get
            {
                if (DataMode == CommonEnum.DataModes333.Peek)
                {
                    return DataRecordPeek.MeasuredValue;
                }
                if (DataMode == CommonEnum.DataModes333.Average)
                {
                    return DataRecordAverage.MeasuredValue;
                }
                if (DataMode == CommonEnum.DataModes333.Decision)
                {
                    return DataRecordDecision1.MeasuredValue;
                }
                return 0;
            }
        }

        /// <summary>
        /// Casts JudgeInfo of the Average or Decision1 record to JudgeInfos and turns it into text
        /// with the ToText extension. Peek, Monitor and any other mode give an empty string.
        /// </summary>
        [XmlElement("ShowJudgeInfo")]
        public string ShowJudgeInfo
        {
            get
            {
                if (DataMode == CommonEnum.DataModes333.Average)
                {
                    return ((CommonEnum.JudgeInfos)DataRecordAverage.JudgeInfo).ToText();
                }
                if (DataMode == CommonEnum.DataModes333.Decision)
                {
                    return ((CommonEnum.JudgeInfos)DataRecordDecision1.JudgeInfo).ToText();
                }
                return "";
            }
        }

        [XmlElement("ShowMeasuredValue")]
        public string ShowMeasuredValue
        {
            get
            {
                // Exactly 5000 shows the over-range label, and this check comes before the mode
                // check.
                if (MeasuredValue == 5000)
                {
                    return "オーバーレンジ";
                }
                else
                if (DataMode != CommonEnum.DataModes333.Monitor)
                {
                    // The value is in units of 1/10000. For example, 1234 / 10000 = 0.1234,
                    // formatted with three decimals as 0.123vol%.
                    return (MeasuredValue / 10000d).ToString("0.000") + "vol%";
                }
                else
                {
                    // Monitor mode shows no value text.
                    return "";
                }
            }
        }

        [XmlElement("ShowMeasuredTime")]
        public string ShowMeasuredTime
        {
            get
            {
                // Always reads DataRecordDecision2, whatever the mode, and appends the seconds
                // suffix to its MeasurementTime.
                return DataRecordDecision2.MeasurementTime + "秒";
            }
        }

        public Data333()
        {
            DataRecords = new List<Data333Detail1>();
        }
    }
}
