/*
 * Builds outgoing command frames and unpacks incoming response frames in two framings. Both are
 * STX, header, kind, body, byte-sum checksum, CR and ETX, 8 framing bytes around the body. The
 * wired form carries a 3-byte length; the infrared form carries a fixed marker byte and a 2-byte
 * length. GetSize and GetSizeInfrared derive the full frame length from its first bytes.
 * GetResponseData and GetResponseDataInfrared check a complete frame and split out the kind byte
 * and the body. One AnalysisComuCommon made in the constructor is shared with the profile parser
 * and four per-type measurement parsers, to which most Get* methods forward; the EEPROM and
 * firmware bodies are parsed here directly.
 */
namespace PeltaLio.XaiConnect.SubFunc.Class.Models
{
    using System;
    using System.Collections.Generic;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
    using PeltaLio.XaiConnect.SubFunc.Class.Info;

    /// <summary>
    /// 通信解析クラス
    /// </summary>
    public class AnalysisComuData
    {
        /// <summary>
        /// Shared helper created in the constructor and handed to every parser below, so all of
        /// them log through the same CommonLibrary.
        /// </summary>
        private AnalysisComuCommon _comuCom;
        /// <summary>
        /// Parsers for profile data and for the four measurement record types; the matching public
        /// Get* methods pass their arguments and results through unchanged.
        /// </summary>
        private AnalysisComuDataProfile _comuProfile;
        private AnalysisComuData707 _comuData707;
        private AnalysisComuData702 _comuData702;
        private AnalysisComuData333 _comuData333;
        private AnalysisComuData304 _comuData304;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="comuLog">通信制御クラスのインスタンス</param>
        public AnalysisComuData(PeltaLio.XaiConnect.CommonXaiConnect.Class.CommonLibrary comuLog)
        {
            _comuCom = new AnalysisComuCommon(comuLog);
            _comuProfile = new AnalysisComuDataProfile(_comuCom);
            _comuData707 = new AnalysisComuData707(_comuCom);
            _comuData702 = new AnalysisComuData702(_comuCom);
            _comuData333 = new AnalysisComuData333(_comuCom);
            _comuData304 = new AnalysisComuData304(_comuCom);
        }

        /// <summary>
        /// 送信Command作成
        /// </summary>
        /// <param name="id">Command種別</param>
        /// <param name="data">Command内容</param>
        /// <param name="command">作成結果</param>
        /// <returns>true</returns>
        public bool CreateCommand(AnalysisDefine.CommandKinds id, byte[] data, out byte[] command)
        {
            //Length
            int length = data.Length;
            // Only the three low bytes of this four-byte little-endian length go into the frame,
            // so a body length must stay below 16,777,216 to be represented.
            byte[] bLength = _comuCom.LittleGetBytes(length);
            // The checksum is the byte sum, wrapping modulo 256, of the three length bytes, the id
            // and the body. STX, CR and ETX are excluded, which matches the range GetResponseData
            // checks.
            Byte sum = 0;

            //Setting Check Sum
            for (int idx = 0; idx <= 2; idx++)
                sum += bLength[idx];
            sum += (byte)id;
            for (int idx = 0; idx < data.Length; idx++)
                sum += data[idx];

            // Frame of n + 8 bytes: STX, length low to high in 1-3, id at 4, body from 5, then
            // checksum, CR, ETX. Example: body 01 02 with id byte k gives STX 02 00 00 k 01 02
            // (k+5) CR ETX, ten bytes.
            command = new byte[data.Length + 8];
            command[0] = AnalysisDefine.STX;
            command[1] = bLength[0];
            command[2] = bLength[1];
            command[3] = bLength[2];
            command[4] = (byte)id;
            for (int idx = 0; idx < data.Length; idx++)
                command[idx + 5] = data[idx];
            command[data.Length + 5] = sum;
            command[data.Length + 6] = AnalysisDefine.CR;
            command[data.Length + 7] = AnalysisDefine.ETX;

            // Always true; no input is rejected here.
            return true;
        }

        /// <summary>
        /// 送信Command作成(赤外線)
        /// </summary>
        /// <param name="id">Command種別</param>
        /// <param name="data">Command内容</param>
        /// <param name="command">作成結果</param>
        /// <returns>true</returns>
        public bool CreateCommandInfrared(AnalysisDefine.CommandKinds id, byte[] data, out byte[] command)
        {
            //Length
            int length = data.Length;
            // Only two length bytes are framed, at indices 2-3, after the fixed FIX01 byte at
            // index 1, so the body length must stay below 65,536.
            byte[] bLength = _comuCom.LittleGetBytes(length);
            // FIX01 is not summed: the checksum covers the two length bytes, the id and the body,
            // the same range GetResponseDataInfrared checks.
            Byte sum = 0;

            //Setting Check Sum
            for (int idx = 0; idx <= 1; idx++)
                sum += bLength[idx];
            sum += (byte)id;
            for (int idx = 0; idx < data.Length; idx++)
                sum += data[idx];

            command = new byte[data.Length + 8];
            command[0] = AnalysisDefine.STX;
            command[1] = AnalysisDefine.FIX01;
            command[2] = bLength[0];
            command[3] = bLength[1];
            command[4] = (byte)id;
            for (int idx = 0; idx < data.Length; idx++)
                command[idx + 5] = data[idx];
            command[data.Length + 5] = sum;
            command[data.Length + 6] = AnalysisDefine.CR;
            command[data.Length + 7] = AnalysisDefine.ETX;

            return true;
        }

        /// <summary>
        /// 送信DataLogOutput
        /// </summary>
        /// <param name="command">送信データ</param>
        public void OutputDebugLogCommand(byte[] command)
        {
            // Writes the whole frame as a debug hex dump labelled AnalysisString.SendDataDebug.
            _comuCom.OutputDebugLogBytes(AnalysisString.SendDataDebug, command);
        }

        /// <summary>
        /// 取得response(データ単位)の総Data長(ヘッダー + チェックサム)取得
        /// </summary>
        /// <param name="response">response</param>
        /// <returns>取得Data長</returns>
        public UInt32 GetSize(byte[] response)
        {
            //Length(人間的大小) + hedder(SOH, length=3, Kind) + Footer(Check, DLE, ETX)
            byte[] lengthData = new byte[] { response[1], response[2], response[3], 0x00 }; //enqueのulongのため
            // Only the three length bytes are read, padded with a zero high byte, so the total
            // frame size can be derived from response[0..3] alone.
            UInt32 length = _comuCom.LittleToUInt32(lengthData, 0);

            _comuCom.OutputDebugLogBytes(AnalysisString.RecvDataResponseLength, lengthData);
            _comuCom.OutputDebugLogBytes(AnalysisString.RecvDataResponse, response);
            
            // Adds the eight framing bytes: STX, three length bytes, id, checksum, CR and ETX. A
            // length field of 2 gives 10.
            return length + 8;
        }

        /// <summary>
        /// 取得response(データ単位)の総Data長(ヘッダー + チェックサム)取得
        /// </summary>
        /// <param name="response">response</param>
        /// <returns>取得Data長</returns>
        public UInt32 GetSizeInfrared(byte[] response)
        {
            //Length(人間的大小) + hedder(SOH, length=3, Kind) + Footer(Check, DLE, ETX)
            byte[] lengthData = new byte[] { response[2], response[3], 0x00, 0x00 }; //enqueのulongのため
            // The length is the two bytes at 2-3; response[1], the fixed marker, is neither read
            // nor checked here.
            UInt32 length = _comuCom.LittleToUInt32(lengthData, 0);

            _comuCom.OutputDebugLogBytes(AnalysisString.RecvDataResponseLength, lengthData);
            _comuCom.OutputDebugLogBytes(AnalysisString.RecvDataResponse, response);

            // Here the eight framing bytes are STX, the marker, two length bytes, id, checksum, CR
            // and ETX.
            return length + 8;
        }

        /// <summary>
        /// 受信データを展開します
        /// </summary>
        /// <param name="response">受信データ</param>
        /// <param name="id">受信データ種別</param>
        /// <param name="data">受信データ部</param>
        /// <returns>展開結果</returns>
        public AnalysisDefine.ResponseError GetResponseData(byte[] response, out AnalysisDefine.ResponseKinds id, out byte[] data)
        {
            // id and data are cleared first, so the early error returns leave them as 0 and null.
            id = 0;
            data = null;

            _comuCom.OutputDebugLogBytes(AnalysisString.DataExpandStart, response);

            // Fewer than 8 bytes cannot hold the framing; this is reported as ErrorSTX, the same
            // code as a wrong first byte.
            if (response.Length < 8)
            { //ヘッダー・フッター不足
                _comuCom.OutputErrorLogBytes(AnalysisString.OutputErrorLogId, AnalysisString.ErrorResponseNotDefined, AnalysisString.DataExpandStart, response);
                return AnalysisDefine.ResponseError.ErrorSTX;
            }

            if (response[0] != AnalysisDefine.STX)
            { //SOHエラー
                _comuCom.OutputErrorLogBytes(AnalysisString.OutputLogId, AnalysisString.ErrorSOH, AnalysisString.DataExpandStart, response);
                return AnalysisDefine.ResponseError.ErrorSTX;
            }

            byte[] lengthData = new byte[] { response[1], response[2], response[3], 0x00 }; //enqueのulongのため
            UInt32 length = _comuCom.LittleToUInt32(lengthData, 0);

            // The declared length must equal the byte count between header and footer; a mismatch
            // returns ErrorCheckSum, not a code of its own.
            if (length != (UInt32)(response.Length - 8))
            { //Lengthと受信データ長の不一致
                _comuCom.OutputErrorLogBytes(AnalysisString.OutputErrorLogId, AnalysisString.ErrorResponseNotDefined, AnalysisString.DataExpandStart, response);
                return AnalysisDefine.ResponseError.ErrorCheckSum;
            }

            // From here on id and data are filled in before the checksum, CR and ETX checks, so on
            // those three errors the caller still receives the kind and the body.
            id = (AnalysisDefine.ResponseKinds)response[4];

            // The loop below copies indices 5 through Length - 4, exactly length bytes once the
            // check above has passed; a 10-byte frame with length 2 yields response[5] and
            // response[6].
            data = new byte[length];

            //Body
            for (int idx = 5; idx < response.Length - 3; idx++)
                data[idx - 5] = response[idx];

            //CheckSum
            Byte chk = response[response.Length - 3];

            // Sums from index 1 over Length - 4 bytes, which covers the length bytes, the id and
            // the body; in the 10-byte example that is indices 1 to 6, compared with response[7].
            if (!_comuCom.CheckSum(response, 1, response.Length - 4, chk))
            { //CheckSumエラー
                _comuCom.OutputErrorLogBytes(AnalysisString.OutputErrorLogId, AnalysisString.ErrorCheckSum, AnalysisString.DataExpandStart, response);
                return AnalysisDefine.ResponseError.ErrorCheckSum;
            }

            // Failures are reported in check order: size, STX, length, checksum, CR, then ETX, so
            // a frame with several faults reports only the earliest.
            if (response[response.Length - 2] != AnalysisDefine.CR)
            { //CRエラー
                _comuCom.OutputErrorLogBytes(AnalysisString.OutputLogId, AnalysisString.ErrorCR, AnalysisString.DataExpandStart, response);
                return AnalysisDefine.ResponseError.ErrorCR;
            }
            if (response[response.Length - 1] != AnalysisDefine.ETX)
            { //ETXエラー
                _comuCom.OutputErrorLogBytes(AnalysisString.OutputLogId, AnalysisString.ErrorETX, AnalysisString.DataExpandStart, response);
                return AnalysisDefine.ResponseError.ErrorETX;
            }
            return AnalysisDefine.ResponseError.OK;
        }

        /// <summary>
        /// 受信データを展開します(赤外線)
        /// </summary>
        /// <param name="response">受信データ</param>
        /// <param name="id">受信データ種別</param>
        /// <param name="data">受信データ部</param>
        /// <returns>展開結果</returns>
        public AnalysisDefine.ResponseError GetResponseDataInfrared(byte[] response, out AnalysisDefine.ResponseKinds id, out byte[] data)
        {
            // As in GetResponseData, the outputs are cleared so that early returns leave 0 and
            // null.
            id = 0;
            data = null;

            _comuCom.OutputDebugLogBytes(AnalysisString.DataExpandStartInfrared, response);

            if (response.Length < 8)
            { //ヘッダー・フッター不足
                _comuCom.OutputErrorLogBytes(AnalysisString.OutputErrorLogId, AnalysisString.ErrorResponseNotDefined, AnalysisString.DataExpandStartInfrared, response);
                return AnalysisDefine.ResponseError.ErrorSTX;
            }

            if (response[0] != AnalysisDefine.STX)
            { //SOHエラー
                _comuCom.OutputErrorLogBytes(AnalysisString.OutputLogId, AnalysisString.ErrorSOH, AnalysisString.DataExpandStartInfrared, response);
                return AnalysisDefine.ResponseError.ErrorSTX;
            }

            // The second byte must be the fixed marker; a mismatch is also returned as ErrorSTX.
            if (response[1] != AnalysisDefine.FIX01)
            { //SOHエラー(赤外線)
                _comuCom.OutputErrorLogBytes(AnalysisString.OutputLogId, AnalysisString.ErrorComTypeInfrared, AnalysisString.DataExpandStartInfrared, response);
                return AnalysisDefine.ResponseError.ErrorSTX;
            }

            UInt16 length = 0;
            byte[] lengthData = new byte[] { response[2], response[3] }; //enqueのulongのため
            length = _comuCom.LittleToUInt16(lengthData, 0);

            // The 16-bit length is compared against the byte count between header and footer; as
            // in the wired form, a mismatch returns ErrorCheckSum.
            if (length != response.Length - 8)
            { //Lengthと受信データ長の不一致
                _comuCom.OutputErrorLogBytes(AnalysisString.OutputErrorLogId, AnalysisString.ErrorResponseNotDefined, AnalysisString.DataExpandStartInfrared, response);
                return AnalysisDefine.ResponseError.ErrorCheckSum;
            }

            // As in the wired form, id and data are set before the checksum, CR and ETX checks, so
            // the caller gets them on those errors too.
            id = (AnalysisDefine.ResponseKinds)response[4];

            data = new byte[length];

            //Body
            for (int idx = 5; idx < response.Length - 3; idx++)
                data[idx - 5] = response[idx];

            //CheckSum
            Byte chk = response[response.Length - 3];

            // Starts at index 2, skipping STX and the marker, and covers Length - 5 bytes: two
            // length bytes, the id and the body.
            if (!_comuCom.CheckSum(response, 2, response.Length - 5, chk))
            { //CheckSumエラー
                _comuCom.OutputErrorLogBytes(AnalysisString.OutputErrorLogId, AnalysisString.ErrorCheckSum, AnalysisString.DataExpandStartInfrared, response);
                return AnalysisDefine.ResponseError.ErrorCheckSum;
            }

            if (response[response.Length - 2] != AnalysisDefine.CR)
            { //CRエラー
                _comuCom.OutputErrorLogBytes(AnalysisString.OutputLogId, AnalysisString.ErrorCR, AnalysisString.DataExpandStartInfrared, response);
                return AnalysisDefine.ResponseError.ErrorCR;
            }
            if (response[response.Length - 1] != AnalysisDefine.ETX)
            { //ETXエラー
                _comuCom.OutputErrorLogBytes(AnalysisString.OutputLogId, AnalysisString.ErrorETX, AnalysisString.DataExpandStartInfrared, response);
                return AnalysisDefine.ResponseError.ErrorETX;
            }
            return AnalysisDefine.ResponseError.OK;
        }

        /// <summary>
        /// 取得data(SOH除く)から13桁Checker情報展開を返す
        /// </summary>
        /// <param name="data">取得data</param>
        /// <param name="checker">Checker情報</param>
        /// <returns>true</returns>
        public bool GetDataCheckerInfo(byte[] data, out CheckerInfo checker)
        {
            // Result and out value come straight from the profile parser built in the constructor.
            return _comuProfile.GetDataCheckerInfo(data, out checker);
        }

        /// <summary>
        /// 取得data(SOH除く)からバッテリー情報展開を返す
        /// </summary>
        /// <param name="data">取得data</param>
        /// <param name="batteryPower">バッテリー残量</param>
        /// <returns>true</returns>
        public bool GetDataBatteryInfo(byte[] data, out int batteryPower)
        {
            return _comuProfile.GetDataBatteryInfo(data, out batteryPower);
        }

        /// <summary>
        /// profile get 1Send Data 最大Size取得
        /// </summary>
        /// <param name="data">指定SID data</param>
        /// <returns>最大Size</returns>
        public int GetSizeProfileInfo(byte[] data)
        {
            //全体Sizeが必要なため
            int size = AnalysisDefine.PROFILE_FIX_SIZE;
            // Starts from the fixed profile size and adds the six bytes data[92] through data[97]
            // as separate values, not as one multi-byte number: bytes 10, 0, 0, 5, 0, 0 add 15.
            // data needs at least 98 bytes or indexing throws IndexOutOfRangeException.
            for (int idx = 92; idx < 98; idx++)
                size += data[idx];

            return size;
        }

        /// <summary>
        /// プロファイルのdata判別(File終了判定)(プロファイルを確認しやすくする)
        /// </summary>
        /// <param name="id">プロファイルSID</param>
        /// <param name="data">受信data</param>
        /// <returns>
        /// DataTypes.EffectiveData プロファイル情報(最大Size最終Page取得完了)
        /// DataTypes.DataRepeat プロファイル情報(最大Size最終では無いPage取得完了)
        /// </returns>
        /// <remarks>最終判定はできない</remarks>
        public CommonEnum.DataTypes GetProfileInfoDataType(AnalysisDefine.ResponseKinds id, byte[] data)
        {
            //全体Sizeが必要なため
            return _comuProfile.GetProfileInfoDataType(id, data);
        }

        /// <summary>
        /// SID結果データからプロファイル展開(File情報取得)
        /// </summary>
        /// <param name="id">SID</param>
        /// <param name="data">Sidの取得data</param>
        /// <param name="profile">指定SID file data展開</param>
        /// <returns>true</returns>
        public bool GetDataProfileInfo(AnalysisDefine.ResponseKinds id, byte[] data, out ProfileInfo profile)
        {
            return _comuProfile.GetDataProfileInfo(id, data, out profile);
        }

        /// <summary>
        /// SID結果データから(計算後の)保存データプロファイル展開
        /// </summary>
        /// <param name="data">Sidの取得data</param>
        /// <param name="profile">指定SID file data展開</param>
        /// <returns>true</returns>
        public bool GetDataProfileInfoSave(byte[] data, out ProfileInfo profile)
        {
            return _comuProfile.GetDataProfileInfoSave(data, out profile);
        }

        /// <summary>
        /// 取得dataから固有情報展開
        /// </summary>
        /// <param name="data">取得data</param>
        /// <param name="profile">プロファイル情報</param>
        /// <returns>true</returns>
        public bool GetDataSpecific(byte[] data, ref ProfileInfo profile)
        {
            return _comuProfile.GetDataSpecific(data, ref profile);
        }

        /// <summary>
        /// 指定プロファイルByte列取得
        /// </summary>
        /// <param name="profile">指定SID file data展開</param>
        /// <param name="data">指定SID対象data</param>
        /// <returns>true</returns>
        public bool GetByteProfileInfo(ProfileInfo profile, out byte[] data)
        {
            return _comuProfile.GetByteProfileInfo(profile, out data);
        }

        /// <summary>
        /// 指定プロファイルByte列取得(赤外線)
        /// </summary>
        /// <param name="profile">指定SID file data展開</param>
        /// <param name="data">指定SID対象data</param>
        /// <returns>true</returns>
        public bool GetByteProfileInfo702Infrared(ProfileInfo profile, out byte[] data)
        {
            return _comuProfile.GetByteProfileInfo702Infrared(profile, out data);
        }

        /// <summary>
        /// 指定プロファイル固有情報Byte列取得
        /// </summary>
        /// <param name="profile">指定SID file data展開</param>
        /// <param name="data">指定SID対象data</param>
        /// <returns>true</returns>
        public bool GetByteSpecific(ProfileInfo profile, out byte[] data)
        {
            return _comuProfile.GetByteSpecific(profile, out data);
        }

        /// <summary>
        /// 取得data707削除EEPROM取得を返す
        /// </summary>
        /// <param name="data">取得data</param>
        /// <param name="errorNo">エラー戻り</param>
        /// <returns>true 空、false エラー</returns>
        public bool GetDataMeasureDel(byte[] data, out int errorNo)
        {
            return _comuProfile.GetDataMeasureDel(data, out errorNo);
        }

        /// <summary>
        /// 取得data707計測移動中を返す
        /// </summary>
        /// <param name="data">取得data</param>
        /// <param name="moveList">受信DataList</param>
        /// <returns>true 空、false エラー</returns>
        public bool GetDataMeasure707(byte[] data, out List<Data707> moveList)
        {
            // Each measurement kind goes to the parser for that type created in the constructor;
            // the list and the result come from it.
            return _comuData707.GetDataMeasure(data, out moveList);
        }

        /// <summary>
        /// 取得data702常時計測を返す
        /// </summary>
        /// <param name="data">取得data</param>
        /// <param name="continuousList">受信DataList</param>
        /// <returns>true 空、false エラー</returns>
        public bool GetDataMeasure702(byte[] data, out List<Data702> continuousList)
        {
            return _comuData702.GetDataMeasure(data, out continuousList);
        }

        /// <summary>
        /// 取得data333常時計測を返す
        /// </summary>
        /// <param name="data">取得data</param>
        /// <param name="continuousList">受信DataList</param>
        /// <returns>true 空、false エラー</returns>
        public bool GetDataMeasure333(byte[] data, out List<Data333> continuousList)
        {
            return _comuData333.GetDataMeasure(data, out continuousList);
        }

        /// <summary>
        /// 取得data304Ringbuffer詳細計測を返す
        /// </summary>
        /// <param name="data">取得data</param>
        /// <param name="continuousList">受信DataList</param>
        /// <returns>true 空、false エラー</returns>
        public bool GetDataMeasure304(byte[] data, out List<Data304> continuousList)
        {
            return _comuData304.GetDataMeasure(data, out continuousList);
        }

        #region delegate

        /// <summary>
        /// 取得data221EEPROM取得を返す
        /// </summary>
        /// <param name="data">取得data</param>
        /// <param name="eeprom">Eeprom情報</param>
        /// <returns>true</returns>
        public bool GetDataEepromGet(byte[] data, out DataEeprom eeprom)
        {
            // Five bytes are read without a length check: the three address bytes kept raw in
            // received order, then the value and the error code. Fewer than five bytes throws
            // IndexOutOfRangeException.
            eeprom = new DataEeprom();

            //Address
            byte[] address = new byte[] { data[0], data[1], data[2] };
            eeprom.Address = address;

            //Value
            eeprom.Value = data[3];

            //Error
            eeprom.Error = data[4];

            // Always true; any device error travels in eeprom.Error, not in the result.
            return true;
        }

        /// <summary>
        /// 取得data226EEPROM設定を返す
        /// </summary>
        /// <param name="data">取得data</param>
        /// <param name="eeprom">Eeprom情報</param>
        /// <returns>true</returns>
        public bool GetDataEepromSet(byte[] data, out DataEeprom eeprom)
        {
            // Same layout and same missing length check as GetDataEepromGet: raw three-byte
            // address, value, error.
            eeprom = new DataEeprom();

            //Address
            byte[] address = new byte[] { data[0], data[1], data[2] };
            eeprom.Address = address;

            //Value
            eeprom.Value = data[3];

            //Error
            eeprom.Error = data[4];

            return true;
        }

        /// <summary>
        /// 取得data237Firmware書込み開始を返す(回数依存情報を持つ)
        /// </summary>
        /// <param name="data">取得data</param>
        /// <param name="firmware">Firmware情報</param>
        /// <param name="err">エラー値</param>
        /// <returns>true</returns>
        public bool GetDataFirmwareStart(byte[] data, ref FirmwareInfo firmware, out int err)
        {
            // On a length mismatch err stays 0 and firmware is left untouched.
            err = 0;

            // Exactly seven bytes: the error code, then a three-byte start address and a
            // three-byte size, each low byte first.
            if (data.Length != 7)
            {
                _comuCom.OutputErrorLogBytes(AnalysisString.OutputErrorLogId, AnalysisString.ErrorResponseNotDefined, AnalysisString.OutputLogTitleResponse237, data);
                return false;
            }

            //Address…書き込みスタートアドレス
            err = data[0];
            // Example: 00 00 80 20 00 10 00 gives err 0, start 0x208000 and size 0x001000 (4096).
            firmware.AddressStart = (int)_comuCom.Byte3ToUInt32(data, 1);
            firmware.AddressSize = (int)_comuCom.Byte3ToUInt32(data, 4);
            // Every start response resets the file position to 0 and the next address to
            // AddressStart, so the write sequence restarts from the beginning.
            firmware.FileDataIdx = 0;
            firmware.AddressNext = firmware.AddressStart; //sendは引き継ぎのため(result受取らずに前出しで書くこともあるので)

            // true only means the length was right; a non-zero device code still comes back with
            // true, in err.
            return true;
        }

        /// <summary>
        /// 取得data238Firmware書込みDelを返す
        /// </summary>
        /// <param name="data">取得data</param>
        /// <param name="err">エラー値</param>
        /// <returns>true</returns>
        public bool GetDataFirmwareElase(byte[] data, out int err)
        {
            err = 0;

            // A one-byte body holding the result code; any other length is logged and returns
            // false with err 0.
            if (data.Length != 1)
            {
                _comuCom.OutputErrorLogBytes(AnalysisString.OutputErrorLogId, AnalysisString.ErrorResponseNotDefined, AnalysisString.OutputLogTitleResponse237, data);
                return false;
            }

            //Result
            err = data[0];

            return true;
        }

        /// <summary>
        /// 取得data239Firmware書込みを返す
        /// </summary>
        /// <param name="data">取得data</param>
        /// <param name="err">エラー値</param>
        /// <returns>true</returns>
        public bool GetDataFirmwareWrite(byte[] data, out int err)
        {
            err = 0;

            // Same single-byte rule as GetDataFirmwareElase: the byte goes to err, and other
            // lengths return false.
            if (data.Length != 1)
            {
                _comuCom.OutputErrorLogBytes(AnalysisString.OutputErrorLogId, AnalysisString.ErrorResponseNotDefined, AnalysisString.OutputLogTitleResponse237, data);
                return false;
            }

            //Result
            err = data[0];

            return true;
        }

        /// <summary>
        /// 取得data23AFirmware状態を返す
        /// </summary>
        /// <param name="data">取得data</param>
        /// <param name="chkSum">送信に使ったチェックサム</param>
        /// <param name="err">エラー値</param>
        /// <returns>true</returns>
        public bool GetDataFirmwareVerify(byte[] data, out int chkSum, out int err)
        {
            chkSum = 0;
            err = 0;

            // Three bytes: the result code, then the 16-bit checksum low byte first, so 00 34 12
            // gives chkSum 0x1234.
            if (data.Length != 3)
            {
                _comuCom.OutputErrorLogBytes(AnalysisString.OutputErrorLogId, AnalysisString.ErrorResponseNotDefined, AnalysisString.OutputLogTitleResponse237, data);
                return false;
            }

            //CheckSum
            err = data[0];
            chkSum = _comuCom.LittleToUInt16(data, 1);

            return true;
        }

        /// <summary>
        /// 取得data23DReset処理実行を返す
        /// </summary>
        /// <param name="data">取得data</param>
        /// <param name="err">エラー値</param>
        /// <returns>true</returns>
        public bool GetDataReset(byte[] data, out int err)
        {
            err = 0;

            // One result byte only; other lengths are logged and return false without touching
            // err.
            if (data.Length != 1)
            {
                _comuCom.OutputErrorLogBytes(AnalysisString.OutputErrorLogId, AnalysisString.ErrorResponseNotDefined, AnalysisString.OutputLogTitleResponse237, data);
                return false;
            }

            //Result
            err = data[0];

            return true;
        }

        /// <summary>
        /// UInt32値3byte があるstring配列情報からint32値取得(0x3421「!」情報取得)
        /// </summary>
        /// <param name="data">文字列配列情報([i]=0x00 [i+1]=0x21 [i+2]=0x34 => 0x3421)</param>
        /// <param name="startIndex">取得開始位置</param>
        /// <returns>int32値(0x3421)</returns>
        public int GetStartAddress(byte[] data, int startIndex)
        {
            // Three bytes read low first with a zero high byte, so 00 80 20 gives 0x208000; the
            // result never exceeds 0xFFFFFF, so the cast to int stays non-negative.
            return (int)_comuCom.Byte3ToUInt32(data, startIndex);
        }

        #endregion
    }
}
