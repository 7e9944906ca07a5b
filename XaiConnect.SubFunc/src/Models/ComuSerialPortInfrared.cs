/*
 * Handles the host side of infrared exchanges with a detector. It checks battery replies and
 * builds EEPROM get and set commands, one address per command. It also rebuilds a ProfileInfo from
 * a list of EEPROM bytes that were read and turns differences between a read profile and a wanted
 * profile into a queue of byte writes. ManagerAddress maps addresses to profile columns and steps
 * from one address to the next, in both the decoding and the encoding path. AnalysisComuData
 * frames the commands, and AnalysisComuCommon converts between text and bytes. The send list
 * filled by SetSendDataEeproms is meant to be drained one entry per call by SendCommandEepromSet.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.SubFunc.Class.Info;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeltaLio.XaiConnect.SubFunc.Class.Models
{
    public class ComuSerialPortInfrared
    {
        private AppInfo appInfo = null;

        private CommonLibrary comuLog = null;

        private MessageDispInfo msgDispInfo = null;

        private AnalysisComuData analysisData = null;

        private AnalysisComuCommon analysisCommon = null;

        /// <summary>
        /// Maps a raw address to an EEPROM column and computes the address that follows; used both
        /// when decoding reads and when encoding writes.
        /// </summary>
        private ManagerAddress mngAdr = null;

        public ComuSerialPortInfrared(AppInfo appInfo, CommonLibrary comuLog, MessageDispInfo msgDispInfo)
        {
            this.appInfo = appInfo;
            this.comuLog = comuLog;
            this.analysisData = new AnalysisComuData(this.comuLog);
            this.analysisCommon = new AnalysisComuCommon(this.comuLog);
            this.mngAdr = new ManagerAddress(this.comuLog);
            this.msgDispInfo = msgDispInfo;
        }
        public bool GetDataBatteryInfo(byte[] data)
        {
            int errorValue = 0;
            // A parse failure is reported before the error value is looked at; any error other
            // than a near-empty battery counts as success.
            if (!analysisData.GetDataBatteryInfo(data, out errorValue))
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_CHECK_NG;

                return false;
            }

            if (errorValue == (int)AnalysisError.NgBatteryNearEnd)
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_CHECK_BAT_NEAR;

                return false;
            }

            return true;
        }
        public byte[] SendCommandEepromGet(byte[] adr)
        {
            byte[] lData;
            // Only the first three bytes of adr are used; a shorter array throws
            // IndexOutOfRangeException.
            byte[] sendData = new byte[] { adr[0], adr[1], adr[2] };

            analysisData.CreateCommandInfrared(AnalysisDefine.CommandKinds.EepromGetInfrared, sendData, out lData);
            return lData;
        }

        public byte[] SendCommandEepromSet(ref List<DataEeprom> sendDataEeproms)
        {
            byte[] lData;
            // Takes and removes the head of the list, so each call sends exactly one byte write.
            // An empty list makes ElementAt throw ArgumentOutOfRangeException.
            DataEeprom lSendDataEeprom = sendDataEeproms.ElementAt(0);
            sendDataEeproms.RemoveAt(0);

            // Payload is three address bytes followed by the single data byte.
            byte[] sendData = new byte[] { lSendDataEeprom.Address[0], lSendDataEeprom.Address[1], lSendDataEeprom.Address[2], lSendDataEeprom.Value };

            analysisData.CreateCommandInfrared(AnalysisDefine.CommandKinds.EepromSetInfrared, sendData, out lData);
            return lData;
        }

        /// <summary>
        /// Decodes a stream of read bytes into profile fields. While itemVal is empty, the current
        /// address is looked up: an unknown column is skipped, and a known one sizes the buffer and
        /// starts a field. Later bytes fill the buffer in order, whatever their address. A field
        /// ends on a 0x00 byte for trimmed columns (the terminator is not counted) or when the
        /// buffer is full. Example: trimmed bytes 'A', 'B', 0x00 finish at itemNo 2 with length 2,
        /// giving "AB".
        /// </summary>
        public void SetResProfileInfo(List<DataEeprom> resDataEeproms, out ProfileInfo profile)
        {
            int itemNo = 0;
            byte[] itemVal = new byte[0];
            CommonEnum.EepromColumn eepromCol = CommonEnum.EepromColumn.Null;
            bool isTrim = false;

            profile = new ProfileInfo();
            profile.Specific = new List<byte>();
            // Ten zeros are set up front, so flags missing from the read stay 0 and the index
            // writes 0 to 9 in the other overload stay in range.
            for (int i = 0; i < 10; i++) { profile.Specific.Add(0); }

            for (int i = 0; i < resDataEeproms.Count; i++)
            {
                DataEeprom dataEeprom = resDataEeproms[i];

                if (itemVal.Length == 0)
                {
                    mngAdr.GetEepromColumn(dataEeprom.Address, out eepromCol, out isTrim);
                    if (eepromCol == CommonEnum.EepromColumn.Null)
                    {
                        continue;
                    }

                    ArrSizeResize(eepromCol, ref itemVal);
                    itemVal[0] = dataEeprom.Value;
                }
                else if (itemVal.Length > itemNo)
                {
                    // This branch runs only for a field already in progress; the byte goes into
                    // the next free slot.
                    itemVal[itemNo] = dataEeprom.Value;
                }

                // Tests the byte just stored; a 0x00 as the first byte of a trimmed field gives
                // length 0, an empty string.
                if (isTrim && itemVal[itemNo] == 0x00)
                {
                    SetResProfileInfo(eepromCol, itemVal, itemNo, ref profile);
                    itemNo = 0;
                    itemVal = new byte[0];
                }
                // 先頭から終端までのサイズを満たしたらprofileに設定し、終了する
                else if (itemVal.Length == itemNo + 1)
                {
                    // A full buffer ends the field with every slot counted, so the length is
                    // itemNo + 1.
                    SetResProfileInfo(eepromCol, itemVal, itemNo + 1, ref profile);
                    itemNo = 0;
                    itemVal = new byte[0];
                }
                else
                {
                    // The field is not done yet, so the next byte goes into the next slot.
                    itemNo++;
                }
            }
        }

        /// <summary>
        /// Writes are queued only for fields whose encoded bytes differ. Text fields are compared
        /// after SJIS or ASCII encoding, so two strings that encode to the same bytes produce no
        /// write. Text fields are written at ADDRESS_INIT_NUMBER address sets and each Specific
        /// flag at ADDRESS_SPECIFIC_FLAG_NEXT_NUMBER sets.
        /// </summary>
        public void SetSendDataEeproms(ProfileInfo resProfile, ProfileInfo sendProfile, out List<DataEeprom> sendDataEeproms)
        {
            sendDataEeproms = new List<DataEeprom>();
            GetSettingEepromParameter(CommonEnum.EepromColumn.UserInfo1, analysisCommon.GetByteEncodingSJIS(resProfile.UserInfo1), analysisCommon.GetByteEncodingSJIS(sendProfile.UserInfo1), DefineEeprom.SIZE_USER_INFO1_USEAREA, DefineEeprom.ADDRESS_INIT_NUMBER, ref sendDataEeproms);
            GetSettingEepromParameter(CommonEnum.EepromColumn.UserInfo2, analysisCommon.GetByteEncodingSJIS(resProfile.UserInfo2), analysisCommon.GetByteEncodingSJIS(sendProfile.UserInfo2), DefineEeprom.SIZE_USER_INFO2_USEAREA, DefineEeprom.ADDRESS_INIT_NUMBER, ref sendDataEeproms);
            GetSettingEepromParameter(CommonEnum.EepromColumn.UserInfo3, analysisCommon.GetByteEncodingSJIS(resProfile.UserInfo3), analysisCommon.GetByteEncodingSJIS(sendProfile.UserInfo3), DefineEeprom.SIZE_USER_INFO3_USEAREA, DefineEeprom.ADDRESS_INIT_NUMBER, ref sendDataEeproms);
            GetSettingEepromParameter(CommonEnum.EepromColumn.UserInfo4, analysisCommon.GetByteEncodingSJIS(resProfile.UserInfo4), analysisCommon.GetByteEncodingSJIS(sendProfile.UserInfo4), DefineEeprom.SIZE_USER_INFO4_USEAREA, DefineEeprom.ADDRESS_INIT_NUMBER, ref sendDataEeproms);
            GetSettingEepromParameter(CommonEnum.EepromColumn.UserMailAddress, analysisCommon.GetByteEncodingAscii(resProfile.UserMailAddress), analysisCommon.GetByteEncodingAscii(sendProfile.UserMailAddress), DefineEeprom.SIZE_USER_MAIL_ADDRESS_USEAREA, DefineEeprom.ADDRESS_INIT_NUMBER, ref sendDataEeproms);
            GetSettingEepromParameter(CommonEnum.EepromColumn.ManagerMailAddress, analysisCommon.GetByteEncodingAscii(resProfile.ManagerMailAddress), analysisCommon.GetByteEncodingAscii(sendProfile.ManagerMailAddress), DefineEeprom.SIZE_MANAGER_MAIL_ADDRESS_USEAREA, DefineEeprom.ADDRESS_INIT_NUMBER, ref sendDataEeproms);
            GetSettingEepromParameter(CommonEnum.EepromColumn.ManagerCode, analysisCommon.GetByteEncodingAscii(resProfile.ManagerCode), analysisCommon.GetByteEncodingAscii(sendProfile.ManagerCode), DefineEeprom.SIZE_MANAGER_CODE_USEAREA, DefineEeprom.ADDRESS_INIT_NUMBER, ref sendDataEeproms);

            // specific flag
            List<CommonEnum.EepromColumn> SpecificFlagList = new List<CommonEnum.EepromColumn>();
            // The list order ties index i to column Specific(i + 1), so Specific[i] of each
            // profile is matched with the right column below.
            SpecificFlagList.Add(CommonEnum.EepromColumn.Specific1);
            SpecificFlagList.Add(CommonEnum.EepromColumn.Specific2);
            SpecificFlagList.Add(CommonEnum.EepromColumn.Specific3);
            SpecificFlagList.Add(CommonEnum.EepromColumn.Specific4);
            SpecificFlagList.Add(CommonEnum.EepromColumn.Specific5);
            SpecificFlagList.Add(CommonEnum.EepromColumn.Specific6);
            SpecificFlagList.Add(CommonEnum.EepromColumn.Specific7);
            SpecificFlagList.Add(CommonEnum.EepromColumn.Specific8);
            SpecificFlagList.Add(CommonEnum.EepromColumn.Specific9);
            SpecificFlagList.Add(CommonEnum.EepromColumn.Specific10);
            // Both profiles need at least ten Specific entries; a profile built by
            // SetResProfileInfo always has ten.
            for (int i = 0; i < 10; i++)
            {
                GetSettingEepromParameter(SpecificFlagList[i], new byte[] { resProfile.Specific[i] }, new byte[] { sendProfile.Specific[i] }, DefineEeprom.SIZE_SPECIFIC_FLAG_USEAREA, DefineEeprom.ADDRESS_SPECIFIC_FLAG_NEXT_NUMBER, ref sendDataEeproms);
            }
        }

        // 赤外通信エージング実行返信解析データ　バッテリ残量判定
        private bool CheckReturnDataBat(byte cmdNo)
        {
            bool ret = false;

            if (cmdNo == (byte)AnalysisError.NgNak)
            {
                msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_CHECK_NG;
            }
            else { ret = true; }

            return ret;
        }

        // 赤外通信返信解析データ　EEPROMデータ取得中にエラー
        private bool CheckReturnDataEepromGet(byte cmdNo)
        {
            bool ret = false;
            switch (cmdNo)
            {
                // NAK
                case (byte)AnalysisError.NgNak:
                    msgDispInfo.MessageId = MessageId.IDS_LOG_COMU_CHECK_NG;
                    break;

                // データ長異常
                case (byte)AnalysisError.NgEepromLen:
                    msgDispInfo.MessageId = MessageId.IDS_LOG_EEPROM_LEN_NG;
                    break;

                default:
                    ret = true;
                    break;
            }
            return ret;
        }

        /// <summary>
        /// Returns at once when the stored and wanted bytes are equal. Otherwise, for each address
        /// set i, the first byte goes to the address GetEepromAddress gives for the column and i.
        /// Each later byte goes to the address GetEepromNext derives from the previous address and
        /// the previous byte's value. Exactly settingData.Length entries are queued per set;
        /// nothing is added after them.
        /// </summary>
        private void GetSettingEepromParameter(CommonEnum.EepromColumn adrPageNumber, byte[] resData, byte[] settingData, int dataSize, int eachNextAddressNum, ref List<DataEeprom> sendDataEeproms)
        {
            if (resData.SequenceEqual(settingData)) { return; }

            // All address lookups here use the Type707 data type.
            CommonEnum.DataTypes dataType = CommonEnum.DataTypes.Type707;
            for (int i = 0; i < eachNextAddressNum; i++)
            {
                // Cleared for each set so that every copy chains from its own start address.
                byte[] prevAddress = new byte[] { };
                for (int j = 0; j < settingData.Length; j++)
                {
                    byte[] sendAddress;
                    if (j == 0)
                    {
                        mngAdr.GetEepromAddress(dataType, adrPageNumber, i, out sendAddress);
                    }
                    else
                    {
                        mngAdr.GetEepromNext(dataType, prevAddress, settingData[j - 1], out sendAddress);
                    }
                    DataEeprom sendDataEeprom = new DataEeprom();
                    sendDataEeprom.Address = sendAddress;
                    sendDataEeprom.Value = settingData[j];
                    sendDataEeproms.Add(sendDataEeprom);
                    // Stored so the next byte's address is derived from this one.
                    prevAddress = sendAddress;
                }
            }
        }

        /// <summary>
        /// Sets the field buffer to the column's stored size; the two mail address columns share
        /// SIZE_DATA_USEAREA. A column not listed leaves itemVal unchanged.
        /// </summary>
        private void ArrSizeResize(CommonEnum.EepromColumn eepromCol, ref byte[] itemVal)
        {
            if (eepromCol == CommonEnum.EepromColumn.DetectorSN)
            {
                Array.Resize(ref itemVal, DefineEeprom.SIZE_DETECTOR_SN);
            }
            else if (eepromCol == CommonEnum.EepromColumn.DetectorModel)
            {
                Array.Resize(ref itemVal, DefineEeprom.SIZE_DETECTOR_MODEL);
            }
            else if (eepromCol == CommonEnum.EepromColumn.UserInfo1)
            {
                Array.Resize(ref itemVal, DefineEeprom.SIZE_USER_INFO1_USEAREA);
            }
            else if (eepromCol == CommonEnum.EepromColumn.UserInfo2)
            {
                Array.Resize(ref itemVal, DefineEeprom.SIZE_USER_INFO2_USEAREA);
            }
            else if (eepromCol == CommonEnum.EepromColumn.UserInfo3)
            {
                Array.Resize(ref itemVal, DefineEeprom.SIZE_USER_INFO3_USEAREA);
            }
            else if (eepromCol == CommonEnum.EepromColumn.UserInfo4)
            {
                Array.Resize(ref itemVal, DefineEeprom.SIZE_USER_INFO4_USEAREA);
            }
            else if (eepromCol == CommonEnum.EepromColumn.UserMailAddress
                || eepromCol == CommonEnum.EepromColumn.ManagerMailAddress)
            {
                Array.Resize(ref itemVal, DefineEeprom.SIZE_DATA_USEAREA);
            }
            else if (eepromCol == CommonEnum.EepromColumn.ManagerCode)
            {
                Array.Resize(ref itemVal, DefineEeprom.SIZE_MANAGER_CODE);
            }
            else if (CheckResProfileInfoSpecificFlagNum(eepromCol))
            {
                Array.Resize(ref itemVal, DefineEeprom.SIZE_SPECIFIC_FLAG);
            }
        }

        /// <summary>
        /// Copies a finished buffer into the matching profile member: text columns are decoded with
        /// SJIS or ASCII over itemLength bytes, and each Specific flag takes only its first byte. A
        /// column missing from the switch is ignored.
        /// </summary>
        private void SetResProfileInfo(CommonEnum.EepromColumn eepromCol, byte[] itemVal, int itemLength, ref ProfileInfo profile)
        {
            switch (eepromCol)
            {
                case CommonEnum.EepromColumn.DetectorSN:
                    profile.DetectorSN = analysisCommon.GetStringEncodingSJIS(itemVal, 0, itemLength);
                    break;

                case CommonEnum.EepromColumn.DetectorModel:
                    // The type comes from the first byte alone, while the model string is the hex
                    // form of all itemLength bytes.
                    profile.DetectorType = (int)analysisCommon.GetDataType(itemVal[0]);
                    profile.DetectorModel = analysisCommon.LittleToHexString(itemVal, 0, itemLength);
                    break;

                case CommonEnum.EepromColumn.UserInfo1:
                    profile.UserInfo1 = analysisCommon.GetStringEncodingSJIS(itemVal, 0, itemLength);
                    break;

                case CommonEnum.EepromColumn.UserInfo2:
                    profile.UserInfo2 = analysisCommon.GetStringEncodingSJIS(itemVal, 0, itemLength);
                    break;

                case CommonEnum.EepromColumn.UserInfo3:
                    profile.UserInfo3 = analysisCommon.GetStringEncodingSJIS(itemVal, 0, itemLength);
                    break;

                case CommonEnum.EepromColumn.UserInfo4:
                    profile.UserInfo4 = analysisCommon.GetStringEncodingSJIS(itemVal, 0, itemLength);
                    break;

                case CommonEnum.EepromColumn.UserMailAddress:
                    profile.UserMailAddress = analysisCommon.GetStringEncodingAscii(itemVal, 0, itemLength);
                    break;

                case CommonEnum.EepromColumn.ManagerMailAddress:
                    profile.ManagerMailAddress = analysisCommon.GetStringEncodingAscii(itemVal, 0, itemLength);
                    break;

                case CommonEnum.EepromColumn.ManagerCode:
                    // Decodes over the whole buffer length rather than itemLength.
                    profile.ManagerCode = analysisCommon.GetStringEncodingAscii(itemVal, 0, itemVal.Length);
                    break;

                case CommonEnum.EepromColumn.Specific1:
                    profile.Specific[0] = itemVal[0];
                    break;

                case CommonEnum.EepromColumn.Specific2:
                    profile.Specific[1] = itemVal[0];
                    break;

                case CommonEnum.EepromColumn.Specific3:
                    profile.Specific[2] = itemVal[0];
                    break;

                case CommonEnum.EepromColumn.Specific4:
                    profile.Specific[3] = itemVal[0];
                    break;

                case CommonEnum.EepromColumn.Specific5:
                    profile.Specific[4] = itemVal[0];
                    break;

                case CommonEnum.EepromColumn.Specific6:
                    profile.Specific[5] = itemVal[0];
                    break;

                case CommonEnum.EepromColumn.Specific7:
                    profile.Specific[6] = itemVal[0];
                    break;

                case CommonEnum.EepromColumn.Specific8:
                    profile.Specific[7] = itemVal[0];
                    break;

                case CommonEnum.EepromColumn.Specific9:
                    profile.Specific[8] = itemVal[0];
                    break;

                case CommonEnum.EepromColumn.Specific10:
                    profile.Specific[9] = itemVal[0];
                    break;
            }
        }

        private bool GetDataAdressRange(byte isCurUserAdr, uint adrResult, uint startUserAdr, uint endUserAdr, uint startManagerAdr, out byte[] ret)
        {
            ret = null;
            // ユーザー領域アドレス区画取得 &&  現在のアドレスを取得
            if (adrResult >= startUserAdr && adrResult <= endUserAdr)
            {
                if (isCurUserAdr != 0x00)
                {
                    // 現在のアドレスが ユーザー領域の上限でないとき → アドレスに+0x01
                    ret = analysisCommon.UInt32ToAddress(adrResult + 0x01);
                    return true;
                }
                else
                {
                    // 現在のアドレスが ユーザー領域の上限のとき → 管理者領域の先頭に
                    ret = analysisCommon.UInt32ToAddress(startManagerAdr);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only for the ten Specific flag columns; ArrSizeResize uses it to give each of them
        /// the flag size.
        /// </summary>
        private bool CheckResProfileInfoSpecificFlagNum(CommonEnum.EepromColumn eepromCol)
        {
            if (eepromCol == CommonEnum.EepromColumn.Specific1
                || eepromCol == CommonEnum.EepromColumn.Specific2
                || eepromCol == CommonEnum.EepromColumn.Specific3
                || eepromCol == CommonEnum.EepromColumn.Specific4
                || eepromCol == CommonEnum.EepromColumn.Specific5
                || eepromCol == CommonEnum.EepromColumn.Specific6
                || eepromCol == CommonEnum.EepromColumn.Specific7
                || eepromCol == CommonEnum.EepromColumn.Specific8
                || eepromCol == CommonEnum.EepromColumn.Specific9
                || eepromCol == CommonEnum.EepromColumn.Specific10)
            {
                return true;
            }
            return false;
        }
    }
}
