/*
 * Exposes the Profile part of a MeasureInfo as 25 read-only string properties, each tagged with a
 * CsvInfo attribute holding a sequence number from 1 to 25 and a Japanese label. The labels cover
 * the detector, pump and sensor, inspection and calibration history, and registered user details.
 * Like Csv707, it keeps no data of its own: each getter reads measureInfo when called, so
 * measureInfo must be set before the properties are read. Every getter first returns an empty
 * string when measureInfo or its Profile is null. Beyond that, getters differ in whether they also
 * check the field itself and whether they convert it with ToString.
 */
using PeltaLio.XaiConnect.Common.Class.Csv;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Format
{
    public class Csv707Profile
    {
        /// <summary>
        /// Serial numbers and other string fields on Profile get a third null check on the field
        /// itself, so a profile without a serial number still yields an empty string instead of
        /// null.
        /// </summary>
        [CsvInfo(1, "本体S/N")]
        public string SerialNo
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.DetectorSN == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.DetectorSN;
            }
        }

        /// <summary>
        /// DetectorType is turned into text with ToString, so this property shows the printed form
        /// of whatever type Profile stores it as; despite the property name DataType, its source is
        /// the detector type field.
        /// </summary>
        [CsvInfo(2, "本体型式")]
        public string DataType
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }
                return measureInfo.Profile.DetectorType.ToString();
            }
        }

        /// <summary>
        /// The model code and the model name come from two separate Profile fields. The code goes
        /// through ToString, while the name is returned as stored, without the field-level check
        /// used for the serial number.
        /// </summary>
        [CsvInfo(3, "検知器機種コード")]
        public string DetectorModel
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.DetectorModel.ToString();
            }
        }

        [CsvInfo(4, "検知器機種名")]
        public string DetectorModelName
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.DetectorModelName;
            }
        }

        /// <summary>
        /// Gas kinds and concentrations for the two inspection slots are paired by number:
        /// sequences 5 and 7 read slot 1, and 6 and 8 read slot 2. Each is converted with ToString,
        /// so a concentration held as 50 appears as "50".
        /// </summary>
        [CsvInfo(5, "日常点検1ガス種")]
        public string BumpTest1GasKind
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.BumpTest1GasKind.ToString();
            }
        }

        [CsvInfo(6, "日常点検2ガス種")]
        public string BumpTest2GasKind
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.BumpTest2GasKind.ToString();
            }
        }

        [CsvInfo(7, "日常点検1ガス濃度")]
        public string BumpTest1GasConc
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.BumpTest1GasConc.ToString();
            }
        }

        [CsvInfo(8, "日常点検2ガス濃度")]
        public string BumpTest2GasConc
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.BumpTest2GasConc.ToString();
            }
        }

        /// <summary>
        /// Pump serial, sensor serial, software version, lot number, Bluetooth ID and manufacture
        /// date are all strings and follow the same three-step null check as SerialNo.
        /// </summary>
        [CsvInfo(9, "ポンプS/N")]
        public string PumpSN
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.PumpSN == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.PumpSN;
            }
        }

        [CsvInfo(10, "センサS/N")]
        public string SensorSN
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.SensorSN == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.SensorSN;
            }
        }

        [CsvInfo(11, "現状ソフトウェアVER.")]
        public string SoftwareVer
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.SoftwareVer == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.SoftwareVer;
            }
        }

        [CsvInfo(12, "基板のロット番号")]
        public string LotNo
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.LotNo == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.LotNo;
            }
        }

        [CsvInfo(13, "Bluetooth ID 番号")]
        public string BluetoothId
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.BluetoothId == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.BluetoothId;
            }
        }

        [CsvInfo(14, "製造年月日")]
        public string ManufactureDate
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.ManufactureDate == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.ManufactureDate;
            }
        }

        /// <summary>
        /// Result fields go through ToString, while the matching date fields at sequences 16 and 18
        /// are strings checked for null, so each result and date pair is handled in two different
        /// ways.
        /// </summary>
        [CsvInfo(15, "最終日常点検結果")]
        public string FinalBumpTestResult
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.FinalBumpTestResult.ToString();
            }
        }

        [CsvInfo(16, "最終日常点検日時")]
        public string FinalBumpTestDate
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.FinalBumpTestDate == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.FinalBumpTestDate;
            }
        }

        [CsvInfo(17, "最終校正結果")]
        public string FinalProofreadingResult
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.FinalProofreadingResult.ToString();
            }
        }

        /// <summary>
        /// The calibration date, like the inspection date at sequence 16, is passed through as text
        /// already formatted in Profile; no date parsing or reformatting happens here.
        /// </summary>
        [CsvInfo(18, "最終校正日時")]
        public string FinalProofreadingDate
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.FinalProofreadingDate == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.FinalProofreadingDate;
            }
        }

        /// <summary>
        /// The label calls for a three-character alphanumeric code, but the getter checks neither
        /// length nor characters; it returns ManagerCode as stored.
        /// </summary>
        [CsvInfo(19, "判別コード（3桁の英数字）")]
        public string ManagerCode
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.ManagerCode;
            }
        }

        /// <summary>
        /// Sequences 20 to 23 rename the generic UserInfo1 to UserInfo4 fields after the label's
        /// usual content (company, division, user name, employee code). The mapping is by position
        /// only, so changing which UserInfo field a property reads changes the meaning of that
        /// entry.
        /// </summary>
        [CsvInfo(20, "使用者情報１（おもに会社名）")]
        public string CompanyName
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.UserInfo1;
            }
        }

        [CsvInfo(21, "使用者情報２（おもに部署名）")]
        public string DivisionName
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.UserInfo2;
            }
        }

        [CsvInfo(22, "使用者情報３（おもに利用者名）")]
        public string UserName
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.UserInfo3;
            }
        }

        [CsvInfo(23, "使用者情報４（おもに社員コード番号）")]
        public string EmployeeCode
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.UserInfo4;
            }
        }

        /// <summary>
        /// Both mail addresses are returned as stored, with no check on the field itself, so their
        /// value reaches the caller unchanged.
        /// </summary>
        [CsvInfo(24, "使用者登録メールアドレス")]
        public string UserMailAddress
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.UserMailAddress;
            }
        }

        [CsvInfo(25, "管理者登録メールアドレス")]
        public string ManagerMailAddress
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }

                return measureInfo.Profile.ManagerMailAddress;
            }
        }

        /// <summary>
        /// 測定データ情報
        /// </summary>
        public MeasureInfo measureInfo { get; set; }
    }
}
