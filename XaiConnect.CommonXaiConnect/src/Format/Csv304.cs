/*
 * Turns one measurement's summary record into CSV-ready text. Each read-only property reads one
 * value from the MData304 block of the assigned MeasureInfo, converts it to a string, and carries
 * a CsvInfo attribute with a number from 1 to 19 and a Japanese label. Nothing is cached: values
 * are read from measureInfo each time a getter runs. So measureInfo must be assigned before
 * reading, and assigning a different one changes every column at once. Only the
 * identification-result column needs extra work, which the private list formatter at the end does.
 */
namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Format
{
    using System.Collections.Generic;
    using PeltaLio.XaiConnect.Common.Class.Csv;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;

    /// <summary>計測データのCSV出力形式</summary>
    public class Csv304
    {
        /// <summary>
        /// Backing store for measureInfo. It starts null, so every column reads as empty text until
        /// a MeasureInfo is assigned.
        /// </summary>
        private MeasureInfo info = null;

        /// <summary>
        /// 計測ファイル情報
        /// </summary>
        public MeasureInfo measureInfo
        {
            get { return this.info; }
            // No validation is done on assignment. Setting null is accepted and turns every column
            // back into empty text.
            set { this.info = value; }
        }

        /// <summary>
        /// 開始日時
        /// </summary>
        [CsvInfo(1, @"開始時刻")]
        public string StartDateTime
        {
            get
            {
                // This guard is repeated in every column. A missing MeasureInfo or a missing
                // MData304 both give String.Empty, so every column still yields a string instead
                // of throwing.
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                    return string.Empty;
                }

                // The stored string is passed on unchanged, so a null start time comes through as
                // null rather than empty text, unlike the ToString-based columns below.
                return this.measureInfo.MData304.StartDateTime;
            }
        }

        /// <summary>
        /// 終了日時
        /// </summary>
        [CsvInfo(2, @"終了時刻")]
        public string EndDateTime
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                    return string.Empty;
                }

                // Same pass-through as the start time. Nothing checks here that the end time is
                // later than the start time.
                return this.measureInfo.MData304.EndDateTime;
            }
        }

        /// <summary>
        /// ログ種別
        /// </summary>
        [CsvInfo(3, @"ログ種別")]
        public string LogKind
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                    return string.Empty;
                }

                // The cell text is whatever LogKind's own ToString produces, so changing the type
                // of LogKind changes what appears in the CSV.
                return this.measureInfo.MData304.LogKind.ToString();
            }
        }

        /// <summary>
        /// 1日内の連番
        /// </summary>
        [CsvInfo(4, @"1日内の連番")]
        public string DayNo
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                    return string.Empty;
                }

                // DayNo is converted the same way. No zero padding or width is applied here.
                return this.measureInfo.MData304.DayNo.ToString();
            }
        }

        /// <summary>
        /// マイコンFWバージョン
        /// </summary>
        [CsvInfo(5, @"マイコンFWバージョン")]
        public string FWVersion
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                   return string.Empty;
                }

                return this.measureInfo.MData304.FWVersion.ToString();
            }
        }

        /// <summary>
        /// 最終日常点検結果
        /// </summary>
        [CsvInfo(6, @"最終日常点検結果")]
        public string FinalBumpTestResult
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.MData304.FinalBumpTestResult.ToString();
            }
        }

        /// <summary>
        /// 最終日常点検日時
        /// </summary>
        [CsvInfo(7, @"最終日常点検日時")]
        public string FinalBumpTestDate
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                    return string.Empty;
                }

                // The date is converted with ToString here. The profile export instead takes its
                // final bump-test date as a ready-made string, so the two outputs can format the
                // same kind of value differently.
                return this.measureInfo.MData304.FinalBumpTestDate.ToString();
            }
        }

        /// <summary>
        /// 最終校正結果
        /// </summary>
        [CsvInfo(8, @"最終校正結果")]
        public string FinalProofreadingResult
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.MData304.FinalProofreadingResult.ToString();
            }
        }

        /// <summary>
        /// 最終校正日時
        /// </summary>
        [CsvInfo(9, @"最終校正日時")]
        public string FinalProofreadingDate
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.MData304.FinalProofreadingDate.ToString();
            }
        }

        /// <summary>
        /// 全識別結果[識別不能、CH4、13A、13A又はその他、LPG又はその他、未識別、識別中]
        /// </summary>
        [CsvInfo(10, @"全識別結果[識別不能、CH4、13A、13A又はその他、LPG又はその他、未識別、識別中]")]
        public string IdentificationResultAll
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                    return string.Empty;
                }

                // This is the only column built from a list rather than a single value: all
                // identification codes are folded into one cell. The list must be non-null,
                // because the formatter reads its Count before anything else.
                return this.FormatIdentificationResults(this.measureInfo.MData304.IdentificationResultAll);
            }
        }

        /// <summary>
        /// 総合レンジ
        /// </summary>
        [CsvInfo(11, @"総合レンジ")]
        public string TotalRange
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                    return string.Empty;
                }

                // The total range goes through ToString with no unit or scaling added.
                return this.measureInfo.MData304.TotalRange.ToString();
            }
        }

        /// <summary>
        /// 総合識別結果
        /// </summary>
        [CsvInfo(12, @"総合識別結果")]
        public string IdentificationResultTotal
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.MData304.IdentificationResultTotal.ToString();
            }
        }

        /// <summary>
        /// 終了事由
        /// </summary>
        [CsvInfo(13, @"終了事由")]
        public string EndReason
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                    return string.Empty;
                }

                // The end reason is written as its ToString text.
                return this.measureInfo.MData304.EndReason.ToString();
            }
        }

        /// <summary>
        /// MLセンサ濃度最終値
        /// </summary>
        [CsvInfo(14, @"MLセンサ濃度最終値")]
        public string LastValueSensorML
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                    return string.Empty;
                }

                // Columns 14 to 16 give the ML sensor's last, peak and average values in that
                // order.
                return this.measureInfo.MData304.LastValueSensorML.ToString();
            }
        }

        /// <summary>
        /// MLセンサ濃度ピーク値
        /// </summary>
        [CsvInfo(15, @"MLセンサ濃度ピーク値")]
        public string PeakValueSensorML
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.MData304.PeakValueSensorML.ToString();
            }
        }

        /// <summary>
        /// MLセンサ濃度平均
        /// </summary>
        [CsvInfo(16, @"MLセンサ濃度平均")]
        public string AverageValueSensorML
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.MData304.AverageValueSensorML.ToString();
            }
        }

        /// <summary>
        /// MVセンサ濃度最終値
        /// </summary>
        [CsvInfo(17, @"MVセンサ濃度最終値")]
        public string LastValueSensorMV
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                    return string.Empty;
                }

                // Columns 17 to 19 repeat the same last, peak and average order for the MV sensor.
                return this.measureInfo.MData304.LastValueSensorMV.ToString();
            }
        }

        /// <summary>
        /// MVセンサ濃度ピーク値
        /// </summary>
        [CsvInfo(18, @"MVセンサ濃度ピーク値")]
        public string PeakValueSensorMV
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.MData304.PeakValueSensorMV.ToString();
            }
        }

        /// <summary>
        /// MVセンサ濃度平均
        /// </summary>
        [CsvInfo(19, @"MVセンサ濃度平均")]
        public string AverageValueSensorMV
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.MData304 == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.MData304.AverageValueSensorMV.ToString();
            }
        }

        /// <summary>
        /// Joins a list of integer codes into one text cell. It starts from the Separator resource,
        /// adds the PlusSigns resource before each code, drops the first two characters with
        /// Substring(2), and wraps what is left in ListStart and ListEnd. For example, codes [1, 3]
        /// build Separator + PlusSigns + "1" + PlusSigns + "3" before the trim. An empty list
        /// returns the Unknown resource instead.
        /// </summary>
        private string FormatIdentificationResults(List<int> results)
        {
            // Substring(2) below removes exactly two characters from the front, so the output
            // depends on the combined length of Separator and the first PlusSigns.
            string result = Resource.StrRef.Separator;
            // With no codes, the result is the Unknown text, not an empty ListStart + ListEnd
            // pair, and the trimming step is never reached.
            if (results.Count == 0)
            {
                return Resource.StrRef.Unknown;
            }

            for (int i = 0; i < results.Count; i++)
            {
                // Each code is appended with int's default text form. Every pass creates a new
                // string, so the cost grows with the number of codes.
                result = result + Resource.StrRef.PlusSigns + results[i];
            }

            // The resource texts are joined around the trimmed string in a fixed order: ListStart,
            // then the codes, then ListEnd.
            return Resource.StrRef.ListStart + result.Substring(2) + Resource.StrRef.ListEnd;
        }
    }
}
