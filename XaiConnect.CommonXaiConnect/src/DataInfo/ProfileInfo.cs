/*
 * Holds a detector profile for XML storage: serial numbers, model, bump test gas kinds and
 * concentrations, software version, final test results, user and manager details, a nested
 * ProfileSpInfo and a raw byte list. Clone builds a copy by assigning the scalar and string
 * properties, copying ProfileSp through its own Clone, and rebuilding Specific item by item. As a
 * result, changes to the copy's Specific list never reach the source.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    public class ProfileInfo : ICloneable
    {
        [XmlElement("ProfileKey")]
        public string ProfileKey { get; set; }

        /// <summary>
        /// ProfileWriteFlg and Spare are single bytes, written in the XML as decimal numbers.
        /// </summary>
        [XmlElement("ProfileWriteFlg")]
        public byte ProfileWriteFlg { get; set; }

        [XmlElement("Spare")]
        public byte Spare { get; set; }

        [XmlElement("DetectorSN")]
        public string DetectorSN { get; set; }

        [XmlElement("DetectorType")]
        public int DetectorType { get; set; }

        [XmlElement("DetectorModel")]
        public string DetectorModel { get; set; }

        [XmlElement("DetectorModelName")]
        public string DetectorModelName { get; set; }

        [XmlElement("BumpTest1GasKind")]
        public int BumpTest1GasKind { get; set; }

        [XmlElement("BumpTest2GasKind")]
        public int BumpTest2GasKind { get; set; }

        [XmlElement("BumpTest1GasConc")]
        public int BumpTest1GasConc { get; set; }

        [XmlElement("BumpTest2GasConc")]
        public int BumpTest2GasConc { get; set; }

        [XmlElement("PumpSN")]
        public string PumpSN { get; set; }

        [XmlElement("SensorSN")]
        public string SensorSN { get; set; }

        [XmlElement("PumpSN1")]
        public string PumpSN1 { get; set; }

        [XmlElement("PumpSN2")]
        public string PumpSN2 { get; set; }

        [XmlElement("SensorSNML")]
        public string SensorSNML { get; set; }

        [XmlElement("SensorSNSL")]
        public string SensorSNSL { get; set; }

        [XmlElement("SensorSNMV")]
        public string SensorSNMV { get; set; }

        [XmlElement("SensorSNSV")]
        public string SensorSNSV { get; set; }

        [XmlElement("SoftwareVer")]
        public string SoftwareVer { get; set; }

        [XmlElement("LotNo")]
        public string LotNo { get; set; }

        [XmlElement("BluetoothId")]
        public string BluetoothId { get; set; }

        [XmlElement("ManufactureDate")]
        public string ManufactureDate { get; set; }

        [XmlElement("FinalBumpTestResult")]
        public int FinalBumpTestResult { get; set; }

        [XmlElement("FinalBumpTestDate")]
        public string FinalBumpTestDate { get; set; }

        [XmlElement("FinalProofreadingResult")]
        public int FinalProofreadingResult { get; set; }

        [XmlElement("FinalProofreadingDate")]
        public string FinalProofreadingDate { get; set; }

        [XmlElement("ProfileSp")]
        public ProfileSpInfo ProfileSp { get; set; }

        [XmlElement("ManagerCode")]
        public string ManagerCode { get; set; }

        [XmlElement("UserInfo1")]
        public string UserInfo1 { get; set; }

        [XmlElement("UserInfo2")]
        public string UserInfo2 { get; set; }

        [XmlElement("UserInfo3")]
        public string UserInfo3 { get; set; }

        [XmlElement("UserInfo4")]
        public string UserInfo4 { get; set; }

        [XmlElement("UserMailAddress")]
        public string UserMailAddress { get; set; }

        [XmlElement("ManagerMailAddress")]
        public string ManagerMailAddress { get; set; }

        /// <summary>
        /// XmlElement on a list writes each byte as its own Specific element with no wrapper. The
        /// constructor does not create this list, so it stays null unless it is assigned or filled
        /// during deserialization.
        /// </summary>
        [XmlElement("Specific")]
        public List<byte> Specific { get; set; }

        /// <summary>
        /// Creates an empty ProfileSp, so a new instance has a non-null ProfileSp for Clone to
        /// copy.
        /// </summary>
        public ProfileInfo()
        {
            ProfileSp = new ProfileSpInfo();
        }

        #region ICloneable メンバ

        /// <summary>
        /// Copies every property in declaration order. ProfileSp and Specific must both be
        /// non-null, because Clone calls ProfileSp.Clone and reads Specific.Count. A property added
        /// to the class has to be added here as well, or the copy keeps its default.
        /// </summary>
        public object Clone()
        {
            ProfileInfo result = new ProfileInfo();
            result.ProfileKey = this.ProfileKey;
            result.ProfileWriteFlg = this.ProfileWriteFlg;
            result.Spare = this.Spare;
            result.DetectorSN = this.DetectorSN;
            result.DetectorType = this.DetectorType;
            result.DetectorModel = this.DetectorModel;
            result.DetectorModelName = this.DetectorModelName;
            result.BumpTest1GasKind = this.BumpTest1GasKind;
            result.BumpTest2GasKind = this.BumpTest2GasKind;
            result.BumpTest1GasConc = this.BumpTest1GasConc;
            result.BumpTest2GasConc = this.BumpTest2GasConc;
            result.PumpSN = this.PumpSN;
            result.SensorSN = this.SensorSN;
            result.PumpSN1 = this.PumpSN1;
            result.PumpSN2 = this.PumpSN2;
            result.SensorSNML = this.SensorSNML;
            result.SensorSNSL = this.SensorSNSL;
            result.SensorSNMV = this.SensorSNMV;
            result.SensorSNSV = this.SensorSNSV;
            result.SoftwareVer = this.SoftwareVer;
            result.LotNo = this.LotNo;
            result.BluetoothId = this.BluetoothId;
            result.ManufactureDate = this.ManufactureDate;
            result.FinalBumpTestResult = this.FinalBumpTestResult;
            result.FinalBumpTestDate = this.FinalBumpTestDate;
            result.FinalProofreadingResult = this.FinalProofreadingResult;
            result.FinalProofreadingDate = this.FinalProofreadingDate;
            // ProfileSp is copied through its own Clone instead of sharing the reference. The cast
            // requires that Clone to return a ProfileSpInfo.
            result.ProfileSp = (ProfileSpInfo)this.ProfileSp.Clone();
            result.ManagerCode = this.ManagerCode;
            result.UserInfo1 = this.UserInfo1;
            result.UserInfo2 = this.UserInfo2;
            result.UserInfo3 = this.UserInfo3;
            result.UserInfo4 = this.UserInfo4;
            result.UserMailAddress = this.UserMailAddress;
            result.ManagerMailAddress = this.ManagerMailAddress;
            // Specific is rebuilt item by item into a new list, so adding or removing bytes in the
            // copy does not change the source. An empty source gives an empty list.
            List<byte> spec = new List<byte>();
            for (int index = 0; index < this.Specific.Count; index++)
            {
                spec.Add(this.Specific[index]);
            }
            result.Specific = spec;

            return (result);
        }

        #endregion
    }
}
