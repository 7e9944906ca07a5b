/*
 * Flattens one measurement's device profile into a row of 33 text columns for CSV output. Each
 * read-only property carries a CsvInfo tag with a column number and a Japanese header. Its getter
 * pulls one value from measureInfo.Profile, or from the nested Profile.ProfileSp, each time it is
 * read. The only state is the measureInfo property, which the caller sets first. When measureInfo
 * or its Profile is null, every getter returns an empty string instead of throwing. String fields
 * are copied as stored, and other fields are turned into text with ToString.
 */
using PeltaLio.XaiConnect.Common.Class.Csv;
using NC = PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Format
{
    public class Csv702Profile
    {
        /// <summary>
        /// Sole input of the class and its only settable member. All 33 column getters read through
        /// it live rather than caching, so reassigning it changes every later read, and leaving it
        /// null makes the whole row empty strings.
        /// </summary>
        public MeasureInfo measureInfo { get; set; }

        /// <summary>
        /// Column numbers in the CsvInfo tags run from 1 to 33 in declaration order, without gaps.
        /// A new column takes the next number and its header text here.
        /// </summary>
        [CsvInfo(1, "本体S/N")]
        public string SerialNo
        {
            get
            {
                // String-valued fields get a third null check on the value itself, so the result
                // is never null. For example, a Profile whose DetectorSN is null yields an empty
                // string, not null.
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.DetectorSN == null)
                {
                    return string.Empty;
                }
                return measureInfo.Profile.DetectorSN;
            }
        }

        [CsvInfo(2, "本体型式")]
        public string DataType
        {
            get
            {
                // Non-string fields skip the value-level check and go through ToString, so the
                // column holds the text form of whatever the field contains.
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }
                // Despite the property name, the value written for column 2 comes from
                // DetectorType.
                return measureInfo.Profile.DetectorType.ToString();
            }
        }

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

        [CsvInfo(5, "検知対象ガス種1")]
        public string TargetGasKind1
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }
                // Both target gas kinds are read one level deeper, from Profile.ProfileSp. The
                // bump test gas kinds in columns 7 and 8 come straight from Profile.
                return measureInfo.Profile.ProfileSp.TargetGasKind1.ToString();
            }
        }

        [CsvInfo(6, "検知対象ガス種2")]
        public string TargetGasKind2
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }
                return measureInfo.Profile.ProfileSp.TargetGasKind2.ToString();
            }
        }

        [CsvInfo(7, "日常点検1ガス種")]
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

        [CsvInfo(8, "日常点検2ガス種")]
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

        [CsvInfo(9, "日常点検1ガス濃度")]
        public string BumpTest1GasConc
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }
                // Concentrations are written with a plain ToString of the stored value, with no
                // format string or unit, so the column carries that type's default text.
                return measureInfo.Profile.BumpTest1GasConc.ToString();
            }
        }

        [CsvInfo(10, "日常点検2ガス濃度")]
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

        [CsvInfo(11, "ポンプS/N")]
        public string PumpSN
        {
            get
            {
                // Pump serial, sensor serial, software version, lot number and Bluetooth ID all
                // follow the string pattern: an empty string when anything on the path is null,
                // otherwise the stored text unchanged.
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.PumpSN == null)
                {
                    return string.Empty;
                }
                return measureInfo.Profile.PumpSN;
            }
        }

        [CsvInfo(12, "センサS/N")]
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

        [CsvInfo(13, "現状ソフトウェアVER.")]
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

        [CsvInfo(14, "基板のロット番号")]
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

        [CsvInfo(15, "Bluetooth ID 番号")]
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

        [CsvInfo(16, "製造年月日")]
        public string ManufactureDate
        {
            get
            {
                // Dates here are already strings in Profile and are copied as stored, with no
                // parsing or reformatting. An empty or oddly shaped value reaches the CSV as it
                // is.
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.ManufactureDate == null)
                {
                    return string.Empty;
                }
                return measureInfo.Profile.ManufactureDate;
            }
        }

        [CsvInfo(17, "最終日常点検結果")]
        public string FinalBumpTestResult
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }
                // Results go through ToString, while the matching date in column 18 is a stored
                // string. So result and date columns follow different null rules: only the date
                // gets a value-level null check.
                return measureInfo.Profile.FinalBumpTestResult.ToString();
            }
        }

        [CsvInfo(18, "最終日常点検日時")]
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

        [CsvInfo(19, "最終校正結果")]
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

        [CsvInfo(20, "最終校正日時")]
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

        [CsvInfo(21, "ガス１最終校正結果")]
        public string Gas1FinalProofreadingResult
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }
                // Columns 21 to 26 hold per-gas and pump results and dates taken from ProfileSp.
                // The overall results and dates in columns 17 to 20 come from Profile itself.
                return measureInfo.Profile.ProfileSp.Gas1FinalProofreadingResult.ToString();
            }
        }

        [CsvInfo(22, "ガス１最終校正日時")]
        public string Gas1FinalProofreadingDate
        {
            get
            {
                // This null check reaches into ProfileSp for the date value, so a null per-gas
                // date becomes an empty string, as the Profile-level dates do.
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.ProfileSp.Gas1FinalProofreadingDate == null)
                {
                    return string.Empty;
                }
                return measureInfo.Profile.ProfileSp.Gas1FinalProofreadingDate;
            }
        }

        [CsvInfo(23, "ガス２最終校正結果")]
        public string Gas2FinalProofreadingResult
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null )
                {
                    return string.Empty;
                }
                return measureInfo.Profile.ProfileSp.Gas2FinalProofreadingResult.ToString();
            }
        }

        [CsvInfo(24, "ガス２最終校正日時")]
        public string Gas2FinalProofreadingDate
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.ProfileSp.Gas2FinalProofreadingDate == null)
                {
                    return string.Empty;
                }
                return measureInfo.Profile.ProfileSp.Gas2FinalProofreadingDate;
            }
        }

        [CsvInfo(25, "ポンプ流量最終校正結果")]
        public string PumpFinalProofreadingResult
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }
                return measureInfo.Profile.ProfileSp.PumpFinalProofreadingResult.ToString();
            }
        }

        [CsvInfo(26, "ポンプ流量最終校正日時")]
        public string PumpFinalProofreadingDate
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null || measureInfo.Profile.ProfileSp.PumpFinalProofreadingDate == null)
                {
                    return string.Empty;
                }
                return measureInfo.Profile.ProfileSp.PumpFinalProofreadingDate;
            }
        }

        [CsvInfo(27, "判別コード（3桁の英数字）")]
        public string ManagerCode
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }
                // The code is passed through as stored. The three-character alphanumeric form
                // named in the header is not checked here.
                return measureInfo.Profile.ManagerCode;
            }
        }

        [CsvInfo(28, "使用者情報１（おもに会社名）")]
        public string CompanyName
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }
                // The four user columns, 28 to 31, map in order to UserInfo1 through UserInfo4.
                // The property names follow the header hints, not the source field names.
                return measureInfo.Profile.UserInfo1;
            }
        }

        [CsvInfo(29, "使用者情報２（おもに部署名）")]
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

        [CsvInfo(30, "使用者情報３（おもに利用者名）")]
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

        [CsvInfo(31, "使用者情報４（おもに社員コード番号）")]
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

        [CsvInfo(32, "使用者登録メールアドレス")]
        public string UserMailAddress
        {
            get
            {
                if (measureInfo == null || measureInfo.Profile == null)
                {
                    return string.Empty;
                }
                // Both mail address columns copy the stored text, with no validation or quoting in
                // this class.
                return measureInfo.Profile.UserMailAddress;
            }
        }

        [CsvInfo(33, "管理者登録メールアドレス")]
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


    }
}
