/*
 * Builds EEPROM read and write commands for maintenance and decodes the replies. To write,
 * SetSendDataEeproms compares the values read from the device with the edited values column by
 * column. For each changed column, AddSendDataEeproms expands the new bytes into one DataEeprom
 * per address. SendCommandEepromSet then takes that list's head one command at a time, and
 * GetDataEepromSet checks each reply. To read, each reply to SendCommandEepromGet is parsed by
 * GetDataEepromGet and appended to a list, and SetResEepromInfos regroups those single bytes into
 * column values. Errors set MessageId on the shared MessageDispInfo and return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.CommonResource;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.SubFunc.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;

namespace PeltaLio.XaiConnect.SubFunc.Class.Models
{
    public class ComuSerialPortMente
    {
        private AppInfo appInfo = null;
        private CommonLibrary comuLog = null;
        private MessageDispInfo msgDispInfo = null;
        private AnalysisComuData analysisData = null;
        private AnalysisComuCommon analysisCommon = null;
        /// <summary>
        /// Maps between EEPROM columns and device addresses in both directions. SetResEepromInfos
        /// uses it to find a column from an address, and AddSendDataEeproms uses it to find
        /// addresses for a column.
        /// </summary>
        private ManagerAddress manAdr = null;

        /// <summary>
        /// 保守モデルクラスコンストラクタ
        /// </summary>
        /// <param name="appInfo">アプリケーション情報</param>
        /// <param name="comuLog">通信・ログ処理クラス</param>
        /// <param name="msgDispInfo">通知情報クラス</param>
        public ComuSerialPortMente(AppInfo appInfo, CommonLibrary comuLog, MessageDispInfo msgDispInfo)
        {
            this.appInfo = appInfo;
            this.comuLog = comuLog;
            this.analysisData = new AnalysisComuData(this.comuLog);
            this.analysisCommon = new AnalysisComuCommon(this.comuLog);
            this.manAdr = new ManagerAddress(this.comuLog);
            this.msgDispInfo = msgDispInfo;
        }

        /// <summary>
        /// EEPROM取得送信コマンド作成
        /// </summary>
        /// <returns>送信コマンド配列</returns>
        public byte[] SendCommandEepromGet(byte[] adr)
        {
            byte[] byteCommand;

            // Only the first three bytes of adr are sent, so adr needs at least three elements.
            byte[] sendData = new byte[] { adr[0], adr[1], adr[2] };
            this.analysisData.CreateCommand(AnalysisDefine.CommandKinds.EepromGet, sendData, out byteCommand);

            return byteCommand;
        }

        /// <summary>
        /// EEPROM設定送信コマンド作成
        /// </summary>
        /// <param name="sendDataEeproms">EEPROM設定リスト</param>
        /// <returns>送信コマンド配列</returns>
        public byte[] SendCommandEepromSet(ref List<DataEeprom> sendDataEeproms)
        {
            byte[] byteCommand;

            // ElementAt(0) throws on an empty list, so the caller must stop once the list is
            // empty. Because the head is removed through the ref list, repeated calls send the
            // entries in order.
            DataEeprom sendDataEeprom = sendDataEeproms.ElementAt(0);
            sendDataEeproms.RemoveAt(0);
            // The command payload is the three address bytes followed by the one value byte to
            // write.
            byte[] sendData = new byte[] { 
                sendDataEeprom.Address[0], sendDataEeprom.Address[1], sendDataEeprom.Address[2], sendDataEeprom.Value };
            this.analysisData.CreateCommand(AnalysisDefine.CommandKinds.EepromSet, sendData, out byteCommand);

            return byteCommand;
        }

        /// <summary>
        /// EEPROM取得結果取得
        /// </summary>
        /// <param name="data">取得データ</param>
        /// <param name="resDataEeproms">EEPROM設定受信結果リスト</param>
        public bool GetDataEepromGet(byte[] data, ref List<DataEeprom> resDataEeproms, out byte value)
        {
            DataEeprom resDataEeprom = null;
            // Stays 0 whenever a check fails, so callers must use the bool result rather than the
            // value.
            value = 0;

            #region 処理結果確認

            if (data.Length == 0)
            {
                this.msgDispInfo.MessageId = ResMsgCommonError.CommunicationError;
                return false;
            }

            if (!this.analysisData.GetDataEepromGet(data, out resDataEeprom))
            {
                this.msgDispInfo.MessageId = ResMsgCommonError.CommonError;
                return false;
            }

            // Read replies use JudgeErrorGet, where code 2 means a not-EEPROM error. Write replies
            // use JudgeError, where 2 means not accepted and 3 means a not-EEPROM error.
            if (!this.JudgeErrorGet(resDataEeprom.Error))
            {
                return false;
            }

            #endregion

            value = resDataEeprom.Value;
            // Only bytes read successfully are appended, in read order. SetResEepromInfos consumes
            // the list by position, so a skipped read shifts every later byte.
            resDataEeproms.Add(resDataEeprom);

            return true;
        }
        
        /// <summary>
        /// EEPROM設定結果取得
        /// </summary>
        /// <param name="data">取得データ</param>
        public bool GetDataEepromSet(byte[] data)
        {
            DataEeprom resDataEeprom = null;

            #region 処理結果確認

            if (data.Length == 0)
            {
                this.msgDispInfo.MessageId = ResMsgCommonError.CommunicationError;
                return false;
            }

            if (!this.analysisData.GetDataEepromSet(data, out resDataEeprom))
            {
                this.msgDispInfo.MessageId = ResMsgCommonError.CommonError;
                return false;
            }

            if (!this.JudgeError(resDataEeprom.Error))
            {
                return false;
            }

            #endregion

            return true;
        }

        #region 変更有無判断関数

        /// <summary>
        /// EEPROM送信リスト設定
        /// </summary>
        /// <param name="resEeproms">EEPROM受信リスト</param>
        /// <param name="sendEeproms">EEPROM送信リスト</param>
        public void SetSendDataEeproms(
            CommonEnum.DataTypes dataType,
            List<EepromInfo> resEeproms,
            List<EepromInfo> sendEeproms,
            out List<DataEeprom> sendDataEeproms)
        {
            sendDataEeproms = new List<DataEeprom>();

            // Columns are paired by index, so resEeproms must be at least as long as sendEeproms
            // and hold the same column at each position.
            for (int i = 0; i < sendEeproms.Count; i++)
            {
                EepromInfo resEeprom = resEeproms[i];
                EepromInfo sendEeprom = sendEeproms[i];

                byte[] resValues;
                byte[] sendValues;
                int byteLen = 0;
                // Sets how many address blocks the same bytes are written to: 1 by default, and 3
                // for ManagerCode, UserCode and ManagerMailAddress.
                int add = 1;

                if (sendEeprom.Column == CommonEnum.EepromColumn.ManagerCode ||
                    sendEeprom.Column == CommonEnum.EepromColumn.UserCode)
                {
                    // Text columns are compared and written as their ASCII bytes.
                    resValues = this.analysisCommon.GetByteEncodingAscii(resEeprom.Value);
                    sendValues = this.analysisCommon.GetByteEncodingAscii(sendEeprom.Value);
                    byteLen = 10;
                    add = 3;
                }
                else if (sendEeprom.Column == CommonEnum.EepromColumn.UserDetectorMemoA ||
                    sendEeprom.Column == CommonEnum.EepromColumn.UserDetectorMemoB ||
                    sendEeprom.Column == CommonEnum.EepromColumn.UserDetectorMemoC ||
                    sendEeprom.Column == CommonEnum.EepromColumn.UserDetectorMemoD ||
                    sendEeprom.Column == CommonEnum.EepromColumn.UserDetectorMemoE ||
                    sendEeprom.Column == CommonEnum.EepromColumn.UserDetectorMemoF)
                {
                    resValues = this.analysisCommon.GetByteEncodingAscii(resEeprom.Value);
                    sendValues = this.analysisCommon.GetByteEncodingAscii(sendEeprom.Value);
                    byteLen = 10;
                }
                else if (sendEeprom.Column == CommonEnum.EepromColumn.ManagerMailAddress)
                {
                    resValues = this.analysisCommon.GetByteEncodingAscii(resEeprom.Value);
                    sendValues = this.analysisCommon.GetByteEncodingAscii(sendEeprom.Value);
                    byteLen = 20;
                    add = 3;
                }
                else if (sendEeprom.Column == CommonEnum.EepromColumn.ManagerMailAddressURl)
                {
                    resValues = this.analysisCommon.GetByteEncodingAscii(resEeprom.Value);
                    sendValues = this.analysisCommon.GetByteEncodingAscii(sendEeprom.Value);
                    byteLen = 20;

                }
                else if (sendEeprom.Column == CommonEnum.EepromColumn.ExtAspiratorSensorID ||
                    sendEeprom.Column == CommonEnum.EepromColumn.ExtAspiratorSensorIDdata304)
                {
                    resValues = new byte[3];
                    // The sensor ID string is read as three two-character decimal parts at offsets
                    // 2, 5 and 8 and stored as plain bytes. Parts "12", "03" and "07" give bytes
                    // 12, 3 and 7. byte.Parse throws if a part is not a number in range or the
                    // string is too short.
                    resValues[0] = byte.Parse(resEeprom.Value.Substring(2, 2));
                    resValues[1] = byte.Parse(resEeprom.Value.Substring(5, 2));
                    resValues[2] = byte.Parse(resEeprom.Value.Substring(8, 2));

                  
                    sendValues = new byte[3];
                    sendValues[0] = byte.Parse(sendEeprom.Value.Substring(2, 2));
                    sendValues[1] = byte.Parse(sendEeprom.Value.Substring(5, 2));
                    sendValues[2] = byte.Parse(sendEeprom.Value.Substring(8, 2));
                    byteLen = 3;
                }
                else
                {
                    // Any other column is treated as a date. It uses the same three two-digit
                    // parts, but each part is converted with GetByteDatePartBcd before storing.
                    // int.Parse throws on a malformed string.
                    resValues = new byte[3];
                    resValues[0] = this.analysisCommon.GetByteDatePartBcd(int.Parse(resEeprom.Value.Substring(2, 2)));
                    resValues[1] = this.analysisCommon.GetByteDatePartBcd(int.Parse(resEeprom.Value.Substring(5, 2)));
                    resValues[2] = this.analysisCommon.GetByteDatePartBcd(int.Parse(resEeprom.Value.Substring(8, 2)));

                    sendValues = new byte[3];
                    sendValues[0] = this.analysisCommon.GetByteDatePartBcd(int.Parse(sendEeprom.Value.Substring(2, 2)));
                    sendValues[1] = this.analysisCommon.GetByteDatePartBcd(int.Parse(sendEeprom.Value.Substring(5, 2)));
                    sendValues[2] = this.analysisCommon.GetByteDatePartBcd(int.Parse(sendEeprom.Value.Substring(8, 2)));
                    byteLen = 3;
                }

                // The column's read and edited bytes are compared there; the column adds entries
                // only if they differ.
                this.AddSendDataEeproms(dataType, sendEeprom.Column, resValues, sendValues, byteLen, add, ref sendDataEeproms);
            }
        }

        /// <summary>
        /// EEPROM受信リスト設定
        /// </summary>
        public void SetResEepromInfos(CommonEnum.EepromColumn eepromCol, List<DataEeprom> resDataEeproms,out List<EepromInfo> eeproms)
        {
            eeproms = new List<EepromInfo>();

            // Index in values of the byte being placed for the group that is open.
            int ct = 0;
            // A zero length marks that no column group is open, so the next byte starts a new one.
            byte[] values = new byte[0];
            bool isDate = false;
            bool isBCD = false;
            CommonEnum.EepromColumn col = CommonEnum.EepromColumn.Null;
            bool dataMode = false;

            for (int i = 0; i < resDataEeproms.Count; i++)
            {
                DataEeprom dataEeprom = resDataEeproms[i];

                // 列情報取得
                if (values.Length == 0)
                {
                    // A read started at the Data304 column walks the 304 address map, so it is
                    // decoded with that map too.
                    if (eepromCol == CommonEnum.EepromColumn.Data304)
                    {
                        this.manAdr.GetEepromColumn304(dataEeprom.Address, out col, out dataMode);
                    }
                    else
                    {
                        this.manAdr.GetEepromColumn(dataEeprom.Address, out col, out dataMode);
                    }
                    // The column found from the group's first address fixes how many consecutive
                    // bytes make up its value.
                    switch (col)
                    {
                        // アドレスに該当無し時はcontinue
                        case CommonEnum.EepromColumn.Null:
                            // Bytes at unmapped addresses are skipped only while no group is open.
                            // ct is left unchanged, so the next byte tries to start a group again.
                            continue;

                        // 確認コード、ユーザーコード時は10Byte取得
                        case CommonEnum.EepromColumn.ManagerCode:
                        case CommonEnum.EepromColumn.UserCode:
                        case CommonEnum.EepromColumn.UserDetectorMemoA:
                        case CommonEnum.EepromColumn.UserDetectorMemoB:
                        case CommonEnum.EepromColumn.UserDetectorMemoC:
                        case CommonEnum.EepromColumn.UserDetectorMemoD:
                        case CommonEnum.EepromColumn.UserDetectorMemoE:
                        case CommonEnum.EepromColumn.UserDetectorMemoF:
                            // Text columns of 10 bytes; isDate keeps its false value, so they are
                            // decoded as ASCII.
                            Array.Resize(ref values, 10);
                            break;

                        // 管理者メールアドレス時は20Byte取得
                        case CommonEnum.EepromColumn.ManagerMailAddress:
                        case CommonEnum.EepromColumn.ManagerMailAddressURl:
                            Array.Resize(ref values, 20);
                            break;

                        // 外部接触保護設定（TAEMSセンサ番号）時は3Byte取得
                        case CommonEnum.EepromColumn.ExtAspiratorSensorID:
                        case CommonEnum.EepromColumn.ExtAspiratorSensorIDdata304:
                            // Sensor IDs are 3 raw bytes that are formatted like a date but not
                            // BCD-decoded.
                            Array.Resize(ref values, 3);
                            isDate = true;
                            isBCD = false;
                            break;

                        // 上記以外は3Byte取得
                        default:
                            // Every other mapped column is a 3-byte BCD date.
                            Array.Resize(ref values, 3);
                            isDate = true;
                            isBCD = true;
                            break;
                    }

                    // The first byte of a group goes into index 0 and then falls through to the
                    // completion check with ct still 0.
                    values[0] = dataEeprom.Value;

                }
                // 取得値保持
                else if (values.Length > ct)
                {
                    // Later bytes are placed by position only, not by address, so the read list
                    // must be contiguous for the group.
                    values[ct] = dataEeprom.Value;
                }

                // 必要バイト分取得出来ているか判断
                if (values.Length == ct + 1)
                {
                    // Reached when the last slot is filled. For a 3-byte date, bytes come in at ct
                    // 0, 1 and 2, and the third one makes Length 3 equal to ct + 1. A group still
                    // incomplete when the list ends is never added.
                    EepromInfo eeprom = new EepromInfo();
                    eeprom.Column = col;

                    // 校正日BCDコードからstringに変換
                    if (isDate)
                    {
                        if (isBCD)
                        {
                            // Each BCD byte is turned back into a number with GetDatePartBcd, and
                            // the three numbers fill CalDateFormat after prefixYear.
                            int year = this.analysisCommon.GetDatePartBcd(values[0]);
                            int month = this.analysisCommon.GetDatePartBcd(values[1]);
                            int day = this.analysisCommon.GetDatePartBcd(values[2]);
                            eeprom.Value =
                                CommonConst.prefixYear + string.Format(ResMainWindow.CalDateFormat, year, month, day);
                        }
                        else
                        {
                            // Sensor ID bytes are used as plain numbers but shown in the same
                            // date-style format.
                            int year = values[0];
                            int month = values[1];
                            int day = values[2];
                            eeprom.Value =
                                CommonConst.prefixYear + string.Format(ResMainWindow.CalDateFormat, year, month, day);
                        }
                    }
                    else
                    {
                        // The whole 10- or 20-byte buffer is decoded as ASCII text.
                        eeprom.Value = this.analysisCommon.GetStringEncodingAscii(values, 0, values.Length);
                    }

                    eeproms.Add(eeprom);

                    // 初期化
                    ct = 0;
                    // Resetting to an empty array closes the group so the next byte starts a new
                    // one. isBCD does not need a reset because both date cases set it.
                    values = new byte[0];
                    isDate = false;
                }
                else 
                {
                    // ct advances only while the group is still incomplete.
                    ct++;
                }
            }
        }
        #endregion
        
        /// <summary>
        /// Code 1 and code 2 fail with their own messages; 0 and any other value count as success.
        /// </summary>
        private bool JudgeErrorGet(byte errorCode)
        {
            bool isSuccess = false;

            switch (errorCode)
            {
                case 1:
                    this.msgDispInfo.MessageId = ResMsgCommonError.CommonError;
                    break;

                case 2:
                    this.msgDispInfo.MessageId = ResMsgDataSend.MENTENotEeprom;
                    break;

                default:
                    isSuccess = true;
                    break;
            }

            return isSuccess;
        }


        /// <summary>
        /// Codes 1 to 3 fail with their own messages; any other value, 0 included, counts as
        /// success.
        /// </summary>
        private bool JudgeError(byte errorCode)
        {
            bool isSuccess = false;

            switch (errorCode)
            {
                case 1:
                    this.msgDispInfo.MessageId = ResMsgCommonError.CommonError;
                    break;

                case 2:
                    this.msgDispInfo.MessageId = ResMsgDataSend.MENTENotAccept;
                    break;

                case 3:
                    this.msgDispInfo.MessageId = ResMsgDataSend.MENTENotEeprom;
                    break;

                default:
                    isSuccess = true;
                    break;
            }

            return isSuccess;
        }

        /// <summary>
        /// EEPROMデータ格納
        /// </summary>
        /// <param name="dataType">データ検出器種別</param>
        /// <param name="column">列目</param>
        /// <param name="resValues">受診結果EEPROMデータ</param>
        /// <param name="sendValues">送信データEEPROMデータ</param>
        /// <param name="byteLen">バイト長</param>
        /// <param name="add">加算値</param>
        /// <param name="sendDataEeproms">送信コマンドリスト</param>
        private void AddSendDataEeproms(
            CommonEnum.DataTypes dataType,
            CommonEnum.EepromColumn column,
            byte[] resValues,
            byte[] sendValues,
            int byteLen, int add,
            ref List<DataEeprom> sendDataEeproms)
        {
            // 変更判定
            if (Enumerable.SequenceEqual(resValues, sendValues))
            {
                // An unchanged column produces no write entries at all.
                return;
            }

            // The same bytes are written once per block. For example, ManagerCode with add 3 and
            // 10 bytes yields 30 entries.
            for (int i = 0; i < add; i++)
            {
                byte[] resAddress = new byte[0];

                // 送信情報作成
                for (int j = 0; j < sendValues.Length; j++)
                {
                    if (j == 0)
                    {
                        byte[] address;
                        // Each block's first address comes from the column and block index i.
                        this.manAdr.GetEepromAddress(dataType, column, i, out address);
                        resAddress = address;
                    }
                    else
                    {
                        byte[] address;

                        // 30番台
                        if (dataType == CommonEnum.DataTypes.Type304)
                        {
                            // The next address is derived from the previous address and the
                            // byte written there, sendValues[j - 1].
                            this.manAdr.GetEepromNext304(resAddress, sendValues[j - 1], out address);
                        }
                        else
                        {
                            // The next address is worked out from the previous address and the
                            // byte written there.
                            this.manAdr.GetEepromNext(dataType, resAddress, sendValues[j - 1], out address);
                        }

                        resAddress = address;
                    }

                    // One entry per byte, holding the address worked out for it and the new value.
                    DataEeprom sendDataEeprom = new DataEeprom();
                    sendDataEeprom.Address = resAddress;
                    sendDataEeprom.Value = sendValues[j];
                    sendDataEeproms.Add(sendDataEeprom);
                }
            }
        }
    }
}
