/*
 * Holds one logged measurement with its logging intervals, final test results, position and a list
 * of alert records, and counts warning episodes from those records. SetWarningCountCalc walks
 * DataRecords in order and caches its result in WarningCountCalc, where -1 means not yet counted.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    public class Data702
    {
        [XmlElement("Key")]
        public string Key { get; set; }

        [XmlElement("StartDateTime")]
        public string StartDateTime { get; set; }

        [XmlElement("EndDateTime")]
        public string EndDateTime { get; set; }

        [XmlElement("LoggingIntervalMonitoring")]
        public int LoggingIntervalMonitoring { get; set; }

        [XmlElement("LoggingIntervalAlarm")]
        public int LoggingIntervalAlarm { get; set; }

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

        [XmlElement("Gas1FinalProofreadingResult")]
        public int Gas1FinalProofreadingResult { get; set; }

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

        [XmlElement("Longitude")]
        public double Longitude { get; set; }

        [XmlElement("Latitude")]
        public double Latitude { get; set; }

        [XmlElement("WarningCount")]
        public int WarningCount { get; set; }

        [XmlElement("WarningCountCalc")]
        public int WarningCountCalc { get; set; }

        [XmlElement("PeekLevel")]
        public int PeekLevel { get; set; }

        [XmlElement("DataRecords")]
        public List<Data702Detail> DataRecords { get; set; }

        public Data702()
        {
            // -1 marks the count as not yet computed. SetWarningCountCalc runs its loop only while
            // the value is -1.
            WarningCountCalc = -1;
        }

        /// <summary>
        /// ワーニング回数計数する(607後続用)
        /// </summary>
        public void SetWarningCountCalc()
        {
            // The count is computed only once. Set WarningCountCalc back to -1 to force a recount
            // after DataRecords changes.
            if (WarningCountCalc != -1)
            {
                return;
            }

            bool warned = false;
            WarningCountCalc = 0;
            // The constructor does not create DataRecords, so the list must be assigned or
            // deserialized before this call.
            foreach (Data702Detail data in DataRecords)
            {
                // 前回アラームでフラグ見て回数計算
                if (warned == false)
                {
                    // A record is counted only when it is in alarm and the record before it was
                    // not (the first record counts if it is in alarm), so a run of consecutive
                    // alarm records counts once. Example with (SensitivityLevel,
                    // ConcentrationLevel) pairs (5,3) (5,6) (5,7) (5,2) (5,5): the states are no,
                    // yes, yes, no, yes, giving a count of 2.
                    if (data.SensitivityLevel <= data.ConcentrationLevel)
                    {
                        WarningCountCalc++;
                    }
                }
                // 次回用フラグ
                if (data.SensitivityLevel <= data.ConcentrationLevel)
                {
                    warned = true;
                }
                else
                {
                    warned = false;
                }
            }
        }
    }

    /// <summary>
    /// One alert record. SetWarningCountCalc treats it as in alarm when SensitivityLevel is at or
    /// below ConcentrationLevel.
    /// </summary>
    public class Data702Detail
    {
        [XmlAttribute("Id")]
        public int Id { get; set; }

        [XmlElement("AlertTime")]
        public string AlertTime { get; set; }

        [XmlElement("ConcentrationLevel")]
        public int ConcentrationLevel { get; set; }

        [XmlElement("SensitivityLevel")]
        public int SensitivityLevel { get; set; }

        [XmlElement("Temperature")] // 温度対応
        public double Temperature { get; set; }
    }

}
