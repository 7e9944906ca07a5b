/*
 * Converts raw byte payloads from detector replies into ProfileInfo, CheckerInfo and plain values,
 * and builds the byte payloads for profile-change and Specific requests. Each parser checks the
 * payload length first. On a bad size it logs and returns false; otherwise it fills an out or ref
 * result and returns true. The full profile parser moves one running offset through a layout that
 * changes with the reply kind and the detector type, and it checks the size again as each part's
 * length becomes known. All decoding, encoding and logging goes through the AnalysisComuCommon
 * passed to the constructor, so no method works until an instance has been built with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.SubFunc.Class.Info;
using PeltaLio.XaiConnect.Common.Class.EnumExtention; 

namespace PeltaLio.XaiConnect.SubFunc.Class.Models
{
    /// <summary>
    /// 解析通信データ（プロファイル）クラス
    /// </summary>
    public class AnalysisComuDataProfile
    {
        /// <summary>
        /// 解析通信データ（共通）
        /// </summary>
        private AnalysisComuCommon mCommon;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="common">解析通信データ（共通）</param>
        public AnalysisComuDataProfile(AnalysisComuCommon common)
        {
            // This one helper is shared by every method. Nothing here checks it for null, so a
            // null helper only fails when a method first uses it.
            this.mCommon = common;
        }

        /// <summary>
        /// データサイズが必要な長さに足りているかを確認します。
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="size">必要なサイズ</param>
        /// <param name="name">ログ出力名</param>
        /// <returns></returns>
        private bool CheckDataSize(byte[] data, int size, string name)
        {
            // Only a minimum length is enforced, so a longer array passes. Parsers that need an
            // exact length test it themselves, as the checker, battery, Specific and
            // measure-delete parsers do. On failure the actual length and the whole payload are
            // logged under the given name.
            if (data.Length < size)
            {
                this.mCommon.OutputErrorLogBytes(name, data.Length.ToString(), "が正しくありません", data);
                return false;
            }
            return true;
        }

        #region "点検データ取得・設定()"

        /// <summary>
        /// 点検データ取得を行います。
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="checker">点検データクラス</param>
        /// <returns></returns>
        public bool GetDataCheckerInfo(byte[] data, out CheckerInfo checker)
        {
            // checker stays null on every failure path, so callers must test the return value
            // before using it.
            checker = null;

            // The reply must be exactly 14 bytes. Bytes 1 to 7 are never read, and the version
            // reads at 8 and 10 leave two bytes each, which places the battery level at 12 and its
            // error flag at 13.
            if (data.Length != 14)
            {
                this.mCommon.OutputErrorLogBytes("電池残量（）のデータサイズ", data.Length.ToString(), "が正しくありません", data);
                return false;
            }

            checker = new CheckerInfo();

            //データ種別（検知器種別を変換する）
            checker.Type = mCommon.GetDataType(data[0]);
            //バージョン
            checker.Version = mCommon.GetVersion(data, 8);
            //ブートソフトバージョン
            checker.BootVersion = mCommon.GetVersion(data, 10);
            //電池残量
            checker.BatteryPower = data[12];
            //電池残量エラーフラグ
            checker.BatteryPowerError = (CheckerInfo.BatteryPowerErrorFlg)data[13];

            return true;
        }

        /// <summary>
        /// 点検データ取得（電池残量のみ）を行います。
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="batteryPower">電池残量</param>
        /// <returns></returns>
        public bool GetDataBatteryInfo(byte[] data, out int batteryPower)
        {
            // -1 marks a size failure, since a level read from one byte is always 0 to 255.
            batteryPower = -1;

            // Only an exactly one-byte payload is accepted; the level is that byte unchanged.
            if (data.Length != 1)
            {
                this.mCommon.OutputErrorLogBytes("電池残量（）のデータサイズ", data.Length.ToString(), "が正しくありません", data);
                return false;
            }

            //電池残量
            batteryPower = data[0];

            return true;
        }

        #endregion //"点検データ取得・設定()"

        #region "プロファイル情報データ"

        /// <summary>
        /// プロファイル情報：機器種別取得を行います。
        /// </summary>
        /// <param name="id">応答ID</param>
        /// <param name="data">データ</param>
        /// <returns>機器種別</returns>
        public CommonEnum.DataTypes GetProfileInfoDataType(AnalysisDefine.ResponseKinds id, byte[] data)
        {
            // Byte 10 is the byte that comes right after the 10-byte detector serial, the same
            // byte the full parser reads as the type. The 702 replies add a 2-byte prefix before it.
            int offset = ((id == AnalysisDefine.ResponseKinds.Profile702Infrared) || (id == AnalysisDefine.ResponseKinds.ProfileSave702Infrared)) ? 2 : 0;
            // There is no length check here, so the caller must pass at least 11 bytes, or 13 for
            // the two 702 reply kinds; a shorter array throws IndexOutOfRangeException. Example: a
            // 702 reply reads data[12].
            return mCommon.GetDataType(data[10 + offset]);
        }
        /// <summary>
        /// プロファイル情報を取得します。
        /// </summary>
        /// <param name="id">応答ID</param>
        /// <param name="data">データ</param>
        /// <param name="profile">プロファイル情報クラス</param>
        /// <returns></returns>
        public bool GetDataProfileInfo(AnalysisDefine.ResponseKinds id, byte[] data, out ProfileInfo profile)
        {
            profile = null;

            profile = new ProfileInfo();

            // One running offset is advanced after every field, so each field's position depends
            // on the optional prefix and on the detector-type branches below. Moving or removing
            // any read shifts every later one.
            int offset = 0;

            // The two 702 reply kinds start with two flag bytes. Consuming them here moves the
            // detector serial from offset 0 to offset 2, and every later field moves by the same
            // two bytes.
            if ((id == AnalysisDefine.ResponseKinds.Profile702Infrared) || (id == AnalysisDefine.ResponseKinds.ProfileSave702Infrared))
            {
                if (!CheckDataSize(data, 2, "プロファイル情報のデータサイズ"))
                {
                    profile = null;
                    return false;
                }
                profile.ProfileWriteFlg = data[offset];
                offset+=1;
                profile.ProfileWriteFlg = data[offset];
                offset += 1;
            }
            // The 18 bytes cover the detector serial and the model; with the 702 prefix the check
            // asks for 20.
            if (!CheckDataSize(data, offset + 18, "プロファイル情報のデータサイズ"))
            {
                profile = null;
                return false;
            }
            //検知器製造番号
            profile.DetectorSN = mCommon.GetStringEncodingAscii(data, offset, DefineEeprom.SIZE_DETECTOR_SN);
            // After this advance the offset points at the model field, and its first byte is also
            // read as the detector type. This is the same position GetProfileInfoDataType reads:
            // 10 plus the prefix.
            offset += DefineEeprom.SIZE_DETECTOR_SN;

            //検知器製造番号はオブジェクトに保存しているので、キー用に文字を付加して保存する
            profile.ProfileKey = CommonDefine.SENSORMANAGERPROFILEPREFIX + profile.DetectorSN;

            //検知器タイプ
            profile.DetectorType = (int)mCommon.GetDataType(data[offset]);
            //検知器型番
            profile.DetectorModel = mCommon.LittleToHexString(data, offset, DefineEeprom.SIZE_DETECTOR_MODEL);
            offset += DefineEeprom.SIZE_DETECTOR_MODEL;

            // The model hex string is parsed back as a base-16 number and cast to
            // GasDetectorModel. The cast accepts any value, including one the enum does not
            // define, but a string that is not valid hex throws here.
            long lDetectorModel = Convert.ToInt64(profile.DetectorModel, 16);
            profile.DetectorModelName = ((CommonEnum.GasDetectorModel)lDetectorModel).ToText();

            // Size check for the fixed part before any variable-length text: 6 Bluetooth bytes, 45
            // bytes of software version, lot number, dates and results and the 9-byte header of
            // manager code plus six length bytes, plus the serial-number block. The 304 carries six
            // 10-byte serials (60) and the others two (20). Example for the 304 with no 702 prefix:
            // 18 + 6 + 45 + 9 + 60 + 2 + 21 = 161 bytes.
            int fixedSize = offset + 6 + 45 + 9;
            // Example for a detector with two serials that is not a 707, without prefix: 18 + 6 +
            // 45 + 9 + 20 + 23 = 121 bytes.
            fixedSize += (profile.DetectorType == (int)CommonEnum.DataTypes.Type304) ? 60 : 20;
            // For the 707 the 23 bytes are not added: 18 + 6 + 45 + 9 + 20 = 98 bytes without
            // prefix.
            if (profile.DetectorType != (int)CommonEnum.DataTypes.Type707)
            {
                // Detectors other than the 707 add two target-gas bytes and 21 bytes of gas 1, gas 2
                // and pump calibration records (three times one result byte plus a 6-byte date).
                fixedSize += 2 + 21;
            }
            // Passing this check keeps every fixed read below inside the array, including the six
            // length bytes after the manager code. Only the variable-length texts need the later
            // check.
            if (!CheckDataSize(data, fixedSize, "プロファイル情報のデータサイズ"))
            {
                profile = null;
                return false;
            }

            // This branch, the serial-count branch and the calibration branch below must use the
            // same conditions as the fixedSize computation. If a field is added to one but not the
            // other, reads can run past the checked length.
            if (profile.DetectorType != (int)CommonEnum.DataTypes.Type707)
            {
                //対象ガス種１
                profile.ProfileSp.TargetGasKind1 = data[offset];
                offset += 1;
                //対象ガス種２
                profile.ProfileSp.TargetGasKind2 = data[offset];
                offset += 1;
            }
            //バンプテストガス種１
            profile.BumpTest1GasKind = data[offset];
            offset += 1;
            //バンプテストガス種２
            profile.BumpTest2GasKind = data[offset];
            offset += 1;
            //バンプテストガス濃度１
            profile.BumpTest1GasConc = mCommon.LittleToUInt16(data, offset);
            offset += 2;
            //バンプテストガス濃度２
            profile.BumpTest2GasConc = mCommon.LittleToUInt16(data, offset);
            offset += 2;
            // The 304 reads six 10-byte serials (60 bytes) and every other type reads two (20
            // bytes), which matches the serial part of fixedSize.
            if (profile.DetectorType == (int)CommonEnum.DataTypes.Type304)
            {
                //ポンプ製造番号１
                profile.PumpSN1 = mCommon.GetStringEncodingAscii(data, offset, 10);
                offset += 10;
                //ポンプ製造番号２
                profile.PumpSN2 = mCommon.GetStringEncodingAscii(data, offset, 10);
                offset += 10;
                //センサー製造番号Ｌ－ＭＬ
                profile.SensorSNML = mCommon.GetStringEncodingAscii(data, offset, 10);
                offset += 10;
                //センサー製造番号Ｌ－ＳＣ
                profile.SensorSNSL = mCommon.GetStringEncodingAscii(data, offset, 10);
                offset += 10;
                //センサー製造番号Ｍ（Ｖａｒ）－ＭＬ
                profile.SensorSNMV = mCommon.GetStringEncodingAscii(data, offset, 10);
                offset += 10;
                //センサー製造番号Ｍ（Ｖａｒ）－ＳＣ
                profile.SensorSNSV = mCommon.GetStringEncodingAscii(data, offset, 10);
                offset += 10;
            }
            else
            {
                //ポンプ製造番号
                profile.PumpSN = mCommon.GetStringEncodingAscii(data, offset, 10);
                offset += 10;
                //センサー製造番号
                profile.SensorSN = mCommon.GetStringEncodingAscii(data, offset, 10);
                offset += 10;
            }
            //機器ソフトバージョン
            profile.SoftwareVer = mCommon.GetVersion(data, offset);
            offset += 2;
            //ロット番号
            profile.LotNo = mCommon.GetStringEncodingAscii(data, offset, 20);
            offset += 20;
            //Bluetooth（ＭＡＣアドレス）
            profile.BluetoothId = mCommon.LittleGetBytesString(data, offset, 6);
            offset += 6;
            //機器製造日
            profile.ManufactureDate = mCommon.LittleToDateStringBcd(data, offset);
            offset += 3;
            //最終バンプテスト結果
            profile.FinalBumpTestResult = data[offset];
            offset += 1;
            //最終バンプテスト年月日
            profile.FinalBumpTestDate = mCommon.LittleToDateTimeStringBcd(data, offset);
            offset += 6;
            //最終校正結果
            profile.FinalProofreadingResult = data[offset];
            offset += 1;
            //最終校正年月日
            profile.FinalProofreadingDate = mCommon.LittleToDateTimeStringBcd(data, offset);
            offset += 6;

            // Same condition as the target-gas branch: for the 707 neither the target gases nor
            // the gas and pump calibration records are read, and those ProfileSp fields are not
            // set here.
            if (profile.DetectorType != (int)CommonEnum.DataTypes.Type707)
            {
                //ガス１最終校正結果
                profile.ProfileSp.Gas1FinalProofreadingResult = data[offset];
                offset += 1;
                //ガス１最終校正年月日
                profile.ProfileSp.Gas1FinalProofreadingDate = mCommon.LittleToDateTimeStringBcd(data, offset);
                offset += 6;
                //ガス２最終校正結果
                profile.ProfileSp.Gas2FinalProofreadingResult = data[offset];
                offset += 1;
                //ガス２最終校正年月日
                profile.ProfileSp.Gas2FinalProofreadingDate = mCommon.LittleToDateTimeStringBcd(data, offset);
                offset += 6;
                //ポンプ最終校正結果
                profile.ProfileSp.PumpFinalProofreadingResult = data[offset];
                offset += 1;
                //ポンプ最終校正年月日
                profile.ProfileSp.PumpFinalProofreadingDate = mCommon.LittleToDateTimeStringBcd(data, offset);
                offset += 6;
            }
            //プロファイル管理者コード変更
            profile.ManagerCode = mCommon.GetStringEncodingAscii(data, offset, DefineEeprom.SIZE_MANAGER_CODE);
            // The manager code is treated as three bytes. Its six length bytes sit at offset+3
            // through offset+8, and the offset then skips all nine bytes.
            int lengthUser1 = data[offset + 3];
            int lengthUser2 = data[offset + 4];
            int lengthUser3 = data[offset + 5];
            int lengthUser4 = data[offset + 6];
            int lengthUserMailAddress = data[offset + 7];
            int lengthManagerMailAddress = data[offset + 8];
            offset += 4 + 5;
            // Each length is one byte, so each text is 0 to 255 bytes. Example: with offset 121
            // and lengths 4, 0, 0, 0, 10 and 12, the data must be at least 147 bytes long.
            if (!CheckDataSize(data, offset + lengthUser1 + lengthUser2 + lengthUser3 + lengthUser4 + lengthUserMailAddress + lengthManagerMailAddress, "プロファイル情報のデータサイズ"))
            {
                profile = null;
                return false;
            }
            //ユーザー情報１
            profile.UserInfo1 = mCommon.GetStringEncodingSJIS(data, offset, lengthUser1);
            offset += lengthUser1;
            //ユーザー情報２
            profile.UserInfo2 = mCommon.GetStringEncodingSJIS(data, offset, lengthUser2);
            offset += lengthUser2;
            //ユーザー情報３
            profile.UserInfo3 = mCommon.GetStringEncodingSJIS(data, offset, lengthUser3);
            offset += lengthUser3;
            //ユーザー情報４
            profile.UserInfo4 = mCommon.GetStringEncodingSJIS(data, offset, lengthUser4);
            offset += lengthUser4;
            //ユーザーメールアドレス登録
            profile.UserMailAddress = mCommon.GetStringEncodingAscii(data, offset, lengthUserMailAddress);
            offset += lengthUserMailAddress;
            //管理者メールアドレス登録
            profile.ManagerMailAddress = mCommon.GetStringEncodingAscii(data, offset, lengthManagerMailAddress);

            // Any bytes after the manager mail address are ignored.
            return true;
        }

        /// <summary>
        /// プロファイル情報（プロファイル保存データ）を取得します。
        /// </summary>
        /// <param name="data">データ</param>
        /// <param name="profile">プロファイル情報クラス</param>
        /// <returns></returns>
        public bool GetDataProfileInfoSave(byte[] data, out ProfileInfo profile)
        {
            // profile stays null on every failure path.
            profile = null;

            // The saved-profile payload has the same shape as the tail of the full profile: a
            // three-byte manager code and six length bytes. So 9 bytes is the minimum even when
            // all texts are empty.
            if (!CheckDataSize(data, 9, "プロファイル保存データのデータサイズ"))
            {
                return false;
            }

            profile = new ProfileInfo();

            //プロファイル管理者コード変更
            profile.ManagerCode = mCommon.GetStringEncodingSJIS(data, 0, DefineEeprom.SIZE_MANAGER_CODE);

            // Here the manager code is decoded through the SJIS helper, while GetDataProfileInfo
            // reads it through the ASCII helper.
            int lengthUser1 = data[3];
            int lengthUser2 = data[4];
            int lengthUser3 = data[5];
            int lengthUser4 = data[6];
            int lengthUserMailAddress = data[7];
            int lengthManagerMailAddress = data[8];
            int offset = 9;
            // Example: lengths 2, 2, 0, 0, 5 and 5 need at least 9 + 14 = 23 bytes.
            if (!CheckDataSize(data, offset + lengthUser1 + lengthUser2 + lengthUser3 + lengthUser4 + lengthUserMailAddress + lengthManagerMailAddress, "プロファイル保存データのデータサイズ"))
            {
                profile = null;
                return false;
            }
            //ユーザー情報１
            profile.UserInfo1 = mCommon.GetStringEncodingSJIS(data, offset, lengthUser1);
            offset += lengthUser1;
            //ユーザー情報２
            profile.UserInfo2 = mCommon.GetStringEncodingSJIS(data, offset, lengthUser2);
            offset += lengthUser2;
            //ユーザー情報３
            profile.UserInfo3 = mCommon.GetStringEncodingSJIS(data, offset, lengthUser3);
            offset += lengthUser3;
            //ユーザー情報４
            profile.UserInfo4 = mCommon.GetStringEncodingSJIS(data, offset, lengthUser4);
            offset += lengthUser4;
            //ユーザーメールアドレス登録
            profile.UserMailAddress = mCommon.GetStringEncodingAscii(data, offset, lengthUserMailAddress);
            offset += lengthUserMailAddress;
            //管理者メールアドレス登録
            profile.ManagerMailAddress = mCommon.GetStringEncodingAscii(data, offset, lengthManagerMailAddress);

            return true;
        }

        #endregion "プロファイル情報データ"

        #region "プロファイル情報データ"

        /// <summary>
        /// プロファイル情報変更のデータを取得します。
        /// </summary>
        /// <param name="profile">プロファイル情報クラス</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        public bool GetByteProfileInfo(ProfileInfo profile, out byte[] data)
        {
            //User1長、User2長、User3長、User4長、ユーザーメールアドレス長、管理者メールアドレス長
            data = new byte[6];
            //プロファイル管理者コード変更
            byte[] managerCode = mCommon.GetByteEncodingSJIS(profile.ManagerCode);
            //ユーザー情報１
            byte[] user1 = mCommon.GetByteEncodingSJIS(profile.UserInfo1);
            //ユーザー情報２
            byte[] user2 = mCommon.GetByteEncodingSJIS(profile.UserInfo2);
            //ユーザー情報３
            byte[] user3 = mCommon.GetByteEncodingSJIS(profile.UserInfo3);
            //ユーザー情報４
            byte[] user4 = mCommon.GetByteEncodingSJIS(profile.UserInfo4);
            //ユーザーメールアドレス登録
            byte[] usermail = mCommon.GetByteEncodingSJIS(profile.UserMailAddress);
            //管理者メールアドレス登録
            byte[] mngmail = mCommon.GetByteEncodingSJIS(profile.ManagerMailAddress);
            //ユーザー情報１長
            data[0] = (byte)user1.Length;
            //ユーザー情報２長
            data[1] = (byte)user2.Length;
            //ユーザー情報３長
            data[2] = (byte)user3.Length;
            //ユーザー情報４長
            data[3] = (byte)user4.Length;
            //ユーザーメールアドレス長
            data[4] = (byte)usermail.Length;
            //管理者メールアドレス長
            data[5] = (byte)mngmail.Length;

            //各情報を繋げる
            data = managerCode.Concat(data).Concat(user1).Concat(user2).Concat(user3).Concat(user4).Concat(usermail).Concat(mngmail).ToArray();

            // The output is the manager code bytes, then six length bytes, then the texts.
            // GetDataProfileInfoSave reads this back only when the manager code encodes to exactly
            // three bytes, because that reader expects the lengths at 3 through 8. Each length is
            // cast to byte, so a 300-byte text records 44 while all 300 bytes are still appended.
            return true;
        }

        /// <summary>
        /// プロファイル情報変更のデータを取得します。
        /// </summary>
        /// <param name="profile">プロファイル情報クラス</param>
        /// <param name="data">データ</param>
        /// <returns></returns>
        public bool GetByteProfileInfo702Infrared(ProfileInfo profile, out byte[] data)　//　XG-700_vol1_Rev1.58対応
        {
            //2バイトデータ
            byte[] wordBytes = new byte[2];
            //機器製造日
            byte[] mdate = new byte[3];
            //年月日時データ
            byte[] dateTimeBytes = new byte[6];

            //data[0]        プロファイル仕様書書込フラグ
            //data[1]        プロファイル詳細情報書込フラグ
            //data[2]-[11]   検知器製造番号
            //data[12]-[19]  検知器型番
            //data[20]       対象ガス種１
            //data[21]       対象ガス種２
            //data[22]       バンプテストガス種１
            //data[23]       バンプテストガス種２
            //data[24]-[25]  バンプテストガス濃度１
            //data[26]-[27]  バンプテストガス濃度２
            //data[28]-[37]  ポンプ製造番号
            //data[38]-[47]  センサー製造番号
            //data[48]-[49]  機器ソフトバージョン
            //data[50]-[69]  ロット番号
            //data[70]-[75]  BluetoothＩＤ
            //data[76]-[78]  機器製造日
            //data[79]       最終バンプテスト結果
            //data[80]-[85]  最終バンプテスト年月日
            //data[86]       最終校正結果
            //data[87]-[92]  最終校正年月日
            //data[93]       最終ガス１校正結果
            //data[94]-[99]  最終ガス１校正年月日
            //data[100]      最終ガス２校正結果
            //data[101]-[106]最終ガス２校正年月日
            //data[107]      最終ポンプ校正結果
            //data[108]-[113]最終ポンプ校正年月日
            //data[114]-[116]管理者コード
            //data[117]      ユーザー情報１長
            //data[118]      ユーザー情報２長
            //data[119]      ユーザー情報３長
            //data[120]      ユーザー情報４長
            //data[121]      ユーザーメールアドレス長
            //data[122]      管理者メールアドレス長
            //　プロファイル管理者コード変更
            byte[] managerCode = mCommon.GetByteEncodingSJIS(profile.ManagerCode);
            //ユーザー情報１
            byte[] user1 = mCommon.GetByteEncodingSJIS(profile.UserInfo1);
            //ユーザー情報２
            byte[] user2 = mCommon.GetByteEncodingSJIS(profile.UserInfo2);
            //ユーザー情報３
            byte[] user3 = mCommon.GetByteEncodingSJIS(profile.UserInfo3);
            //ユーザー情報４
            byte[] user4 = mCommon.GetByteEncodingSJIS(profile.UserInfo4);
            //ユーザーメールアドレス登録
            byte[] usermail = mCommon.GetByteEncodingSJIS(profile.UserMailAddress);
            //管理者メールアドレス登録
            byte[] mngmail = mCommon.GetByteEncodingSJIS(profile.ManagerMailAddress);
            // A new array starts zeroed, so any header byte not written stays 0. The 123 bytes
            // line up with what GetDataProfileInfo reads from a 702 reply for a detector with two
            // serials and target gases: serial at 2, model at 12, length bytes at 117 to 122.
            data = new byte[123];
            // Both flag bytes take the same ProfileWriteFlg value.
            data[0] = profile.ProfileWriteFlg;     // data[0]        プロファイル仕様書書込
            data[1] = profile.ProfileWriteFlg;     // data[1]        プロファイル詳細情報書込
            byte[] bytDetectorSN = mCommon.GetByteEncodingAscii(profile.DetectorSN);

            // Every encoded byte is copied, so the serial must not encode to more bytes than its
            // field holds.
            for (int i = 0; i < bytDetectorSN.Length; i++)      // data[2]-[11]   検知器製造番号
            {
                data[2 + i] = bytDetectorSN[i];
            }
            // Serial bytes after the encoded text are set to zero up to SIZE_DETECTOR_SN.
            for (int i = bytDetectorSN.Length; i < DefineEeprom.SIZE_DETECTOR_SN; i++)
            {
                data[2 + i] = 0;
            }
            byte[] bytDetectorModel = mCommon.GetByteHexString(profile.DetectorModel);

            // The hex conversion must yield at least 8 bytes; fewer throws
            // IndexOutOfRangeException, and any bytes after the eighth are dropped.
            for (int i = 0; i < 8; i++)                         // data[12]-[19]  検知器型番
            {
                data[12 + i] = bytDetectorModel[i];
            }
            // These target-gas, bump and (below) calibration fields are written for every detector
            // type, and each cast keeps only the low byte of the value.
            data[20] = (byte)profile.ProfileSp.TargetGasKind1;  // data[20]       対象ガス種１
            data[21] = (byte)profile.ProfileSp.TargetGasKind2;  // data[21]       対象ガス種２
            data[22] = (byte)profile.BumpTest1GasKind;          // data[22]       バンプテストガス種１
            data[23] = (byte)profile.BumpTest2GasKind;          // data[23]       バンプテストガス種２

            // Each concentration is cast to Int16 before conversion and stored as two bytes, at 24
            // to 25 and at 26 to 27.
            wordBytes = mCommon.LittleGetBytes((Int16)profile.BumpTest1GasConc);
            data[24] = wordBytes[0];                            // data[24]-[25]  バンプテストガス濃度１
            data[25] = wordBytes[1];
            wordBytes = mCommon.LittleGetBytes((Int16)profile.BumpTest2GasConc);
            data[26] = wordBytes[0];                            // data[26]-[27]  バンプテストガス濃度２
            data[27] = wordBytes[1];
            byte[] bytPumpSN = mCommon.GetByteEncodingAscii(profile.PumpSN);
            // The profile read cuts these fields at their first NUL, so pump, sensor and lot
            // number are padded back with zeros to 10, 10 and 20 bytes before the copies.
            Array.Resize(ref bytPumpSN, 10);
            // Array.Resize also truncates, so a 12-byte pump serial keeps only its first 10 bytes.
            for (int i = 0; i < 10; i++)                        // data[28]-[37]  ポンプ製造番号
            {
                data[28 + i] = bytPumpSN[i];
            }
            // Only the single PumpSN and SensorSN are written. The six serials a 304 profile
            // carries have no place in this header.
            byte[] bytSensorSN = mCommon.GetByteEncodingAscii(profile.SensorSN);
            Array.Resize(ref bytSensorSN, 10);

            for (int i = 0; i < 10; i++)                        // data[38]-[47]  センサー製造番号
            {
                data[38 + i] = bytSensorSN[i];
            }
            // The version helper must return at least two bytes, stored at 48 and 49.
            wordBytes = mCommon.GetByteVersion(profile.SoftwareVer);
            data[48] = wordBytes[0];                            // data[48]-[49]  機器ソフトバージョン
            data[49] = wordBytes[1];
            // Same pad-or-cut rule as the serials, with a 20-byte limit: a 25-byte lot number
            // keeps 20 bytes, a 7-byte one gets 13 zeros.
            byte[] bytLotNo = mCommon.GetByteEncodingAscii(profile.LotNo);
            Array.Resize(ref bytLotNo, 20);

            for (int i = 0; i < 20; i++)                        // data[50]-[69]  ロット番号
            {
                data[50 + i] = bytLotNo[i];
            }
            // The Bluetooth ID string is parsed back into bytes, and the result must hold at least
            // 6 of them.
            byte[] bytBluetoothId = mCommon.GetByteHexString(profile.BluetoothId);

            for (int i = 0; i < 6; i++)                         // data[70]-[75]  BluetoothＩＤ
            {
                data[70 + i] = bytBluetoothId[i];
            }
            // The manufacture date helper must return at least 3 bytes; extra bytes are not
            // copied.
            mdate = mCommon.GetByteDateBcd(profile.ManufactureDate);

            for (int i = 0; i < 3; i++)                         // data[76]-[78]  機器製造日
            {
                data[76 + i] = mdate[i];
            }
            data[79] = (byte)profile.FinalBumpTestResult;       //data[79]       最終バンプテスト結果
            // Each of the four date-time fields goes through the same helper and needs at least 6
            // bytes from it; the result is copied to its own slot.
            dateTimeBytes = mCommon.GetByteDateTimeBcd(profile.FinalBumpTestDate);

            for (int i = 0; i < 6; i++)                         // data[80]-[85]  最終バンプテスト年月日
            {
                data[80 + i] = dateTimeBytes[i];
            }
            data[86] = (byte)profile.FinalProofreadingResult;   // data[86]       最終校正結果
            dateTimeBytes = mCommon.GetByteDateTimeBcd(profile.FinalProofreadingDate);

            for (int i = 0; i < 6; i++)                         // data[87]-[92]  最終校正年月日
            {
                data[87 + i] = dateTimeBytes[i];
            }
            data[93] = (byte)profile.ProfileSp.Gas1FinalProofreadingResult;     // data[93]       最終ガス１校正結果
            dateTimeBytes = mCommon.GetByteDateTimeBcd(profile.ProfileSp.Gas1FinalProofreadingDate);

            for (int i = 0; i < 6; i++)                         // data[94]-[99]  最終ガス１校正年月日
            {
                data[94 + i] = dateTimeBytes[i];
            }
            data[100] = (byte)profile.ProfileSp.Gas2FinalProofreadingResult;    // data[100]      最終ガス２校正結果
            dateTimeBytes = mCommon.GetByteDateTimeBcd(profile.ProfileSp.Gas2FinalProofreadingDate);

            for (int i = 0; i < 6; i++)                         // data[101]-[106]最終ガス２校正年月日
            {
                data[101 + i] = dateTimeBytes[i];
            }
            data[107] = (byte)profile.ProfileSp.PumpFinalProofreadingResult;    // data[107]      最終ポンプ校正結果
            dateTimeBytes = mCommon.GetByteDateTimeBcd(profile.ProfileSp.PumpFinalProofreadingDate);

            for (int i = 0; i < 6; i++)  // data[108]-[113]最終ポンプ校正年月日
            {
                data[108 + i] = dateTimeBytes[i];
            }
            // Only the first three manager-code bytes are written, and a code that encodes to
            // fewer than three bytes throws.
            for (int i = 0; i < 3; i++)                         // data[114]-[116]管理者コード
            {       
                data[114 + i] = managerCode[i];
            }
            // The same one-byte length rule as GetByteProfileInfo applies: a text longer than 255
            // bytes records its length modulo 256.
            data[117] = (byte)user1.Length;                     // data[117]      ユーザー情報１長
            data[118] = (byte)user2.Length;                     // data[118]      ユーザー情報２長
            data[119] = (byte)user3.Length;                     // data[119]      ユーザー情報３長
            data[120] = (byte)user4.Length;                     // data[120]      ユーザー情報４長
            data[121] = (byte)usermail.Length;                  // data[121]      ユーザーメールアドレス長
            data[122] = (byte)mngmail.Length;                   // data[122]      管理者メールアドレス長

            //各情報を繋げる
            data = data.Concat(user1).Concat(user2).Concat(user3).Concat(user4).Concat(usermail).Concat(mngmail).ToArray();
            // The total length is 123 plus the text lengths. For example, texts of 4, 0, 0, 0, 10
            // and 12 bytes give 149.
            return true;
        }

        #endregion "プロファイル情報データ"

        #region "Specificデータ"

        /// <summary>
        /// Specificの情報を取得します。
        /// </summary>
        /// <param name="data"></param>
        /// <param name="profile"></param>
        /// <returns></returns>
        public bool GetDataSpecific(byte[] data, ref ProfileInfo profile)
        {
            // 10byteでなかった場合
            if (data.Length != 10)
            {
                // A payload that is not exactly 10 bytes is logged and rejected, and the profile
                // is left untouched.
                this.mCommon.OutputErrorLogBytes("Specificのデータサイズ", data.Length.ToString(), "が正しくありません", data);
                return false;
            }
            //レスポンスデータをプロファイルに変換。
            profile.Specific = new List<byte>();
            // A new list replaces any earlier Specific content, so repeated calls never add up.
            // The profile passed by ref must not be null.
            profile.Specific.AddRange(data);

            return true;
        }

        /// <summary>
        /// Specificの情報を取得します。
        /// </summary>
        /// <param name="profile"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public bool GetByteSpecific(ProfileInfo profile, out byte[] data)
        {
            // 要求データ 
            data = Enumerable.Repeat((byte)0, 10).ToArray();
            // profile.Specific must hold at least 10 entries, and any after the tenth are ignored.
            // All ten zeros from Repeat are overwritten.
            for (int i = 0; i < 10; i++)
            {
                data[i] = profile.Specific[i];
            }

            return true;
        }

        #endregion "Specificデータ"

        #region "測定削除データ"

        /// <summary>
        /// 測定削除の情報を取得します。
        /// </summary>
        /// <param name="data">通信データ</param>
        /// <param name="errorNo">エラー番号</param>
        /// <returns></returns>
        public bool GetDataMeasureDel(byte[] data, out int errorNo)
        {
            // とりあえずエラー
            errorNo = 1;

            // データが1バイトじゃない場合
            if (data.Length != 1)
            {
                // errorNo keeps its starting value of 1 when the size is wrong.
                this.mCommon.OutputErrorLogBytes("測定削除のデータサイズ", data.Length.ToString(), "が正しくありません", data);
                return false;
            }
            //レスポンスデータからエラー番号を取得。
            errorNo = data[0];

            // On success errorNo is the raw byte, 0 to 255.
            return true;
        }
        #endregion "測定削除データ"
    }
}
