/*
 * Turns measurement records into columns of text for CSV output. Csv707Detail and Csv702Detail
 * each wrap one detail record, and Csv702 wraps the MData702 part of a MeasureInfo. Every column
 * is a read-only property tagged with a CsvInfo number and a Japanese title, and it reads the
 * wrapped object each time it is called. A caller therefore sets detail or measureInfo first and
 * then reads the columns. A missing wrapped object gives an empty string in every column rather
 * than an exception, and values that are not strings become text through their own ToString.
 */
using System;
using PeltaLio.XaiConnect.Common.Class;
using Csv = PeltaLio.XaiConnect.Common.Class.Csv;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Format
{
    /// <summary>
    /// Column view of one Data707Detail record with 14 columns. Nothing is cached, so reassigning
    /// detail changes the whole row without building a new object.
    /// </summary>
    public class Csv707Detail
    {
        /// <summary>
        /// When this is null, all 14 getters return the empty string, so an instance with no record
        /// still yields a full row of blank columns.
        /// </summary>
        public Data707Detail detail { get; set; }

        /// <summary>
        /// The CsvInfo numbers in this class run from 1 through 14 with no gaps or repeats, in the
        /// same order as the properties are declared.
        /// </summary>
        [Csv.CsvInfo(1, "時刻データ")]
        public string AlertTime
        {
            get
            {
                if (detail == null)
                {
                    return string.Empty;
                }

                // AlertTime is returned as is, without ToString. A null AlertTime on a present
                // detail therefore comes out as null, not as the empty string returned when detail
                // itself is null.
                return detail.AlertTime;
            }
        }

        [Csv.CsvInfo(2, "出力濃度レベル")]
        public string ConcentrationLevel
        {
            get
            {
                if (detail == null)
                {
                    return string.Empty;
                }

                // Values that are not strings go through their own ToString, so their text form,
                // such as number formatting, is set by the value's type and not by this class.
                return detail.ConcentrationLevel.ToString();
            }
        }

        [Csv.CsvInfo(3, "レンジ設定")]
        public string Range
        {
            get
            {
                if (detail == null)
                {
                    return string.Empty;
                }

                return detail.Range.ToString();
            }
        }

        [Csv.CsvInfo(4, "警報フラグ")]
        public string AlarmFlag
        {
            get
            {
                if (detail == null)
                {
                    return string.Empty;
                }

                return detail.AlarmFlag.ToString();
            }
        }

        [Csv.CsvInfo(5, "温度")]
        public string Temperature
        {
            get
            {
                if (detail == null)
                {
                    return string.Empty;
                }

                return detail.Temperature.ToString();
            }
        }

        [Csv.CsvInfo(6, "出力濃度AD値1")]
        public string ConcentrationAD1
        {
            get
            {
                if (detail == null)
                {
                    return string.Empty;
                }

                return detail.ConcentrationAD1.ToString();
            }
        }

        [Csv.CsvInfo(7, "出力濃度AD値2")]
        public string ConcentrationAD2
        {
            get
            {
                if (detail == null)
                {
                    return string.Empty;
                }

                return detail.ConcentrationAD2.ToString();
            }
        }

        [Csv.CsvInfo(8, "警報回数")]
        public string WarningCount
        {
            get
            {
                if (detail == null)
                {
                    return string.Empty;
                }

                return detail.WarningCount.ToString();
            }
        }

        /// <summary>
        /// Longitude comes before Latitude, in columns 9 and 10, which is the same order Csv702
        /// uses in its columns 6 and 7.
        /// </summary>
        [Csv.CsvInfo(9, "経度")]
        public string Longitude
        {
            get
            {
                if (detail == null)
                {
                    return string.Empty;
                }

                return detail.Longitude.ToString();
            }
        }

        [Csv.CsvInfo(10, "緯度")]
        public string Latitude
        {
            get
            {
                if (detail == null)
                {
                    return string.Empty;
                }

                return detail.Latitude.ToString();
            }
        }

        /// <summary>
        /// Two speeds are exported, GPS in column 11 and wheel in column 14, with the horizontal
        /// accuracy and the GPS direction between them.
        /// </summary>
        [Csv.CsvInfo(11, "速度(GPS)(km/h)")]
        public string SpeedGps
        {
            get
            {
                if (detail == null)
                {
                    return string.Empty;
                }

                return detail.SpeedGps.ToString();
            }
        }

        [Csv.CsvInfo(12, "水平方向精度(m)")]
        public string AccuracyHorizon
        {
            get
            {
                if (detail == null)
                {
                    return string.Empty;
                }

                return detail.AccuracyHorizon.ToString();
            }
        }

        [Csv.CsvInfo(13, "方位(GPS)")]
        public string DirectionGps
        {
            get
            {
                if (detail == null)
                {
                    return string.Empty;
                }

                return detail.DirectionGps.ToString();
            }
        }
        [Csv.CsvInfo(14, "速度(車輪)(km/h)")]
        public string SpeedWheel
        {
            get
            {
                if (detail == null)
                {
                    return string.Empty;
                }

                return detail.SpeedWheel.ToString();
            }
        }
    }

    /// <summary>
    /// Four-column view of one Data702Detail record. Time, concentration level and temperature also
    /// appear in Csv707Detail, but here temperature is column 4 instead of 5, and column 3 holds
    /// the sensitivity level instead of the range.
    /// </summary>
    public class Csv702Detail
    {
        /// <summary>
        /// A null detail blanks all four columns, in the same way as in Csv707Detail.
        /// </summary>
        public Data702Detail detail { get; set; }
        /// <summary>
        /// 時刻データ
        /// </summary>
        [Csv.CsvInfo(1, "時刻データ")]
        public string AlertTime
        {
            get
            {
                if(detail == null)
                {
                    return string.Empty;
                }

                // The text is passed through as in Csv707Detail, so a null AlertTime yields null
                // rather than the empty string.
                return detail.AlertTime;
            }
        }
        /// <summary>
        /// 出力濃度レベル
        /// </summary>
        [Csv.CsvInfo(2, "出力濃度レベル")]
        public string ConcentrationLevel
        {
            get
            {
                if (detail == null)
                {
                    return string.Empty;
                }

                return detail.ConcentrationLevel.ToString();
            }
        }

        /// <summary>
        /// 感度レベル
        /// </summary>
        [Csv.CsvInfo(3, "感度レベル")]
        public string SensitivityLevel
        {
            get
            {
                if (detail == null)
                {
                    return string.Empty;
                }

                return detail.SensitivityLevel.ToString();
            }
        }

        /// <summary>
        /// 温度
        /// </summary>
        [Csv.CsvInfo(4, "温度")]
        public string Temperature
        {
            get
            {
                if (detail == null)
                {
                    return string.Empty;
                }

                return detail.Temperature.ToString();
            }
        }
    }

    /// <summary>
    /// Header view of one measurement with 17 columns. Every column reads from
    /// measureInfo.MData702, never from fields of measureInfo itself.
    /// </summary>
    public class Csv702
    {
        /// <summary>
        /// Both measureInfo and its MData702 must be set for any column to have content. If either
        /// one is null, all 17 getters return the empty string.
        /// </summary>
        public MeasureInfo measureInfo { get; set; }
        [Csv.CsvInfo(1, "開始時刻")]
        public string StartDateTime
        {
            get
            {
                // The || stops at the first null it finds, so MData702 is read only after
                // measureInfo is known to exist. Reversing the two tests would throw when
                // measureInfo is null.
                if (measureInfo == null || measureInfo.MData702 == null)
                {
                    return string.Empty;
                }

                // The start and end times are passed through unchanged, so a null value in
                // MData702 comes out as null and not as the empty string.
                return measureInfo.MData702.StartDateTime;
            }
        }

        [Csv.CsvInfo(2, "終了時刻")]
        public string EndDateTime
        {
            get
            {
                if (measureInfo == null || measureInfo.MData702 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData702.EndDateTime;
            }
        }

        [Csv.CsvInfo(3, "測定データロギング間隔（監視時）")]
        public string LoggingIntervalMonitoring
        {
            get
            {
                if (measureInfo == null || measureInfo.MData702 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData702.LoggingIntervalMonitoring.ToString();
            }
        }

        [Csv.CsvInfo(4, "測定データロギング間隔（警報時）")]
        public string LoggingIntervalAlarm
        {
            get
            {
                if (measureInfo == null || measureInfo.MData702 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData702.LoggingIntervalAlarm.ToString();
            }
        }

        [Csv.CsvInfo(5, "ガス種ID")]
        public string GasKindId
        {
            get
            {
                if (measureInfo == null || measureInfo.MData702 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData702.GasKindId.ToString();
            }
        }

        [Csv.CsvInfo(6, "経度")]
        public string Longitude
        {
            get
            {
                if (measureInfo == null || measureInfo.MData702 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData702.Longitude.ToString();
            }
        }

        [Csv.CsvInfo(7, "緯度")]
        public string Latitude
        {
            get
            {
                if (measureInfo == null || measureInfo.MData702 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData702.Latitude.ToString();
            }
        }

        /// <summary>
        /// From column 8 on, the columns come in result and date pairs, with the result on an even
        /// number and its date on the next odd one: bump test 8 and 9, FinalProofreading 10 and 11,
        /// Gas1 12 and 13, Gas2 14 and 15, Pump 16 and 17.
        /// </summary>
        [Csv.CsvInfo(8, "最終日常点検結果")]
        public string FinalBumpTestResult
        {
            get
            {
                if (measureInfo == null || measureInfo.MData702 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData702.FinalBumpTestResult.ToString();
            }
        }

        [Csv.CsvInfo(9, "最終日常点検日時")]
        public string FinalBumpTestDate
        {
            get
            {
                if (measureInfo == null || measureInfo.MData702 == null)
                {
                    return string.Empty;
                }

                // The date is turned into text by its own type's ToString and not by a format
                // string, so this class does not fix the date layout in the CSV.
                return measureInfo.MData702.FinalBumpTestDate.ToString();
            }
        }

        [Csv.CsvInfo(10, "最終校正結果")]
        public string FinalProofreadingResult
        {
            get
            {
                if (measureInfo == null || measureInfo.MData702 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData702.FinalProofreadingResult.ToString();
            }
        }

        [Csv.CsvInfo(11, "最終校正日時")]
        public string FinalProofreadingDate
        {
            get
            {
                if (measureInfo == null || measureInfo.MData702 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData702.FinalProofreadingDate.ToString();
            }
        }

        [Csv.CsvInfo(12, "ガス１最終校正結果")]
        public string Gas1FinalProofreadingResult
        {
            get
            {
                if (measureInfo == null || measureInfo.MData702 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData702.Gas1FinalProofreadingResult.ToString();
            }
        }

        [Csv.CsvInfo(13, "ガス１最終校正日時")]
        public string Gas1FinalProofreadingDate
        {
            get
            {
                if (measureInfo == null || measureInfo.MData702 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData702.Gas1FinalProofreadingDate.ToString();
            }
        }

        [Csv.CsvInfo(14, "ガス２最終校正結果")]
        public string Gas2FinalProofreadingResult
        {
            get
            {
                if (measureInfo == null || measureInfo.MData702 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData702.Gas2FinalProofreadingResult.ToString();
            }
        }

        [Csv.CsvInfo(15, "ガス２最終校正日時")]
        public string Gas2FinalProofreadingDate
        {
            get
            {
                if (measureInfo == null || measureInfo.MData702 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData702.Gas2FinalProofreadingDate.ToString();
            }
        }

        [Csv.CsvInfo(16, "ポンプ流量最終校正結果")]
        public string PumpFinalProofreadingResult
        {
            get
            {
                if (measureInfo == null || measureInfo.MData702 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData702.PumpFinalProofreadingResult.ToString();
            }
        }

        [Csv.CsvInfo(17, "ポンプ流量最終校正日時")]
        public string PumpFinalProofreadingDate
        {
            get
            {
                if (measureInfo == null || measureInfo.MData702 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData702.PumpFinalProofreadingDate.ToString();
            }
        }
    }
}
