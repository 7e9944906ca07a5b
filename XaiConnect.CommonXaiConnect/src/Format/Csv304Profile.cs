/*
 * Turns the detector profile stored in a MeasureInfo into CSV-ready text. This covers serial
 * numbers, model, bump-test gases, calibration results and dates, and user registration data, in
 * properties tagged CsvInfo 1 to 37. Every getter returns empty text when measureInfo or its
 * Profile is missing. Columns 5, 6 and 25 to 30 read through the nested ProfileSp, which is never
 * checked, so ProfileSp must be set whenever Profile is. Most string pass-through columns also
 * turn a null member into empty text. The model name, the code, the four user-info fields and both
 * mail addresses do not, so they can return null.
 */
namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Format
{
    using PeltaLio.XaiConnect.Common.Class.Csv;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;

    /// <summary>本体プロファイルのCSV出力形式</summary>
    public class Csv304Profile
    {
        /// <summary>
        /// Backing store for measureInfo. It is null until assigned, so all 37 columns read as
        /// empty text.
        /// </summary>
        private MeasureInfo info = null;

        /// <summary>
        /// 計測ファイル情報
        /// </summary>
        public MeasureInfo measureInfo
        {
            get { return this.info; }
            // No copy or validation is done on assignment; later reads go to whatever object was
            // assigned.
            set { this.info = value; }
        }

        /// <summary>
        /// 本体S/N
        /// </summary>
        [CsvInfo(1, @"本体S/N")]
        public string SerialNo
        {
            get
            {
                // This three-part check also catches a null serial string, so this column never
                // returns null. Columns 11 to 20, 22, 24, 26, 28 and 30 follow the same pattern.
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null) || (this.measureInfo.Profile.DetectorSN == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.Profile.DetectorSN;
            }
        }


        /// <summary>
        /// 本体型式
        /// </summary>
        [CsvInfo(2, @"本体型式")]
        public string DataType
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                // The source member is DetectorType even though the property is named DataType.
                // The value is written with ToString.
                return this.measureInfo.Profile.DetectorType.ToString();
            }
        }


        /// <summary>
        /// 検知器機種コード
        /// </summary>
        [CsvInfo(3, @"検知器機種コード")]
        public string DetectorModel
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                // The model code is converted with ToString; the model name in the next column is
                // a separate stored string.
                return this.measureInfo.Profile.DetectorModel.ToString();
            }
        }


        /// <summary>
        /// 検知器機種名
        /// </summary>
        [CsvInfo(4, @"検知器機種名")]
        public string DetectorModelName
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                // The model name is returned without its own null check, so a missing name yields
                // null rather than empty text.
                return this.measureInfo.Profile.DetectorModelName;
            }
        }


        /// <summary>
        /// 検知対象ガス種1
        /// </summary>
        [CsvInfo(5, @"検知対象ガス種1")]
        public string TargetGasKind1
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                // ProfileSp is dereferenced with no check of its own. If Profile is present but
                // ProfileSp is null, this getter throws NullReferenceException instead of
                // returning empty text.
                return this.measureInfo.Profile.ProfileSp.TargetGasKind1.ToString();
            }
        }


        /// <summary>
        /// 検知対象ガス種2
        /// </summary>
        [CsvInfo(6, @"検知対象ガス種2")]
        public string TargetGasKind2
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                // The second target gas kind comes from the same ProfileSp as the first, in column
                // 6.
                return this.measureInfo.Profile.ProfileSp.TargetGasKind2.ToString();
            }
        }


        /// <summary>
        /// 日常点検1ガス種
        /// </summary>
        [CsvInfo(7, @"日常点検1ガス種")]
        public string BumpTest1GasKind
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                // The bump-test gas kinds and concentrations are read from Profile directly, not
                // from ProfileSp as the target gas kinds are.
                return this.measureInfo.Profile.BumpTest1GasKind.ToString();
            }
        }


        /// <summary>
        /// 日常点検2ガス種
        /// </summary>
        [CsvInfo(8, @"日常点検2ガス種")]
        public string BumpTest2GasKind
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.Profile.BumpTest2GasKind.ToString();
            }
        }


        /// <summary>
        /// 日常点検1ガス濃度
        /// </summary>
        [CsvInfo(9, @"日常点検1ガス濃度")]
        public string BumpTest1GasConc
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                // The concentration is written through ToString with no unit added. Columns 9 and
                // 10 pair with the gas kinds in columns 7 and 8.
                return this.measureInfo.Profile.BumpTest1GasConc.ToString();
            }
        }


        /// <summary>
        /// 日常点検2ガス濃度
        /// </summary>
        [CsvInfo(10, @"日常点検2ガス濃度")]
        public string BumpTest2GasConc
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.Profile.BumpTest2GasConc.ToString();
            }
        }


        /// <summary>
        /// ポンプS/N ポンプ1
        /// </summary>
        [CsvInfo(11, @"ポンプS/N ポンプ1")]
        public string PumpSN1
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null) || (this.measureInfo.Profile.PumpSN1 == null))
                {
                    return string.Empty;
                }

                // The pump serials follow the same null-to-empty pattern as the body serial
                // number.
                return this.measureInfo.Profile.PumpSN1;
            }
        }


        /// <summary>
        /// ポンプS/N ポンプ2
        /// </summary>
        [CsvInfo(12, @"ポンプS/N ポンプ2")]
        public string PumpSN2
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null) || (this.measureInfo.Profile.PumpSN2 == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.Profile.PumpSN2;
            }
        }


        /// <summary>
        /// センサS/N MLセンサ
        /// </summary>
        [CsvInfo(13, @"センサS/N MLセンサ")]
        public string SensorSNML
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null) || (this.measureInfo.Profile.SensorSNML == null))
                {
                    return string.Empty;
                }

                // Columns 13 to 16 give the sensor serial numbers in the order ML, SL, MV, SV.
                // Each is checked for null separately.
                return this.measureInfo.Profile.SensorSNML;
            }
        }


        /// <summary>
        /// センサS/N SLセンサ
        /// </summary>
        [CsvInfo(14, @"センサS/N SLセンサ")]
        public string SensorSNSL
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null) || (this.measureInfo.Profile.SensorSNSL == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.Profile.SensorSNSL;
            }
        }


        /// <summary>
        /// センサS/N MVセンサ
        /// </summary>
        [CsvInfo(15, @"センサS/N MVセンサ")]
        public string SensorSNMV
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null) || (this.measureInfo.Profile.SensorSNMV == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.Profile.SensorSNMV;
            }
        }


        /// <summary>
        /// センサS/N SVセンサ
        /// </summary>
        [CsvInfo(16, @"センサS/N SVセンサ")]
        public string SensorSNSV
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null) || (this.measureInfo.Profile.SensorSNSV == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.Profile.SensorSNSV;
            }
        }


        /// <summary>
        /// 現状ソフトウェアVER.
        /// </summary>
        [CsvInfo(17, @"現状ソフトウェアVER.")]
        public string SoftwareVer
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null) || (this.measureInfo.Profile.SoftwareVer == null))
                {
                    return string.Empty;
                }

                // The software version is taken as a ready-made string, not converted from a
                // number.
                return this.measureInfo.Profile.SoftwareVer;
            }
        }


        /// <summary>
        /// 基板のロット番号
        /// </summary>
        [CsvInfo(18, @"基板のロット番号")]
        public string LotNo
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null) || (this.measureInfo.Profile.LotNo == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.Profile.LotNo;
            }
        }


        /// <summary>
        /// Bluetooth ID 番号
        /// </summary>
        [CsvInfo(19, @"Bluetooth ID 番号")]
        public string BluetoothId
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null) || (this.measureInfo.Profile.BluetoothId == null))
                {
                    return string.Empty;
                }

                // The Bluetooth ID is passed through unchanged once the null check has passed.
                return this.measureInfo.Profile.BluetoothId;
            }
        }


        /// <summary>
        /// 製造年月日
        /// </summary>
        [CsvInfo(20, @"製造年月日")]
        public string ManufactureDate
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null) || (this.measureInfo.Profile.ManufactureDate == null))
                {
                    return string.Empty;
                }

                // The manufacture date is a stored string. No date parsing or reformatting happens
                // here.
                return this.measureInfo.Profile.ManufactureDate;
            }
        }


        /// <summary>
        /// 最終日常点検結果
        /// </summary>
        [CsvInfo(21, @"最終日常点検結果")]
        public string FinalBumpTestResult
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                // The result columns use ToString, while the paired date columns 22 and 24 return
                // stored strings.
                return this.measureInfo.Profile.FinalBumpTestResult.ToString();
            }
        }


        /// <summary>
        /// 最終日常点検日時
        /// </summary>
        [CsvInfo(22, @"最終日常点検日時")]
        public string FinalBumpTestDate
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null) || (this.measureInfo.Profile.FinalBumpTestDate == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.Profile.FinalBumpTestDate;
            }
        }


        /// <summary>
        /// 最終校正結果
        /// </summary>
        [CsvInfo(23, @"最終校正結果")]
        public string FinalProofreadingResult
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                // This is the overall final calibration result. The per-gas and pump results in
                // columns 25 to 30 come from ProfileSp instead.
                return this.measureInfo.Profile.FinalProofreadingResult.ToString();
            }
        }


        /// <summary>
        /// 最終校正日時
        /// </summary>
        [CsvInfo(24, @"最終校正日時")]
        public string FinalProofreadingDate
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null) || (this.measureInfo.Profile.FinalProofreadingDate == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.Profile.FinalProofreadingDate;
            }
        }


        /// <summary>
        /// ガス１最終校正結果
        /// </summary>
        [CsvInfo(25, @"ガス１最終校正結果")]
        public string Gas1FinalProofreadingResult
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                // This is the first of three result/date pairs read from ProfileSp, for gas 1, gas
                // 2 and the pump flow.
                return this.measureInfo.Profile.ProfileSp.Gas1FinalProofreadingResult.ToString();
            }
        }


        /// <summary>
        /// ガス１最終校正日時
        /// </summary>
        [CsvInfo(26, @"ガス１最終校正日時")]
        public string Gas1FinalProofreadingDate
        {
            get
            {
                // The null test reads ProfileSp before the date, so this condition itself needs
                // ProfileSp to be non-null.
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null) || (this.measureInfo.Profile.ProfileSp.Gas1FinalProofreadingDate == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.Profile.ProfileSp.Gas1FinalProofreadingDate;
            }
        }


        /// <summary>
        /// ガス２最終校正結果
        /// </summary>
        [CsvInfo(27, @"ガス２最終校正結果")]
        public string Gas2FinalProofreadingResult
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.Profile.ProfileSp.Gas2FinalProofreadingResult.ToString();
            }
        }


        /// <summary>
        /// ガス２最終校正日時
        /// </summary>
        [CsvInfo(28, @"ガス２最終校正日時")]
        public string Gas2FinalProofreadingDate
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null) || (this.measureInfo.Profile.ProfileSp.Gas2FinalProofreadingDate == null))
                {
                    return string.Empty;
                }

                // Same pattern as gas 1. A null date becomes empty text, but ProfileSp is still
                // required.
                return this.measureInfo.Profile.ProfileSp.Gas2FinalProofreadingDate;
            }
        }


        /// <summary>
        /// ポンプ流量最終校正結果
        /// </summary>
        [CsvInfo(29, @"ポンプ流量最終校正結果")]
        public string PumpFinalProofreadingResult
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.Profile.ProfileSp.PumpFinalProofreadingResult.ToString();
            }
        }


        /// <summary>
        /// ポンプ流量最終校正日時
        /// </summary>
        [CsvInfo(30, @"ポンプ流量最終校正日時")]
        public string PumpFinalProofreadingDate
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null) || (this.measureInfo.Profile.ProfileSp.PumpFinalProofreadingDate == null))
                {
                    return string.Empty;
                }

                // This is the last ProfileSp-based column, 30.
                return this.measureInfo.Profile.ProfileSp.PumpFinalProofreadingDate;
            }
        }


        /// <summary>
        /// 判別コード（3桁の英数字）
        /// </summary>
        [CsvInfo(31, @"判別コード（3桁の英数字）")]
        public string ManagerCode
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                // The code is returned as stored. The three-character alphanumeric form named in
                // the label is not enforced here, and null passes through.
                return this.measureInfo.Profile.ManagerCode;
            }
        }


        /// <summary>
        /// 使用者情報１（おもに会社名）
        /// </summary>
        [CsvInfo(32, @"使用者情報１（おもに会社名）")]
        public string CompanyName
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                // UserInfo1 to UserInfo4 map in order to columns 32 to 35. None of them is checked
                // for null.
                return this.measureInfo.Profile.UserInfo1;
            }
        }


        /// <summary>
        /// 使用者情報２（おもに部署名）
        /// </summary>
        [CsvInfo(33, @"使用者情報２（おもに部署名）")]
        public string DivisionName
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.Profile.UserInfo2;
            }
        }


        /// <summary>
        /// 使用者情報３（おもに利用者名）
        /// </summary>
        [CsvInfo(34, @"使用者情報３（おもに利用者名）")]
        public string UserName
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.Profile.UserInfo3;
            }
        }


        /// <summary>
        /// 使用者情報４（おもに社員コード番号）
        /// </summary>
        [CsvInfo(35, @"使用者情報４（おもに社員コード番号）")]
        public string EmployeeCode
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                return this.measureInfo.Profile.UserInfo4;
            }
        }


        /// <summary>
        /// 使用者登録メールアドレス
        /// </summary>
        [CsvInfo(36, @"使用者登録メールアドレス")]
        public string UserMailAddress
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                // The user mail address is passed through unchanged, without a format or null
                // check.
                return this.measureInfo.Profile.UserMailAddress;
            }
        }

        /// <summary>
        /// 管理者登録メールアドレス
        /// </summary>
        [CsvInfo(37, @"管理者登録メールアドレス")]
        public string ManagerMailAddress
        {
            get
            {
                if ((this.measureInfo == null) || (this.measureInfo.Profile == null))
                {
                    return string.Empty;
                }

                // The manager mail address is the last column, 37, and is passed through the same
                // way as the user address.
                return this.measureInfo.Profile.ManagerMailAddress;
            }
        }
    }
}
