/*
 * Models a logged measurement with GPS data for XML storage. Data707 holds header values, three
 * optional peak levels, raw Data707Detail records, and Data707Disp groups that each contain
 * Data707DetailDisp points. CopyBase builds a new Data707 with header values only, and
 * Data707Detail.Clone copies one record, so callers can build derived data sets without changing
 * the source objects. ConcentrationText turns a record's range and level into text through a
 * shared utility.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    /// <summary>
    /// One point of a group. Every value is written as an XML attribute rather than as a child
    /// element.
    /// </summary>
    public class Data707DetailDisp
    {
        [XmlAttribute("Id")]
        public int Id { get; set; }

        [XmlAttribute("ElapsedTime")]
        public int ElapsedTime { get; set; }

        [XmlAttribute("Longitude")]
        public double Longitude { get; set; }

        [XmlAttribute("Latitude")]
        public double Latitude { get; set; }

        [XmlAttribute("AccuracyHorizon")]
        public int AccuracyHorizon { get; set; }

        [XmlAttribute("SpeedWheel")]
        public double SpeedWheel { get; set; }
    }

    /// <summary>
    /// A group of points, with its peak alert time, position and levels written as child elements.
    /// </summary>
    public class Data707Disp
    {
        [XmlElement("Id")]
        public int Id { get; set; }

        [XmlElement("DispPeekAlertDateTime")]
        public string DispPeekAlertDateTime { get; set; }

        [XmlElement("DispPeekLongitude")]
        public double DispPeekLongitude { get; set; }

        [XmlElement("DispPeekLatitude")]
        public double DispPeekLatitude { get; set; }

        [XmlElement("DispPeekConcentrationLevel")]
        public int DispPeekConcentrationLevel { get; set; }

        [XmlElement("DispPeekLevel")]
        public int DispPeekLevel { get; set; }

        /// <summary>
        /// Each point is written as a repeated DataDispRecords element with no wrapper. The list is
        /// not created here, so it stays null until it is assigned or filled by deserialization.
        /// </summary>
        [XmlElement("DataDispRecords")]
        public List<Data707DetailDisp> DataDispRecords { get; set; }

    }

    public class Data707
    {
        [XmlElement("Key")]
        public string Key { get; set; }

        [XmlElement("StartDateTime")]
        public string StartDateTime { get; set; }

        [XmlElement("EndDateTime")]
        public string EndDateTime { get; set; }

        [XmlElement("SdCardFileName")]
        public string SdCardFileName { get; set; }

        [XmlElement("ImportKey")]
        public string ImportKey { get; set; }

        [XmlElement("LoggingIntervalMonitoring")]
        public int LoggingIntervalMonitoring { get; set; }

        [XmlElement("LoggingIntervalAlarm")]
        public int LoggingIntervalAlarm { get; set; }

        [XmlElement("FinalBumpTestResult")]
        public int FinalBumpTestResult { get; set; }

        [XmlElement("FinalBumpTestDate")]
        public string FinalBumpTestDate { get; set; }

        [XmlElement("FinalProofreadingResult")]
        public int FinalProofreadingResult { get; set; }

        [XmlElement("FinalProofreadingDate")]
        public string FinalProofreadingDate { get; set; }

        [XmlElement("CumulativeMileage")]
        public int CumulativeMileage { get; set; }

        [XmlElement("CumulativeMileageGps")]
        public int CumulativeMileageGps { get; set; }

        [XmlElement("WarningCount")]
        public int WarningCount { get; set; }

        /// <summary>
        /// The three peak levels are nullable, so a level that was never set stays null instead of
        /// 0.
        /// </summary>
        [XmlElement("PeekLevelS")]
        public int? PeekLevelS { get; set; }

        [XmlElement("PeekLevelL")]
        public int? PeekLevelL { get; set; }

        [XmlElement("PeekLevelH")]
        public int? PeekLevelH { get; set; }

        /// <summary>
        /// No constructor here creates DataRecords or DataDisp, so both stay null until assigned.
        /// </summary>
        [XmlElement("DataRecords")]
        public List<Data707Detail> DataRecords { get; set; }

        [XmlElement("DataDisp")]
        public List<Data707Disp> DataDisp { get; set; }

        /// <summary>
        /// 基本データのみコピーする
        /// </summary>
        /// <returns></returns>
        public Data707 CopyBase()
        {
            // Copies only the header values listed here. Key, SdCardFileName,
            // CumulativeMileageGps, WarningCount, the peak levels and both lists keep their
            // defaults (null or 0), so the copy starts with no records.
            return new Data707()
            {
                StartDateTime = this.StartDateTime,
                EndDateTime = this.EndDateTime,
                ImportKey = this.ImportKey,
                LoggingIntervalMonitoring = this.LoggingIntervalMonitoring,
                LoggingIntervalAlarm = this.LoggingIntervalAlarm,
                FinalBumpTestResult = this.FinalBumpTestResult,
                FinalBumpTestDate = this.FinalBumpTestDate,
                FinalProofreadingResult = this.FinalProofreadingResult,
                FinalProofreadingDate = this.FinalProofreadingDate,
                CumulativeMileage = this.CumulativeMileage,
            };
        }
    }

    public class Data707Detail
    {
        [XmlAttribute("Id")]
        public int Id { get; set; }

        [XmlElement("AlertTime")]
        public string AlertTime { get; set; }

        [XmlElement("ConcentrationLevel")]
        public int ConcentrationLevel { get; set; }

        [XmlElement("Range")]
        public int Range { get; set; }

        [XmlElement("AlarmFlag")]
        public int AlarmFlag { get; set; }

        [XmlElement("Temperature")]
        public int Temperature { get; set; }

        [XmlElement("ConcentrationAD1")]
        public int ConcentrationAD1 { get; set; }

        [XmlElement("ConcentrationAD2")]
        public int ConcentrationAD2 { get; set; }

        /// <summary>
        /// The XML element is named AlarmCount while the property is WarningCount. Existing files
        /// map through the element name, so keep it unchanged when renaming the property.
        /// </summary>
        [XmlElement("AlarmCount")]
        public int WarningCount { get; set; }

        [XmlElement("Longitude")]
        public double Longitude { get; set; }

        [XmlElement("Latitude")]
        public double Latitude { get; set; }

        [XmlElement("SpeedGps")]
        public double SpeedGps { get; set; }

        [XmlElement("AccuracyHorizon")]
        public int AccuracyHorizon { get; set; }

        [XmlElement("DirectionGps")]
        public int DirectionGps { get; set; }

        [XmlElement("SpeedWheel")]
        public double SpeedWheel { get; set; }

        #region 計算プロパティ

        /// <summary>
        /// 濃度値
        /// </summary>
        public string ConcentrationText
        {
            // Computed on each read by passing Range and ConcentrationLevel to
            // CommonXaiConnectUtil.getStrPeekConcLevel707. It has no setter and no XML attribute.
            get
            {
                return (CommonXaiConnectUtil.getStrPeekConcLevel707(Range, ConcentrationLevel));
            }
        }

        #endregion 計算プロパティ

        #region 複製

        /// <summary>
        /// Copies each of the fifteen properties one by one into a new Data707Detail. They are all
        /// value types or strings, so changing the copy does not affect the source. A property
        /// added to the class must also be added here, or the copy keeps its default.
        /// </summary>
        public object Clone()
        {
            @Data707Detail cloneData = new Data707Detail();
            cloneData.Id = this.Id;
            cloneData.AlertTime = this.AlertTime;
            cloneData.ConcentrationLevel = this.ConcentrationLevel;
            cloneData.Range = this.Range;
            cloneData.AlarmFlag = this.AlarmFlag;
            cloneData.Temperature = this.Temperature;
            cloneData.ConcentrationAD1 = this.ConcentrationAD1;
            cloneData.ConcentrationAD2 = this.ConcentrationAD2;
            cloneData.WarningCount = this.WarningCount;
            cloneData.Longitude = this.Longitude;
            cloneData.Latitude = this.Latitude;
            cloneData.SpeedGps = this.SpeedGps;
            cloneData.AccuracyHorizon = this.AccuracyHorizon;
            cloneData.DirectionGps = this.DirectionGps;
            cloneData.SpeedWheel = this.SpeedWheel;

            return cloneData;
        }

        #endregion
    }
}
