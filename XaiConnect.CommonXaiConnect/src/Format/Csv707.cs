/*
 * Exposes the MData707 part of a MeasureInfo as ten read-only properties. Each carries a CsvInfo
 * attribute with a sequence number from 1 to 10 and a Japanese label. No data is copied: every
 * getter reads measureInfo at the moment it is called, so the caller must set measureInfo first,
 * and later changes to the underlying data show through. When measureInfo or its MData707 is null,
 * string properties give an empty string and the two distance counts give 0, so a missing record
 * reads as blank or zero instead of throwing.
 */
using PeltaLio.XaiConnect.Common.Class.Csv;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Format
{
    public class Csv707
    {
        /// <summary>
        /// Start and end times are passed through exactly as the string MData707 already holds,
        /// with no formatting or parsing here.
        /// </summary>
        [CsvInfo(1, "開始時刻")]
        public string StartDateTime
        {
            get
            {
                if (measureInfo == null || measureInfo.MData707 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData707.StartDateTime;
            }
        }

        [CsvInfo(2, "終了時刻")]
        public string EndDateTime
        {
            get
            {
                if (measureInfo == null || measureInfo.MData707 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData707.EndDateTime;
            }
        }

        /// <summary>
        /// The interval, result and date fields that follow are turned into text with ToString, so
        /// their printed form is whatever the stored type's ToString produces; if the interval
        /// holds the number 60, this property returns "60".
        /// </summary>
        [CsvInfo(3, "測定データロギング間隔（監視時）")]
        public string LoggingIntervalMonitoring
        {
            get
            {
                if (measureInfo == null || measureInfo.MData707 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData707.LoggingIntervalMonitoring.ToString();
            }
        }

        [CsvInfo(4, "測定データロギング間隔（警報時）")]
        public string LoggingIntervalAlarm
        {
            get
            {
                if (measureInfo == null || measureInfo.MData707 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData707.LoggingIntervalAlarm.ToString();
            }
        }

        [CsvInfo(5, "最終日常点検結果")]
        public string FinalBumpTestResult
        {
            get
            {
                if (measureInfo == null || measureInfo.MData707 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData707.FinalBumpTestResult.ToString();
            }
        }

        [CsvInfo(6, "最終日常点検日時")]
        public string FinalBumpTestDate
        {
            get
            {
                if (measureInfo == null || measureInfo.MData707 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData707.FinalBumpTestDate.ToString();
            }
        }

        [CsvInfo(7, "最終校正結果")]
        public string FinalProofreadingResult
        {
            get
            {
                if (measureInfo == null || measureInfo.MData707 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData707.FinalProofreadingResult.ToString();
            }
        }

        [CsvInfo(8, "最終校正日時")]
        public string FinalProofreadingDate
        {
            get
            {
                if (measureInfo == null || measureInfo.MData707 == null)
                {
                    return string.Empty;
                }

                return measureInfo.MData707.FinalProofreadingDate.ToString();
            }
        }

        /// <summary>
        /// Both distance properties are int, unlike the string properties above, and their labels
        /// give the unit as metres; a missing record yields 0, which cannot be told apart from a
        /// real zero distance.
        /// </summary>
        [CsvInfo(9, "累積走行距離(ｍ)")]
        public int CumulativeMileage
        {
            get
            {
                if (measureInfo == null || measureInfo.MData707 == null)
                {
                    return 0;
                }

                return measureInfo.MData707.CumulativeMileage;
            }
        }

        [CsvInfo(10, "GPS累積走行距離(ｍ)")]
        public int CumulativeMileageGps
        {
            get
            {
                if (measureInfo == null || measureInfo.MData707 == null)
                {
                    return 0;
                }
                return measureInfo.MData707.CumulativeMileageGps;
            }
        }

        /// <summary>
        ///  測定データ情報
        /// </summary>
        public MeasureInfo measureInfo { get; set; }
    }
}
