/*
 * Turns one detail sample of a measurement into CSV-ready text. Each read-only property reads one
 * member of the assigned Data304Detail and carries a CsvInfo attribute with a number from 1 to 18
 * and a Japanese label. Each getter checks only whether detail itself is set and returns
 * String.Empty if it is not. Values are read on every call, so one instance can serve successive
 * samples by reassigning detail between reads.
 */
namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Format
{
    using System;
    using PeltaLio.XaiConnect.Common.Class.Csv;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;

    /// <summary>計測詳細データのCSV出力形式</summary>
    public class Csv304Detail
    {
        /// <summary>
        /// Backing store for detail. It stays null until assigned, which makes every column empty
        /// text.
        /// </summary>
        private Data304Detail detailData = null;

        /// <summary>
        /// 計測詳細データ
        /// </summary>
        public Data304Detail detail
        {
            get { return this.detailData; }
            // Only the reference is kept. Getters read the assigned object on each call, so
            // changes made to it after assignment show up in later reads.
            set { this.detailData = value; }
        }

        /// <summary>
        /// 時刻データ
        /// </summary>
        [CsvInfo(1, @"時刻データ")]
        public string AlertTime
        {
            get
            {
                // This guard is the same in every column: only the detail object is checked, never
                // the member being read.
                if (detail == null) { return String.Empty; }

                // AlertTime is passed on as stored, so a null time becomes null in the row rather
                // than empty text. Every other column goes through ToString.
                return detail.AlertTime;
            }
        }

        /// <summary>
        /// 識別結果
        /// </summary>
        [CsvInfo(2, @"識別結果")]
        public string IdentificationResult
        {
            get
            {
                if (detail == null) { return String.Empty; }

                // The final identification result is written as its ToString text. The LEL-side
                // and VOL-side internal results are separate columns 9 and 10.
                return detail.IdentificationResult.ToString();
            }
        }

        /// <summary>
        /// 表示画面
        /// </summary>
        [CsvInfo(3, @"表示画面")]
        public string DisplayScreen
        {
            get
            {
                if (detail == null) { return String.Empty; }

                return detail.DisplayScreen.ToString();
            }
        }

        /// <summary>
        /// VOL固定アイコン
        /// </summary>
        [CsvInfo(4, @"VOL固定アイコン")]
        public string FixedIconVOL
        {
            get
            {
                if (detail == null) { return String.Empty; }

                // The icon and lamp states in columns 4 to 6 are written as their ToString text,
                // with no mapping to on/off words here.
                return detail.FixedIconVOL.ToString();
            }
        }

        /// <summary>
        /// LPG換算アイコン
        /// </summary>
        [CsvInfo(5, @"LPG換算アイコン")]
        public string ConversionIconLPG
        {
            get
            {
                if (detail == null) { return String.Empty; }

                return detail.ConversionIconLPG.ToString();
            }
        }

        /// <summary>
        /// 識別準備中ランプ状態
        /// </summary>
        [CsvInfo(6, @"識別準備中ランプ状態")]
        public string PreparingLampStatus
        {
            get
            {
                if (detail == null) { return String.Empty; }

                return detail.PreparingLampStatus.ToString();
            }
        }

        /// <summary>
        /// 酸素濃度値（％）
        /// </summary>
        [CsvInfo(7, @"酸素濃度値(％)")]
        public string ConcentrationValueOxygen
        {
            get
            {
                if (detail == null) { return String.Empty; }

                // The percent unit appears only in the label. The value is written exactly as
                // ToString renders it, with no rounding or unit added.
                return detail.ConcentrationValueOxygen.ToString();
            }
        }

        /// <summary>
        /// ガス濃度値
        /// </summary>
        [CsvInfo(8, @"ガス濃度値")]
        public string ConcentrationValueGas
        {
            get
            {
                if (detail == null) { return String.Empty; }

                return detail.ConcentrationValueGas.ToString();
            }
        }

        /// <summary>
        /// LEL側内部識別結果
        /// </summary>
        [CsvInfo(9, @"LEL側内部識別結果")]
        public string IdentificationResultLEL
        {
            get
            {
                if (detail == null) { return String.Empty; }

                return detail.IdentificationResultLEL.ToString();
            }
        }

        /// <summary>
        /// VOL側内部識別結果
        /// </summary>
        [CsvInfo(10, @"VOL側内部識別結果")]
        public string IdentificationResultVOL
        {
            get
            {
                if (detail == null) { return String.Empty; }

                return detail.IdentificationResultVOL.ToString();
            }
        }
        
        /// <summary>
        /// オートレンジ
        /// </summary>
        [CsvInfo(11, @"オートレンジ")]
        public string AutoRange
        {
            get
            {
                if (detail == null) { return String.Empty; }

                // The auto-range value is copied as its ToString text. No range conversion of the
                // concentration columns happens in this class.
                return detail.AutoRange.ToString();
            }
        }

        /// <summary>
        /// LPG換算状態
        /// </summary>
        [CsvInfo(12, @"LPG換算状態")]
        public string ConversionStatusLPG
        {
            get
            {
                if (detail == null) { return String.Empty; }

                return detail.ConversionStatusLPG.ToString();
            }
        }

        /// <summary>
        /// MLセンサ濃度値
        /// </summary>
        [CsvInfo(13, @"MLセンサ濃度値")]
        public string ConcentrationValueSensorML
        {
            get
            {
                if (detail == null) { return String.Empty; }

                return detail.ConcentrationValueSensorML.ToString();
            }
        }

        /// <summary>
        /// MLセンサ濃度値（遅延版）
        /// </summary>
        [CsvInfo(14, @"MLセンサ濃度値（遅延版）")]
        public string ConcentrationValueSensorML2
        {
            get
            {
                if (detail == null) { return String.Empty; }

                // Column 14 is the delayed ML reading. It sits next to the plain ML value in
                // column 13 and is converted the same way.
                return detail.ConcentrationValueSensorML2.ToString();
            }
        }

        /// <summary>
        /// SLセンサ濃度値
        /// </summary>
        [CsvInfo(15, @"SLセンサ濃度値")]
        public string ConcentrationValueSensorSL
        {
            get
            {
                if (detail == null) { return String.Empty; }

                return detail.ConcentrationValueSensorSL.ToString();
            }
        }

        /// <summary>
        /// MVセンサ濃度値
        /// </summary>
        [CsvInfo(16, @"MVセンサ濃度値")]
        public string ConcentrationValueSensorMV
        {
            get
            {
                if (detail == null) { return String.Empty; }

                // Columns 13 to 17 list the sensor concentrations in the order ML, ML delayed, SL,
                // MV, SV.
                return detail.ConcentrationValueSensorMV.ToString();
            }
        }

        /// <summary>
        /// SVセンサ濃度値
        /// </summary>
        [CsvInfo(17, @"SVセンサ濃度値")]
        public string ConcentrationValueSensorSV
        {
            get
            {
                if (detail == null) { return String.Empty; }

                return detail.ConcentrationValueSensorSV.ToString();
            }
        }

        /// <summary>
        /// 温度
        /// </summary>
        [CsvInfo(18, @"温度")]
        public string Temperature
        {
            get
            {
                if (detail == null) { return String.Empty; }

                // Temperature is the last column, 18. It is written without unit conversion.
                return detail.Temperature.ToString();
            }
        }
    }
}
