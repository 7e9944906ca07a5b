using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.SubFunc.Class.Info;
using PeltaLio.XaiConnect.SubFunc.Class.Models;
using Xunit;

namespace PeltaLio.XaiConnect.Tests
{
    /// <summary>
    /// Part 005's analysis of detector replies: the profile and the measurement records the
    /// parsers turn into the DataInfo classes. The parsers log only on a fault, so they run here
    /// with no logger.
    /// </summary>
    public class AnalysisTests
    {
        private readonly AnalysisComuCommon common = new AnalysisComuCommon(null);

        /// <summary>A record of the given size: the leading bytes, zeros, and the sum as last byte.</summary>
        private static byte[] Rec(int size, params byte[] head)
        {
            byte[] rec = new byte[size];
            Array.Copy(head, rec, head.Length);
            rec[size - 1] = (byte)rec.Take(size - 1).Sum(b => b);
            return rec;
        }

        private static byte[] Join(params byte[][] recs)
        {
            return recs.SelectMany(r => r).ToArray();
        }

        /// <summary>A profile reply: serial number, the model bytes, the fixed part up to the six text lengths, user info 1.</summary>
        private static byte[] Profile(int fixedSize, byte[] model, string userInfo1)
        {
            byte[] text = Encoding.GetEncoding("shift_jis").GetBytes(userInfo1);
            byte[] data = new byte[fixedSize + text.Length];
            Encoding.ASCII.GetBytes("SN00000001").CopyTo(data, 0);
            model.CopyTo(data, 10);
            data[fixedSize - 6] = (byte)text.Length;
            text.CopyTo(data, fixedSize);
            return data;
        }

        [Fact]
        public void DetectorMeasurementsAreParsedByTheProfileFamily()
        {
            // XP-333 (model 0x1020000000000001): the normal 121-byte profile layout.
            byte[] reply = Profile(121, new byte[] { 0x10, 0x20, 0, 0, 0, 0, 0, 0x01 }, "会社");
            ProfileInfo profile;
            Assert.True(new AnalysisComuDataProfile(this.common).GetDataProfileInfo(AnalysisDefine.ResponseKinds.Profile, reply, out profile));
            Assert.Equal((int)CommonEnum.DataTypes.Type333, profile.DetectorType);
            Assert.Equal("XP-333Ⅲai", profile.DetectorModelName);
            Assert.Equal("会社", profile.UserInfo1);

            byte[] heads = Join(Rec(20, 0, 0x24, 0x01, 0x02, 0x03, 0x04, 0x05), Rec(20, 14), Rec(20, 15), Rec(20, 16));
            // Data1: one reading, then the end marker 00 80.
            byte[] data1 = Rec(20, 20, 0x10, 0x20, 0x30, 0xE8, 0x03, 25, 0x00, 0x80);
            // Data4: value 1234, judge 1, measurement time 30 s.
            byte[] data4 = Rec(20, 23, 0x10, 0x21, 0x00, 0xD2, 0x04, 25, 1, 0, 0, 0, 0, 30);
            byte[] data2 = Rec(20, 21, 0x10, 0x22, 0x00, 0x88, 0x13, 25);
            byte[] footer = Rec(20, 3, 0x24, 0x01, 0x02, 0x04, 0x00, 0x00);
            byte[] records = Join(heads, data1, data4, footer, heads, data1, data2, footer, heads, data1);

            MessageDispInfo msg = new MessageDispInfo();
            ComuSerialPortMeasure measure = new ComuSerialPortMeasure(null, null, msg);
            List<MeasureInfo> list;
            Assert.True(measure.GetDataMeasure(records, profile, out list));

            Assert.Equal(3, list.Count);
            Assert.Equal("measure_SN00000001_20240102030405", list[0].MeasureKey);
            Assert.Equal((int)CommonEnum.DataKinds.Decision, list[0].DataKind);
            Data333 d = list[0].MData333;
            Assert.Equal("2024/01/02 03:04:05", d.StartDateTime);
            Assert.Equal("0.123vol%", d.ShowMeasuredValue);
            Assert.Equal("30秒", d.ShowMeasuredTime);
            Assert.Equal("10:21:00", d.DataRecordDecision1.AlertTime);
            // Data2 holds the peak: 5000 is over range.
            Assert.Equal(CommonEnum.DataModes333.Peek, list[1].MData333.DataMode);
            Assert.Equal("オーバーレンジ", list[1].MData333.ShowMeasuredValue);
            // A session of monitor readings only, with no footer, is kept and shows no value.
            Assert.Equal((int)CommonEnum.DataKinds.Monitor, list[2].DataKind);
            Assert.Equal(1000, list[2].MData333.DataRecords[0].MeasuredValue);
            Assert.Equal("", list[2].MData333.ShowMeasuredValue);

            // A family with no record layout (XP-380) is refused with its message.
            profile.DetectorType = (int)CommonEnum.DataTypes.Type380;
            Assert.False(measure.GetDataMeasure(records, profile, out list));
            Assert.Equal("COMU_DETECTORTYPE_E01_1", msg.MessageId);
        }

        [Fact]
        public void SdCardFileGivesProfileAnd707Sessions()
        {
            // XP-707 (model 0x0A00000000000001): the 98-byte profile layout, then 23-byte records.
            byte[] profileData = Profile(98, new byte[] { 0x0A, 0, 0, 0, 0, 0, 0, 0x01 }, "会社");
            byte[] h1 = Rec(23, 0, 0x24, 0x01, 0x02, 0x05, 0x00, 0x00, 10, 1);
            // Range S, level 5, alarm, at 35°40.12345' N 139°40' E; then a monitoring record.
            byte[] data1 = Rec(23, 2, 0x05, 0x00, 0x00, 0x85, 20, 0, 0, 0, 0xB9, 0xCC, 0x19, 0x15, 0x80, 0xC0, 0x16, 0x53);
            byte[] data2 = Rec(23, 2, 0x05, 0x09, 0x00, 0x01, 20);
            byte[] footer = Rec(23, 3, 0x24, 0x01, 0x02, 0x05, 0x10, 0x00, 0x10);
            // The second session has no start time: it is rebuilt from the end date and the records.
            byte[] file = Join(profileData, h1, data1, data2, footer, Rec(23, 0), data1, data2, footer);

            AnalysisComuData analysis = new AnalysisComuData(null);
            int size = analysis.GetSizeProfileInfo(file);
            Assert.Equal(profileData.Length, size);
            ProfileInfo profile;
            Assert.True(analysis.GetDataProfileInfo(AnalysisDefine.ResponseKinds.Profile, file.Take(size).ToArray(), out profile));
            Assert.Equal((int)CommonEnum.DataTypes.Type707, profile.DetectorType);
            Assert.Equal("会社", profile.UserInfo1);

            List<Data707> list;
            Assert.True(analysis.GetDataMeasure707(file.Skip(size).ToArray(), out list));
            Assert.Equal(2, list.Count);
            Assert.Equal("20240102050000", list[0].Key);
            Assert.Equal("2024/01/02 05:10:00", list[0].EndDateTime);
            Data707Detail first = list[0].DataRecords[0];
            Assert.Equal("05:00:00", first.AlertTime);
            Assert.Equal(5, first.ConcentrationLevel);
            Assert.Equal(1, first.AlarmFlag);
            Assert.Equal("S<0.03", first.ConcentrationText);
            Assert.Equal(35 + 40.12345 / 60, first.Latitude, 6);
            Assert.Equal(139 + 40.0 / 60, first.Longitude, 6);
            Assert.Equal("2024/01/02 05:00:00", list[1].StartDateTime);
            Assert.Equal("20240102050000", list[1].Key);
        }

        [Fact]
        public void Measure304DropsARepeatedSessionAndShowsTheRangeValues()
        {
            byte[] h1 = Rec(16, 0, 0x24, 0x01, 0x02, 0x03, 0x04, 0x05);
            // Data: 10:20:30, oxygen (1 * 256 + 44) * 0.1.
            byte[] data = Rec(16, 2, 0x10, 0x20, 0x30, 0, 0x01, 44);
            // Footer: vol range (bit 7 of byte 8), last 50, peak 171 on the main vol sensor.
            byte[] footer = Rec(16, 3, 0x24, 0x01, 0x02, 0x04, 0, 0, 0, 0x80, 0, 0, 0, 50, 171);
            byte[] session = Join(h1, Rec(16, 11), data, footer);

            List<Data304> list;
            Assert.True(new AnalysisComuData304(this.common).GetDataMeasure(Join(session, session), out list));

            Assert.Single(list);
            Assert.Equal("2024/01/02 04:00:00", list[0].EndDateTime);
            Assert.Equal("10:20:30", list[0].DataRecords[0].AlertTime);
            Assert.Equal(30.0, list[0].DataRecords[0].ConcentrationValueOxygen, 6);
            Assert.Equal("50vol%", list[0].Concentration);
            Assert.Equal("Over Range", list[0].Peak);
        }

        [Fact]
        public void InfraredProfileSaveSendsBackTheProfileRead()
        {
            // A 702 profile as the infrared reply carries it; the save body has the same layout.
            // Pump, sensor and lot number are shorter than their fields, the version is 1.13.
            byte[] text = Encoding.GetEncoding("shift_jis").GetBytes("会社");
            byte[] reply = new byte[123 + text.Length];
            reply[0] = reply[1] = 1;
            Encoding.ASCII.GetBytes("SN00000001").CopyTo(reply, 2);
            new byte[] { 0x18, 0, 0, 0, 0, 0, 0, 0x01 }.CopyTo(reply, 12);
            Encoding.ASCII.GetBytes("P1").CopyTo(reply, 28);
            Encoding.ASCII.GetBytes("S1").CopyTo(reply, 38);
            reply[48] = 113;
            Encoding.ASCII.GetBytes("LOT1").CopyTo(reply, 50);
            new byte[] { 0x24, 0x01, 0x02 }.CopyTo(reply, 76);
            foreach (int at in new[] { 80, 87, 94, 101, 108 })
            {
                new byte[] { 0x24, 0x01, 0x02, 0x03, 0x04, 0x05 }.CopyTo(reply, at);
            }
            Encoding.ASCII.GetBytes("000").CopyTo(reply, 114);
            reply[117] = (byte)text.Length;
            text.CopyTo(reply, 123);

            AnalysisComuDataProfile analysis = new AnalysisComuDataProfile(this.common);
            ProfileInfo profile;
            Assert.True(analysis.GetDataProfileInfo(AnalysisDefine.ResponseKinds.Profile702Infrared, reply, out profile));
            Assert.Equal("LOT1", profile.LotNo);
            byte[] body;
            Assert.True(analysis.GetByteProfileInfo702Infrared(profile, out body));
            Assert.Equal(reply, body);
        }

        [Fact]
        public void FirmwareIsSentInSectorsWithTheAreaSum()
        {
            string path = Path.GetTempFileName();
            try
            {
                // A 600-byte ramp for a 1024-byte area at 0x1000.
                File.WriteAllBytes(path, Enumerable.Range(0, 600).Select(i => (byte)i).ToArray());
                MessageDispInfo msg = new MessageDispInfo();
                ComuSerialPortFirmware firmware = new ComuSerialPortFirmware(null, null, msg);
                firmware.Info.FileName = path;
                Assert.True(firmware.ReadFile());
                Assert.True(firmware.GetDataFirmwareStart(new byte[] { 0, 0x00, 0x10, 0x00, 0x00, 0x04, 0x00 }));

                byte[] first = firmware.MakeFirmwareWriteData();
                Assert.Equal(new byte[] { 0x00, 0x10, 0x00, 0x00, 0x01 }, first.Take(5).ToArray());
                Assert.Equal(3 + 256, first.Length);
                firmware.NextFileDataIdx();
                firmware.NextFileDataIdx();
                byte[] last = firmware.MakeFirmwareWriteData();
                Assert.Equal(new byte[] { 0x00, 0x12, 0x00 }, last.Take(3).ToArray());
                Assert.Equal(3 + 88, last.Length);
                Assert.Equal(new byte[] { 0x4C, 0xB4 }, firmware.MakeFirmwareVerifyData());

                // A busy detector refuses the start with its own message.
                Assert.False(firmware.GetDataFirmwareStart(new byte[] { 2, 0x00, 0x10, 0x00, 0x00, 0x04, 0x00 }));
                Assert.Equal("COMU_BUSY_E01_1", msg.MessageId);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
