using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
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

        [Fact]
        public void ProfileModelByteChoosesTheFamilyAndItsLayout()
        {
            // 707 layout: 98 fixed bytes, the six text lengths at 92..97, then the texts.
            byte[] text = Encoding.GetEncoding("shift_jis").GetBytes("会社");
            byte[] data = new byte[98 + text.Length];
            Encoding.ASCII.GetBytes("SN00000001").CopyTo(data, 0);
            new byte[] { 0x0A, 0, 0, 0, 0, 0, 0, 0x01 }.CopyTo(data, 10);
            data[92] = (byte)text.Length;
            text.CopyTo(data, 98);

            ProfileInfo profile;
            Assert.True(new AnalysisComuDataProfile(this.common).GetDataProfileInfo(AnalysisDefine.ResponseKinds.Profile, data, out profile));
            Assert.Equal((int)CommonEnum.DataTypes.Type707, profile.DetectorType);
            Assert.Equal("XP-707Ⅲai", profile.DetectorModelName);
            Assert.Equal("P_SN00000001", profile.ProfileKey);
            Assert.Equal("会社", profile.UserInfo1);
        }

        [Fact]
        public void Measure333GivesValueTextAndTimeByDataMode()
        {
            byte[] h1 = Rec(20, 0, 0x24, 0x01, 0x02, 0x03, 0x04, 0x05);
            byte[] heads = Join(h1, Rec(20, 14), Rec(20, 15), Rec(20, 16));
            // Data1: one reading, then the end marker 00 80.
            byte[] data1 = Rec(20, 20, 0x10, 0x20, 0x30, 0xE8, 0x03, 25, 0x00, 0x80);
            // Data4: value 1234, judge 1, measurement time 30 s.
            byte[] data4 = Rec(20, 23, 0x10, 0x21, 0x00, 0xD2, 0x04, 25, 1, 0, 0, 0, 0, 30);
            byte[] data2 = Rec(20, 21, 0x10, 0x22, 0x00, 0x88, 0x13, 25);
            byte[] footer = Rec(20, 3, 0x24, 0x01, 0x02, 0x04, 0x00, 0x00);

            List<Data333> list;
            Assert.True(new AnalysisComuData333(this.common).GetDataMeasure(
                Join(heads, data1, data4, footer, heads, data1, data2, footer, heads, data1), out list));

            Assert.Equal(3, list.Count);
            Assert.Equal("2024/01/02 03:04:05", list[0].StartDateTime);
            Assert.Equal(CommonEnum.DataModes333.Decision, list[0].DataMode);
            Assert.Equal("0.123vol%", list[0].ShowMeasuredValue);
            Assert.Equal("30秒", list[0].ShowMeasuredTime);
            Assert.Equal("10:21:00", list[0].DataRecordDecision1.AlertTime);
            // Data2 holds the peak: 5000 is over range.
            Assert.Equal(CommonEnum.DataModes333.Peek, list[1].DataMode);
            Assert.Equal("オーバーレンジ", list[1].ShowMeasuredValue);
            // A session of monitor readings only, with no footer, is kept and shows no value.
            Assert.Equal(CommonEnum.DataModes333.Monitor, list[2].DataMode);
            Assert.Equal(1000, list[2].DataRecords[0].MeasuredValue);
            Assert.Equal(0, list[2].MeasuredValue);
            Assert.Equal("", list[2].ShowMeasuredValue);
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
    }
}
