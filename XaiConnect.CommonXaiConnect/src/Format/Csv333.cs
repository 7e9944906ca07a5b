/*
 * Turns measurement data into CSV-ready rows: each class exposes read-only string properties
 * tagged with CsvInfo, which pairs a consecutive number from 1 with a header text. A caller first
 * assigns the source object (measureInfo, or detail1 and detail2) and then reads the properties.
 * Every getter recomputes its value from that source on each read, and no class stores a formatted
 * value of its own. Where a getter's null checks find a missing source object, the cell becomes
 * string.Empty. All four detail-row classes format their measured value through
 * Csv333Common.GetMeasuredValue, so they share one out-of-detection cutoff.
 */
using PeltaLio.XaiConnect.Common.Class.Csv;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Format
{
    /// <summary>
    /// Summary row built from measureInfo.MData333 with fifteen columns. Every getter checks both
    /// measureInfo and MData333 before reading, so an instance whose measureInfo is unset, or whose
    /// MData333 is null, produces fifteen empty cells instead of throwing.
    /// </summary>
    public class Csv333
    {
        /// <summary>
        /// This is the only state the class has, and every column reads from its MData333 member.
        /// Reassigning it changes what all fifteen getters return on their next read, because
        /// nothing is cached.
        /// </summary>
        public MeasureInfo measureInfo { get; set; }

        /// <summary>
        /// The CsvInfo numbers in this class run from 1 to 15 without gaps. A new column needs a
        /// number that keeps the sequence, and its getter needs the same two-level null guard as
        /// the others.
        /// </summary>
        [CsvInfo(1, "開始時刻")]
        public string  StartDateTime{
            get {
                // The guard uses short-circuit OR, so MData333 is never dereferenced when
                // measureInfo itself is null.
                if ( measureInfo == null || measureInfo.MData333 == null) { 
                    return string.Empty;
                }
                // StartDateTime and EndDateTime are passed through as stored, with no ToString. If
                // MData333 holds null there, the cell is null rather than empty.
                return measureInfo.MData333.StartDateTime;
            }
        }

        [CsvInfo(2, "終了時刻")]
        public string EndDateTime
        {
            get {
                if (measureInfo == null || measureInfo.MData333 == null) { 
                    return string.Empty;
                }
                return measureInfo.MData333.EndDateTime;
            }
        }

        [CsvInfo(3, "測定データロギング間隔１")]
        public string LoggingIntervalMonitoring
        {
            get {
                if (measureInfo == null || measureInfo.MData333 == null) { 
                    return string.Empty;
                }
                // Both logging intervals are converted with ToString, so the text in the cell
                // follows that field type's default formatting.
                return measureInfo.MData333.LoggingInterval1.ToString();
            }
        }

        [CsvInfo(4, "測定データロギング間隔２")]
        public string LoggingIntervalAlarm
        {
            get {
                if (measureInfo == null || measureInfo.MData333 == null) { 
                    return string.Empty;
                }
                return measureInfo.MData333.LoggingInterval2.ToString();
            }
        }

        [CsvInfo(5, "ガス種ID")]
        public string GasKindId
        {
            get {
                if (measureInfo == null || measureInfo.MData333 == null) { 
                    return string.Empty;
                }
                // The gas kind ID is written through ToString, which gives its default text and
                // not a looked-up name.
                return measureInfo.MData333.GasKindId.ToString();
            }
        }

        [CsvInfo(6, "最終日常点検結果")]
        public string FinalBumpTestResult
        {
            get {
                if (measureInfo == null || measureInfo.MData333 == null) { 
                    return string.Empty;
                }
                return measureInfo.MData333.FinalBumpTestResult.ToString();
            }
        }

        [CsvInfo(7, "最終日常点検日時")]
        public string FinalBumpTestDate
        {
            get {
                if (measureInfo == null || measureInfo.MData333 == null) { 
                    return string.Empty;
                }
                // This date goes through ToString, unlike StartDateTime, so its text depends on
                // the field's own type and ToString override.
                return measureInfo.MData333.FinalBumpTestDate.ToString();
            }
        }

        [CsvInfo(8, "最終校正結果")]
        public string FinalProofreadingResult
        {
            get {
                if (measureInfo == null || measureInfo.MData333 == null) { 
                    return string.Empty;
                }
                // The remaining columns, 8 to 15, come in result/date pairs: calibration, low
                // concentration, high concentration and pump. Each follows the same
                // guard-then-ToString pattern.
                return measureInfo.MData333.FinalProofreadingResult.ToString();
            }
        }

        [CsvInfo(9, "最終校正日時")]
        public string FinalProofreadingDate
        {
            get {
                if (measureInfo == null || measureInfo.MData333 == null) { 
                    return string.Empty;
                }
                return measureInfo.MData333.FinalProofreadingDate.ToString();
            }
        }

        [CsvInfo(10, "最終低濃度校正結果")]
        public string FinalLowConcentrationResult
        {
            get {
                if (measureInfo == null || measureInfo.MData333 == null) { 
                    return string.Empty;
                }
                return measureInfo.MData333.FinalLowConcentrationResult.ToString();
            }
        }

        [CsvInfo(11, "最終低濃度校正日時")]
        public string FinalLowConcentrationDate
        {
            get {
                if (measureInfo == null || measureInfo.MData333 == null) { 
                    return string.Empty;
                }
                return measureInfo.MData333.FinalLowConcentrationDate.ToString();
            }
        }

        [CsvInfo(12, "最終高濃度校正結果")]
        public string FinalHighConcentrationResult
        {
            get {
                if (measureInfo == null || measureInfo.MData333 == null) { 
                    return string.Empty;
                }
                return measureInfo.MData333.FinalHighConcentrationResult.ToString();
            }
        }

        [CsvInfo(13, "最終高濃度校正日時")]
        public string FinalHighConcentrationDate
        {
            get {
                if (measureInfo == null || measureInfo.MData333 == null) { 
                    return string.Empty;
                }
                return measureInfo.MData333.FinalHighConcentrationDate.ToString();
            }
        }

        [CsvInfo(14, "pump 最終校正結果")]
        public string FinalPumpConcentrationResult
        {
            get {
                if (measureInfo == null || measureInfo.MData333 == null) { 
                    return string.Empty;
                }
                return measureInfo.MData333.FinalPumpConcentrationResult.ToString();
            }
        }

        [CsvInfo(15, "pump 最終校正日時")]
        public string FinalPumpConcentrationDate
        {
            get {
                if (measureInfo == null || measureInfo.MData333 == null) { 
                    return string.Empty;
                }
                return measureInfo.MData333.FinalPumpConcentrationDate.ToString();
            }
        }
    }

    /// <summary>
    /// Holds the measured-value formatting that Csv333DetailDecision, Csv333DetailAverage,
    /// Csv333DetailPeek and Csv333Detail all call. A change here changes column 2 of all four row
    /// types at once.
    /// </summary>
    public static class Csv333Common{
        /// <summary>
        /// Formats one reading for a CSV cell. A null detail gives string.Empty; a reading of 5000
        /// or more gives the fixed CsvCoefficient.OUT_OF_DETECTION_FORMAT text; any lower value
        /// gives its own ToString text.
        /// </summary>
        public static string GetMeasuredValue(Data333Detail1 detail1)
        {
            // The null check comes first because the caller passes its detail1 property straight
            // through, and that property may still be unset.
            if (detail1 == null)
            {
                return string.Empty;
            }
            // The comparison is inclusive. A reading of 4999 is written as 4999, while exactly
            // 5000, or 12000, is written as the out-of-detection text and the number itself does
            // not appear.
            if (detail1.MeasuredValue >= 5000)
            {
                return CsvCoefficient.OUT_OF_DETECTION_FORMAT;
            }
            // Readings below the cutoff, zero and negative values included, reach this line and
            // are written unchanged.
            return detail1.MeasuredValue.ToString();
        }
    }
    /// <summary>
    /// 333モードのデータ。
    /// </summary>
    public class Csv333DetailDecision
    {
        /// <summary>
        /// Source for columns 1 to 4. When it is null, those four cells are empty, and column 2 is
        /// empty through GetMeasuredValue's own null check.
        /// </summary>
        public Data333Detail1 detail1 { get; set; }
        /// <summary>
        /// Source for columns 5 to 11. It is checked separately from detail1, so a row can be
        /// written with only one of the two set; the other group's cells then come out empty.
        /// </summary>
        public Data333Detail2 detail2 { get; set; }

        /// <summary>
        /// The first four columns match Csv333DetailAverage exactly in number, header and value.
        /// Keep the two in step if either changes.
        /// </summary>
        [CsvInfo(1, "時刻データ")]
        public string AlertTime
        {
            get {
                if (detail1 == null)
                {
                    return string.Empty;
                }
                // The alert time is a string passed through directly, so a null field yields a
                // null cell rather than an empty one.
                return detail1.AlertTime;
            }
        }

        [CsvInfo(2, "平均値")]
        public string MeasuredValue
        {
            get {
                // Uses no guard of its own, since GetMeasuredValue already maps a null detail1 to
                // string.Empty.
                return Csv333Common.GetMeasuredValue(detail1);
            }
        }

        [CsvInfo(3, "温度")]
        public string Temperature
        {
            get {
                if (detail1 == null)
                {
                    return string.Empty;
                }
                return detail1.Temperature.ToString();
            }
        }

        [CsvInfo(4, "判定情報")]
        public string JudgeInfo
        {
            get {
                if (detail1 == null)
                {
                    return string.Empty;
                }
                // JudgeInfo goes through ToString, so the cell carries that field's default text
                // form.
                return detail1.JudgeInfo.ToString();
            }
        }

        [CsvInfo(5, "判定モード:対象機器表記")]
        public string TargetDeviceNotation
        {
            get {
                // Every detail2 column from here to 11 repeats this null check and then converts
                // the field with ToString, so thresholds AL1 and AL2 are written in their default
                // text form.
                if (detail2 == null)
                {
                    return string.Empty;
                }
                return detail2.TargetDeviceNotation.ToString();
            }
        }

        [CsvInfo(6, "判定モード:不完全燃焼防止機能付")]
        public string WithPreventionFunction
        {
            get {
                if (detail2 == null)
                {
                    return string.Empty;
                }
                return detail2.WithPreventionFunction.ToString();
            }
        }

        [CsvInfo(7, "判定モード:製造年月")]
        public string ManufacturingDate
        {
            get {
                if (detail2 == null)
                {
                    return string.Empty;
                }
                // The manufacturing date comes from detail2 and is converted with ToString. It is
                // unrelated to Csv333Profile.ManufactureDate, which reads from the profile.
                return detail2.ManufacturingDate.ToString();
            }
        }

        [CsvInfo(8, "判定モード:測定モード")]
        public string MeasurementMode
        {
            get {
                if (detail2 == null)
                {
                    return string.Empty;
                }
                return detail2.MeasurementMode.ToString();
            }
        }

        [CsvInfo(9, "判定モード:測定時間")]
        public string MeasurementTime
        {
            get {
                if (detail2 == null)
                {
                    return string.Empty;
                }
                return detail2.MeasurementTime.ToString();
            }
        }

        [CsvInfo(10, "判定モード:判定閾値 AL1")]
        public string DeterminationThresholdAL1
        {
            get {
                if (detail2 == null)
                {
                    return string.Empty;
                }
                return detail2.DeterminationThresholdAL1.ToString();
            }
        }

        [CsvInfo(11, "判定モード:判定閾値 AL2")]
        public string DeterminationThresholdAL2
        {
            get {
                if (detail2 == null)
                {
                    return string.Empty;
                }
                return detail2.DeterminationThresholdAL2.ToString();
            }
        }

    }
    /// <summary>
    /// 333モードのデータ。
    /// </summary>
    public class Csv333DetailAverage
    {
        /// <summary>
        /// Average-mode row with four columns taken only from detail1. Each column reads the same
        /// field as the same-numbered column in Csv333DetailDecision.
        /// </summary>
        public Data333Detail1 detail1 { get; set; }

        [CsvInfo(1, "時刻データ")]
        public string AlertTime
        {
            get {
                if (detail1 == null)
                {
                    return string.Empty;
                }
                return detail1.AlertTime;
            }
        }

        [CsvInfo(2, "平均値")]
        public string MeasuredValue
        {
            get {
                // The average goes through the shared formatter, so averages at or above 5000 are
                // also replaced by the out-of-detection text.
                return Csv333Common.GetMeasuredValue(detail1);
            }
        }

        [CsvInfo(3, "温度")]
        public string Temperature
        {
            get {
                if (detail1 == null)
                {
                    return string.Empty;
                }
                return detail1.Temperature.ToString();
            }
        }

        [CsvInfo(4, "判定情報")]
        public string JudgeInfo
        {
            get {
                if (detail1 == null)
                {
                    return string.Empty;
                }
                return detail1.JudgeInfo.ToString();
            }
        }
    }
    /// <summary>
    /// 333モードのデータ。
    /// </summary>
    public class Csv333DetailPeek
    {
        /// <summary>
        /// Peak-mode row with three columns: time, value and temperature, with no judge-info
        /// column.
        /// </summary>
        public Data333Detail1 detail1 { get; set; }

        [CsvInfo(1, "時刻データ")]
        public string AlertTime
        {
            get {
                if (detail1 == null)
                {
                    return string.Empty;
                }
                return detail1.AlertTime;
            }
        }

        /// <summary>
        /// Only the header differs from the other detail rows. The value is still
        /// detail1.MeasuredValue, formatted by GetMeasuredValue with the same 5000 cutoff.
        /// </summary>
        [CsvInfo(2, "ピーク値")]
        public string MeasuredValue
        {
            get {
                return Csv333Common.GetMeasuredValue(detail1);
            }
        }

        [CsvInfo(3, "温度")]
        public string Temperature
        {
            get {
                if (detail1 == null)
                {
                    return string.Empty;
                }
                return detail1.Temperature.ToString();
            }
        }

    }
    /// <summary>
    /// Plain detail row with the same three columns and sources as Csv333DetailPeek. Only the
    /// column 2 header text differs.
    /// </summary>
    public class Csv333Detail
    {
        public Data333Detail1 detail1 { get; set; }

        [CsvInfo(1, "時刻データ")]
        public string AlertTime
        {
            get {
                if (detail1 == null)
                {
                    return string.Empty;
                }
                return detail1.AlertTime;
            }
        }

        /// <summary>
        /// The value comes from the shared formatter, so a reading of 5000 or more becomes the
        /// out-of-detection text here as well.
        /// </summary>
        [CsvInfo(2, "測定値")]
        public string MeasuredValue
        {
            get {
                return Csv333Common.GetMeasuredValue(detail1);
            }
        }

        [CsvInfo(3, "温度")]
        public string Temperature
        {
            get {
                if (detail1 == null)
                {
                    return string.Empty;
                }
                return detail1.Temperature.ToString();
            }
        }
    }
    /// <summary>
    /// Device profile row with 33 columns from measureInfo.Profile, plus a few columns from
    /// Profile.ProfileSp. Every getter first checks measureInfo and Profile, and returns
    /// string.Empty if either is null.
    /// </summary>
    public class Csv333Profile
    {
        /// <summary>
        /// This is the only assignable state. All 33 columns read through it on every access.
        /// </summary>
        public MeasureInfo measureInfo { get; set; }

        [CsvInfo(1, "本体S/N")]
        public string SerialNo
        {
            get {
                // For string fields such as the detector serial number, some getters also check
                // the field itself. The cell is then string.Empty instead of null when the profile
                // has no value.
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.DetectorSN == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.DetectorSN;
            }
        }

        [CsvInfo(2, "本体型式")]
        public string DataType
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                // Non-string profile fields, such as the detector type, are converted with
                // ToString, so their default text form goes into the cell.
                return measureInfo.Profile.DetectorType.ToString();
            }
        }

        [CsvInfo(3, "検知器機種コード")]
        public string DetectorModel
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.DetectorModel.ToString();
            }
        }

        [CsvInfo(4, "検知器機種名")]
        public string DetectorModelName
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                // The model name has no null check on the field itself, so a null name reaches the
                // CSV as null rather than as an empty string.
                return measureInfo.Profile.DetectorModelName;
            }
        }

        [CsvInfo(5, "検知対象ガス種1")]
        public string TargetGasKind1
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                // Target gas kinds 1 and 2 are read from the nested ProfileSp object rather than
                // directly from Profile.
                return measureInfo.Profile.ProfileSp.TargetGasKind1.ToString();
            }
        }

        [CsvInfo(6, "検知対象ガス種2")]
        public string TargetGasKind2
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.ProfileSp.TargetGasKind2.ToString();
            }
        }

        [CsvInfo(7, "日常点検1ガス種")]
        public string BumpTest1GasKind
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                // Columns 7 to 10 hold bump-test gas kinds and concentrations for tests 1 and 2.
                // All four are converted with ToString after the profile guard.
                return measureInfo.Profile.BumpTest1GasKind.ToString();
            }
        }

        [CsvInfo(8, "日常点検2ガス種")]
        public string BumpTest2GasKind
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.BumpTest2GasKind.ToString();
            }
        }

        [CsvInfo(9, "日常点検1ガス濃度")]
        public string BumpTest1GasConc
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.BumpTest1GasConc.ToString();
            }
        }

        [CsvInfo(10, "日常点検2ガス濃度")]
        public string BumpTest2GasConc
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.BumpTest2GasConc.ToString();
            }
        }

        [CsvInfo(11, "ポンプS/N")]
        public string PumpSN
        {
            get {
                // Pump, sensor, software version, lot number and Bluetooth ID each add a null
                // check on their own string, so each yields string.Empty rather than null.
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.PumpSN == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.PumpSN;
            }
        }

        [CsvInfo(12, "センサS/N")]
        public string SensorSN
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.SensorSN == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.SensorSN;
            }
        }

        [CsvInfo(13, "現状ソフトウェアVER.")]
        public string SoftwareVer
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.SoftwareVer == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.SoftwareVer;
            }
        }

        [CsvInfo(14, "基板のロット番号")]
        public string LotNo
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.LotNo == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.LotNo;
            }
        }
        [CsvInfo(15, "Bluetooth ID 番号")]
        public string BluetoothId
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.BluetoothId == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.BluetoothId;
            }
        }

        [CsvInfo(16, "製造年月日")]
        public string ManufactureDate
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.ManufactureDate == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.ManufactureDate;
            }
        }

        [CsvInfo(17, "最終日常点検結果")]
        public string FinalBumpTestResult
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                // Final bump-test and calibration results are converted with ToString, while their
                // dates are strings returned as stored after a null check on the date.
                return measureInfo.Profile.FinalBumpTestResult.ToString();
            }
        }

        [CsvInfo(18, "最終日常点検日時")]
        public string  FinalBumpTestDate
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.FinalBumpTestDate == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.FinalBumpTestDate;
            }
        }

        [CsvInfo(19, "最終校正結果")]
        public string FinalProofreadingResult
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.FinalProofreadingResult.ToString();
            }
        }

        [CsvInfo(20, "最終校正日時")]
        public string FinalProofreadingDate    
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.FinalProofreadingDate == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.FinalProofreadingDate;
            }
        }

        [CsvInfo(21, "ガス１最終校正結果")]
        public string Gas1FinalProofreadingResult
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                // Columns 21 to 26 give gas 1, gas 2 and pump-flow calibration results and dates,
                // all read from Profile.ProfileSp. The results go through ToString and the dates
                // are returned as strings.
                return measureInfo.Profile.ProfileSp.Gas1FinalProofreadingResult.ToString();
            }
        }

        [CsvInfo(22, "ガス１最終校正日時")]
        public string Gas1FinalProofreadingDate
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.FinalProofreadingDate == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.ProfileSp.Gas1FinalProofreadingDate;
            }
        }

        [CsvInfo(23, "ガス２最終校正結果")]
        public string Gas2FinalProofreadingResult
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.ProfileSp.Gas2FinalProofreadingResult.ToString();
            }
        }

        [CsvInfo(24, "ガス２最終校正日時")]
        public string Gas2FinalProofreadingDate
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.ProfileSp.Gas2FinalProofreadingDate == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.ProfileSp.Gas2FinalProofreadingDate;
            }
        }

        [CsvInfo(25, "ポンプ流量最終校正結果")]
        public string PumpFinalProofreadingResult
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.ProfileSp.PumpFinalProofreadingResult.ToString();
            }
        }

        [CsvInfo(26, "ポンプ流量最終校正日時")]
        public string PumpFinalProofreadingDate
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.ProfileSp.PumpFinalProofreadingDate == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.ProfileSp.PumpFinalProofreadingDate;
            }
        }

        [CsvInfo(27, "判別コード（3桁の英数字）")]
        public string ManagerCode
        {
            get {
                if ( measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                // ManagerCode and the user fields below it are returned without a field-level null
                // check, so a null value in the profile passes straight into the cell.
                return measureInfo.Profile.ManagerCode;
            }
        }
        [CsvInfo(28, "使用者情報１（おもに会社名）")]
        public string CompanyName
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                // Columns 28 to 31 return UserInfo1 to UserInfo4 in order. The property names
                // follow what the headers say each field mainly holds, but the cell is whatever
                // that field contains.
                return measureInfo.Profile.UserInfo1;
            }
        }
        [CsvInfo(29, "使用者情報２（おもに部署名）")]
        public string DivisionName  
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.UserInfo2;
            }
        }
        [CsvInfo(30, "使用者情報３（おもに利用者名）")]
        public string UserName    
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.UserInfo3;
            }
        }
        [CsvInfo(31, "使用者情報４（おもに社員コード番号）")]
        public string EmployeeCode
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.UserInfo4;
            }
        }
        [CsvInfo(32, "使用者登録メールアドレス")]
        public string UserMailAddress
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                // The two mail address columns, 32 and 33, copy the stored strings unchanged, with
                // no formatting or validation in this getter.
                return measureInfo.Profile.UserMailAddress;
            }
        }
        [CsvInfo(33, "管理者登録メールアドレス")]
        public string ManagerMailAddress
        {
            get {
                if (measureInfo == null || measureInfo.Profile == null) { 
                    return string.Empty;
                }
                return measureInfo.Profile.ManagerMailAddress;
            }
        }
    }
}
