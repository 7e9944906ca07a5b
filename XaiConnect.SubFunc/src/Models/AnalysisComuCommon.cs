/*
 * Converts between raw protocol bytes and usable values: little-endian integers, bit fields and
 * packed BCD dates, scaled sensor readings, ASCII and named-encoding text, and a byte-sum
 * checksum. It also writes hex dumps of byte arrays through the CommonLibrary passed to the
 * constructor. Every multi-byte reader treats the byte at startIndex as the least significant, and
 * reverses the copy on a big-endian host so BitConverter gives the same result. GetDataType and
 * GetDatePartBcd are built on GetBytePart, and the BCD writers are built on GetByteDatePartBcd.
 * Only the two logging methods use instance state: the stored logger and one reused debug record.
 */
namespace PeltaLio.XaiConnect.SubFunc.Class.Models
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using MessageId = PeltaLio.XaiConnect.SubFunc.Properties.MessageIdValue;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
    using PeltaLio.XaiConnect.SubFunc.Class.Info;

    /// <summary>
    /// 通信解析共通クラス
    /// </summary>
    public class AnalysisComuCommon
    {
        /// <summary>
        /// Logger that both logging methods write through; it is set once by the constructor and
        /// never replaced.
        /// </summary>
        private CommonLibrary _comuLog;
        /// <summary>
        /// One debug-level log record shared by every OutputDebugLogBytes call; each call
        /// overwrites its DebugString before writing, so the record only holds the latest dump.
        /// </summary>
        private OutputLogInfo _logInfo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="comuLog">通信制御クラスのインスタンス</param>
        public AnalysisComuCommon(CommonLibrary comuLog)
        {
            _comuLog = comuLog;
            _logInfo = new OutputLogInfo();
            // The level is set only here; OutputDebugLogBytes changes nothing but DebugString, so
            // every debug dump goes out at Debug level.
            _logInfo.Level = OutputLogInfo.LogLevelTypes.Debug;
        }

        /// <summary>
        /// データタイプ取得
        /// </summary>
        /// <param name="value">対象データ</param>
        /// <returns>内容(別紙　データタイプ内容の値一覧)もしくは　Error</returns>
        public CommonEnum.DataTypes GetDataType(byte value)
        {
            // GetBytePart(value, 0, 4) shifts right by 3 and masks with 0x1F, so the type is the
            // top five bits (bit 0 = most significant), a number from 0 to 31; e.g. 0xA8 gives 21,
            // and the low three bits are ignored.
            int ret = GetBytePart(value, 0, 4);
            CommonEnum.DataTypes retValue;

            switch ((CommonEnum.DataTypes)ret)
            {
                case CommonEnum.DataTypes.Type707:
                case CommonEnum.DataTypes.Type333:
                case CommonEnum.DataTypes.Type702:
                case CommonEnum.DataTypes.Type380:
                case CommonEnum.DataTypes.Type304:
                    retValue = (CommonEnum.DataTypes)ret;
                    break;
                // Any value outside the five known types is mapped to Error, so callers only ever
                // see a known type or Error.
                default:
                    retValue = CommonEnum.DataTypes.Error;
                    break;
            }

            return retValue;
        }

        /// <summary>
        /// バージョン取得
        /// </summary>
        /// <param name="value">対象データ</param>
        /// <param name="startIndex">データ格納開始位置</param>
        /// <returns>S0.10形式のバージョン「S」スマイルチェッカー,「B」バイタルセンサー, 「T」内視鏡カウンター </returns>
        public string GetVersion(byte[] value, int startIndex)
        {
            // Two bytes, value[startIndex] as the low byte: 71 00 gives 113, which becomes
            // MessageId.SettingSoftwork followed by 1.13 formatted with
            // MessageId.SettingSoftworkFormat.
            int ret = LittleToUInt16(value, startIndex);
            string version = string.Empty;

            // A raw zero is not formatted as a version; MessageId.BatteryUnlink is returned
            // instead, so a 0.00 version is never produced.
            if (ret == 0)
            {
                version = MessageId.BatteryUnlink;
            }
            else
            {
                // Dividing as double keeps the two decimal places; integer division would turn 113
                // into 1.
                version = MessageId.SettingSoftwork + ((double)ret / 100).ToString(MessageId.SettingSoftworkFormat);
            }

            return version;
        }

        /// <summary>
        /// バージョン文字列から数値取得
        /// </summary>
        /// <param name="sValue">バージョン文字列</param>
        /// <returns>バージョンデータ</returns>
        public byte[] GetByteVersion(string sValue)
        {
            // The first character is the device prefix and is skipped. The rest is multiplied by
            // 100 and rounded, e.g. "S1.13" gives 113 (1.13 * 100 is 112.99999...), sent as 71 00
            // (low byte first). A string that is not numeric makes double.Parse throw.
            int nVerValue = (int)Math.Round(double.Parse(sValue.Substring(1)) * 100);
            return new byte[] { (byte)(nVerValue % 0x100), (byte)(nVerValue / 0x100), };
        }

        /// <summary>
        /// 温度取得
        /// </summary>
        /// <param name="value">対象データ</param>
        /// <returns>温度</returns>
        public int GetTemperature(byte value)
        {
            // The cast reads the byte as two's complement, giving -128 to 127: 0x7F is 127, 0x80
            // is -128 and 0xFF is -1.
            return (sbyte)value;
        }

        /// <summary>
        /// 緯度経度取得
        /// </summary>
        /// <param name="value">対象データ</param>
        /// <param name="startIndex">データ格納開始位置</param>
        /// <returns>緯度経度</returns>
        public double GetLatLon(byte[] value, int startIndex)
        {
            // Four bytes, low byte first, holding whole degrees times 10,000,000 plus minutes
            // times 100,000.
            double target = LittleToUInt32(value, startIndex);

            // (int)target / 10000000 is integer division, so only whole degrees remain; e.g.
            // 354123456 gives 35.
            double digit = (int)target / 10000000;
            // The remainder is divided as double, keeping the fraction: 4123456 / 100000 gives
            // 41.23456 minutes.
            double ret = (target % 10000000) / 100000;

            // Minutes divided by 60 become the degree fraction, so the example returns 35 +
            // 0.6872426..., about 35.687243.
            digit += ret / 60;

            return digit;
        }

        /// <summary>
        /// 速度取得
        /// </summary>
        /// <param name="value">対象データ</param>
        /// <param name="startIndex">データ格納開始位置</param>
        /// <returns>速度</returns>
        public double GetSpeed(byte[] value, int startIndex)
        {
            // One byte in tenths, so the result runs from 0.0 to 25.5; 123 gives 12.3.
            return (double)value[startIndex] / 10;
        }

        /// <summary>
        /// 方向取得
        /// </summary>
        /// <param name="value">対象データ</param>
        /// <param name="startIndex">データ格納開始位置</param>
        /// <returns>方向</returns>
        public int GetDirection(byte[] value, int startIndex)
        {
            // The two-byte value (low byte first) is scaled by 100 into an int; 02 00 gives 200,
            // and the largest input 65535 gives 6,553,500, well inside int range.
            return LittleToUInt16(value, startIndex) * 100;
        }

        /// <summary>
        /// 積算走行距離取得
        /// </summary>
        /// <param name="value">対象データ</param>
        /// <param name="startIndex">データ格納開始位置</param>
        /// <returns>積算走行距離</returns>
        public uint GetCumulativeMileage(byte[] value, int startIndex)
        {
            // Three bytes, low byte first, padded with a zero high byte, so the range is 0 to
            // 16,777,215; 10 27 00 gives 10000.
            byte[] bytes = new byte[] { value[startIndex], value[startIndex + 1], value[startIndex + 2], 0x00 };
            // BitConverter follows the host byte order, so on a big-endian host the array is
            // reversed first to keep value[startIndex] as the least significant byte; every reader
            // and writer below repeats this step.
            if (!BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            return BitConverter.ToUInt32(bytes, 0);
        }

        /// <summary>
        /// CheckSumの対象をエンディアンを無視して加算する
        /// </summary>
        /// <param name="value">対象</param>
        /// <param name="startIndex">開始位置</param>
        /// <param name="length">長さ</param>
        /// <param name="chk">CheckSum</param>
        /// <returns>チェック結果</returns>
        public bool CheckSum(byte[] value, int startIndex, int length, byte chk)
        {
            // The running total is a byte, so the sum wraps modulo 256: 0xF0 plus 0x20 leaves
            // 0x10. With length zero the sum stays 0 and only a chk of 0 passes.
            byte setCheckSum = 0;

            // Covers value[startIndex] through value[startIndex + length - 1]; a range past the
            // array end throws IndexOutOfRangeException.
            for (int idx = startIndex; idx < (startIndex + length); idx++)
                setCheckSum += value[idx];

            if (chk != setCheckSum)
                return false; //チェックNG

            return true;
        }

        /// <summary>
        /// エラーログ出力用(byte配列 バイナリ)
        /// </summary>
        /// <param name="messageId">メッセージID</param>
        /// <param name="after">補足文</param>
        /// <param name="header">タイトル</param>
        /// <param name="data">出力内容</param>
        public void OutputErrorLogBytes(string messageId, string after, string header, byte[] data)
        {
            // The dump text is the header followed by each byte in MessageId.FormatHex, each with
            // a comma after it, the last byte included.
            StringBuilder sb = new StringBuilder();

            sb.Append(header);
            for (int idx = 0; idx < data.Length; idx++)
            {
                sb.Append(data[idx].ToString(MessageId.FormatHex));
                sb.Append(MessageId.Comma);
            }

            // A new Errorlog-level record is made for each call, and that same record is written
            // twice: first the message, then the dump.
            OutputLogInfo info = new OutputLogInfo();
            info.Level = OutputLogInfo.LogLevelTypes.Errorlog;
            info.MessageDispLib = new MessageDispLibrary(null);
            info.MessageId = messageId;

            // With no supplementary text, the first entry is written without the tab prefix or
            // after text.
            if (!string.IsNullOrEmpty(after))
            {
                info.BeforeString = MessageId.TabString;
                info.AfterString = after;
            }

            _comuLog.OutputDebugLog(info);

            // Because the record is reused, the first write must come before these fields are
            // overwritten; the second entry carries MessageId.OutputLogTitle with the tab-indented
            // dump.
            info.MessageId = MessageId.OutputLogTitle;
            info.BeforeString = MessageId.TabString;
            info.AfterString = sb.ToString();

            _comuLog.OutputDebugLog(info);
        }

        /// <summary>
        /// デバッグログ出力用(byte配列 バイナリ)
        /// </summary>
        /// <param name="header">タイトル</param>
        /// <param name="data">出力内容</param>
        public void OutputDebugLogBytes(string header, byte[] data)
        {
            // Unlike the error dump, bytes use MessageId.OutputFormatHex; a comma still follows
            // the last byte.
            StringBuilder sb = new StringBuilder();

            sb.Append(header);
            for (int idx = 0; idx < data.Length; idx++)
            {
                sb.Append(data[idx].ToString(MessageId.OutputFormatHex));
                sb.Append(MessageId.Comma);
            }

            // Writes into the shared _logInfo, replacing the dump text left by the previous call.
            _logInfo.DebugString = sb.ToString();

            _comuLog.OutputDebugLog(_logInfo);
        }

        /// <summary>
        /// Buleendian byte配列情報=>指定byte数(リトルエンディアン)のHex16進数にして配列区切り(文字列) , ->  ","
        /// </summary>
        /// <param name="value">対象配列</param>
        /// <param name="startIndex">対象先頭位置</param>
        /// <param name="length">長さ</param>
        /// <returns>([i]=20 [i+1]=41 [i+2]=53 [i+3]=43) => ,0x004153FF</returns>
        public string LittleGetBytesString(byte[] value, int startIndex, int length)
        {
            StringBuilder sb = new StringBuilder();
            byte[] target;

            target = new byte[length];
            // The bytes are copied so the reversal below never changes the caller's array; a range
            // running past the end of value makes Array.Copy throw.
            Array.Copy(value, startIndex, target, 0, length);

            // The bytes are reversed only on a big-endian host; on a little-endian host they come
            // out in array order.
            if (!BitConverter.IsLittleEndian) Array.Reverse(target);

            for (int i = 0; i < length; i++)
            {
                // The separator goes before every item but the first, so there is no trailing
                // comma; each byte is written as MessageId.Hex followed by its hex digits.
                if (i != 0) sb.Append(MessageId.Comma);
                sb.Append(MessageId.Hex);
                sb.Append(target[i].ToString(MessageId.OutputFormatHex));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Buleendian byte配列情報=>指定byte数(リトルエンディアン)のHex16進数にして配列区切りなし(文字列) -> "0x"
        /// </summary>
        /// <param name="value">対象配列</param>
        /// <param name="startIndex">対象先頭位置</param>
        /// <param name="length">長さ</param>
        /// <returns>([i]=0x20 [i+1]=0x41 [i+2]=0x53 [i+3]=0x43) => 0x004153FF</returns>
        public string LittleToHexString(byte[] value, int startIndex, int length)
        {
            byte[] target;

            target = new byte[length];
            Array.Copy(value, startIndex, target, 0, length);

            if (!BitConverter.IsLittleEndian) Array.Reverse(target);

            StringBuilder sb = new StringBuilder();

            // One MessageId.Hex prefix for the whole string, then every byte's digits with no
            // separator, in the same order rule as LittleGetBytesString.
            sb.Append(MessageId.Hex);
            for (int i = 0; i < length; i++)
            {
                sb.Append(target[i].ToString(MessageId.OutputFormatHex));
            }

            return sb.ToString();
        }

        /// <summary>
        /// ByteのHex16進数を区切りなし(文字列) -> "0x"やカンマなど記号有りで指定して
        /// byte配列を作る
        /// </summary>
        /// <param name="value">対象配列</param>
        /// <returns>([i]=0x20 [i+1]=0x41 [i+2]=0x53 [i+3]=0x43) => 0x004153FF</returns>
        public byte[] GetByteHexString(string value)
        {
            // Every MessageId.Hex and MessageId.Comma is replaced with MessageId.Null before the
            // digits are read in pairs.
            value = value.Replace(MessageId.Hex, MessageId.Null);
            value = value.Replace(MessageId.Comma, MessageId.Null);

            // Integer division drops an odd last character, so nine digits yield four bytes.
            int length = value.Length / 2;
            byte[] buleendianValue = new byte[length];
            string sOneWord;
            for (int i = 0; i < length; i++)
            {
                sOneWord = value.Substring(i * 2, 2);
                // Each pair is parsed as base 16; a pair containing a non-hex character makes
                // Convert.ToByte throw FormatException.
                buleendianValue[i] = Convert.ToByte(sOneWord, 16);
            }

            if (!BitConverter.IsLittleEndian)
                Array.Reverse(buleendianValue);

            return buleendianValue;
        }

        /// <summary>
        /// エンディアンを考慮してShortの値をbyte配列に変換
        /// </summary>
        /// <param name="value">Big to Little 整数値</param>
        /// <returns>指定整数値のbitデータ</returns>
        public byte[] LittleGetBytes(short value)
        {
            // Two bytes, low byte first on any host: 300 gives 2C 01.
            byte[] ret = BitConverter.GetBytes(value);
            if (!BitConverter.IsLittleEndian) Array.Reverse(ret);

            return ret;
        }

        /// <summary>
        /// エンディアンを考慮してintの値をbyte配列に変換
        /// </summary>
        /// <param name="value">Big to Little 整数値</param>
        /// <returns>指定整数値のbitデータ</returns>
        public byte[] LittleGetBytes(int value)
        {
            // Four bytes, low byte first: 300 gives 2C 01 00 00. CreateCommand and
            // CreateCommandInfrared frame only the first three or two of these.
            byte[] ret = BitConverter.GetBytes(value);
            if (!BitConverter.IsLittleEndian) Array.Reverse(ret);

            return ret;
        }

        /// <summary>
        /// Bigエンディアンの2バイト配列を数値2バイトに変換
        /// </summary>
        /// <param name="value">リトルエンディアンのように扱う配列[i]=0x21 [i+1]=0x34</param>
        /// <param name="startIndex">startIndex</param>
        /// <returns>2バイト数値 (=0x3421)</returns>
        public UInt16 LittleToUInt16(byte[] value, int startIndex)
        {
            byte[] target;

            // value[startIndex] is the low byte: 21 34 gives 0x3421. Two bytes from startIndex
            // must exist.
            target = new byte[] { value[startIndex], value[startIndex + 1] };

            if (!BitConverter.IsLittleEndian) Array.Reverse(target);

            return BitConverter.ToUInt16(target, 0);
        }

        /// <summary>
        /// エンディアンを考慮してbyte配列をInt16に変換
        /// </summary>
        /// <param name="value">バイト配列</param>
        /// <param name="startIndex">バイト配列で変換を始めるインデックス</param>
        /// <returns>変換したInt16</returns>
        public Int16 LittleToInt16(byte[] value, int startIndex)
        {
            byte[] target;

            target = new byte[] { value[startIndex], value[startIndex + 1] };

            if (!BitConverter.IsLittleEndian) Array.Reverse(target);

            // Same byte order read as signed: FE FF gives -2, and 00 80 gives -32768.
            return BitConverter.ToInt16(target, 0);
        }

        /// <summary>
        /// エンディアンを考慮してbyte配列をUint32に変換
        /// </summary>
        /// <param name="value">バイト配列</param>
        /// <param name="startIndex">バイト配列で変換を始めるインデックス</param>
        /// <returns>変換したUint32</returns>
        public UInt32 LittleToUInt32(byte[] value, int startIndex)
        {
            byte[] target;

            // Four bytes, low byte first: 00 80 20 00 gives 0x208000.
            target = new byte[] { value[startIndex], value[startIndex + 1], value[startIndex + 2], value[startIndex + 3] };

            if (!BitConverter.IsLittleEndian) Array.Reverse(target);

            return BitConverter.ToUInt32(target, 0);
        }

        /// <summary>
        /// アドレス(3BYTE値 0x208000 => 0x208000) -> UInt32値 0x208000
        /// </summary>
        /// <param name="value">リトルエンディアンのように扱う配列[i]=0x00 [i+1]=0x21 [i+2]=0x34</param>
        /// <param name="startIndex">startIndex</param>
        /// <returns>模倣リトルエンディアン4バイト数値 (i=0x00 i+1=0x21 i+2=0x34 => 0x3421)</returns>
        public uint Byte3ToUInt32(byte[] value, int startIndex)
        {
            byte[] target;

            // The three address bytes are padded with a zero high byte, so 00 80 20 gives 0x208000
            // and the result is at most 0xFFFFFF.
            target = new byte[] { value[startIndex], value[startIndex + 1], value[startIndex + 2], 0x00 };

            if (!BitConverter.IsLittleEndian) Array.Reverse(target);

            return BitConverter.ToUInt32(target, 0);
        }

        /// <summary>
        /// アドレス(UInt32値 0x20800000 => 3BYTE値 0x208000)
        /// </summary>
        /// <param name="value">リトルエンディアンのように扱う配列[i]=0x00 [i+1]=0x21 [i+2]=0x34</param>
        /// <returns>模倣リトルエンディアン4バイト数値 (i=0x00 i+1=0x21 i+2=0x34 => 0x3421)</returns>
        public byte[] UInt32ToAddress(uint value)
        {
            byte[] target;
            target = BitConverter.GetBytes(value);
            if (!BitConverter.IsLittleEndian) Array.Reverse(target);

            // Only the three lowest bytes are returned, low first, and the top byte is dropped:
            // 0x12208000 gives 00 80 20. For values up to 0xFFFFFF this is the inverse of
            // Byte3ToUInt32.
            return new byte[] { target[0], target[1], target[2] };
        }

        /// <summary>
        /// Byte配列情報からDateTimeのstring('| and to' encode対応)を取得(Bcdの6bit)
        /// </summary>
        /// <param name="value">Byte配列情報</param>
        /// <param name="startIndex">startIndex</param>
        /// <returns>yyyyMMddHHmmss</returns>
        public string LittleToDateBcd(byte[] value, int startIndex)
        {
            // Six consecutive bytes, year through second, are each decoded from packed BCD by
            // GetDatePartBcd; the values go into MessageId.BecdDateFormat without any range check.
            int bcdYear = GetDatePartBcd(value[startIndex]);
            int bcdMonth = GetDatePartBcd(value[startIndex + 1]);
            int bcdDay = GetDatePartBcd(value[startIndex + 2]);
            int bcdHour = GetDatePartBcd(value[startIndex + 3]);
            int bcdMinute = GetDatePartBcd(value[startIndex + 4]);
            int bcdSecond = GetDatePartBcd(value[startIndex + 5]);

            return string.Format(
                MessageId.BecdDateFormat,
                bcdYear,
                bcdMonth,
                bcdDay,
                bcdHour,
                bcdMinute,
                bcdSecond);
        }

        /// <summary>
        /// Byte配列情報からDateのstring('| and to' encode対応)を取得(Bcdの6bit)
        /// </summary>
        /// <param name="value">Byte配列情報</param>
        /// <param name="startIndex">startIndex</param>
        /// <returns>yyyyMMdd</returns>
        public string LittleToDateStringBcd(byte[] value, int startIndex)
        {
            // Date only: three bytes for year, month and day, decoded the same way.
            int bcdYear = GetDatePartBcd(value[startIndex]);
            int bcdMonth = GetDatePartBcd(value[startIndex + 1]);
            int bcdDay = GetDatePartBcd(value[startIndex + 2]);

            return string.Format(
                MessageId.DateFormat,
                bcdYear,
                bcdMonth,
                bcdDay);
        }

        /// <summary>
        /// Byte配列情報からTimeのstring('| and to' encode対応)を取得(Bcdの6bit)
        /// </summary>
        /// <param name="value">Byte配列情報</param>
        /// <param name="startIndex">startIndex</param>
        /// <returns>HHmmss</returns>
        public string LittleToTimeStringBcd(byte[] value, int startIndex)
        {
            // Time only: three bytes for hour, minute and second.
            int bcdHour = GetDatePartBcd(value[startIndex]);
            int bcdMinute = GetDatePartBcd(value[startIndex + 1]);
            int bcdSecond = GetDatePartBcd(value[startIndex + 2]);

            return string.Format(
                MessageId.TimeFormat,
                bcdHour,
                bcdMinute,
                bcdSecond);
        }

        /// <summary>
        /// Byte配列情報からDateTimeのstring('| and " encode対応)を取得(Bcdの6bit)
        /// </summary>
        /// <param name="value">Byte配列情報</param>
        /// <param name="startIndex">startIndex</param>
        /// <returns>yyyyMMddHHmmss (データが全部0の場合は無指定です)</returns>
        public string LittleToDateTimeStringBcd(byte[] value, int startIndex)
        {
            int bcdYear = GetDatePartBcd(value[startIndex]);
            int bcdMonth = GetDatePartBcd(value[startIndex + 1]);
            int bcdDay = GetDatePartBcd(value[startIndex + 2]);
            int bcdHour = GetDatePartBcd(value[startIndex + 3]);
            int bcdMinute = GetDatePartBcd(value[startIndex + 4]);
            int bcdSecond = GetDatePartBcd(value[startIndex + 5]);

            // All six fields at zero means no date was set, and MessageId.UnspecifiedDate is
            // returned instead; a single non-zero field is enough to get a formatted string.
            if (bcdYear == 0 && bcdMonth == 0 && bcdDay == 0 &&
                bcdHour == 0 && bcdMinute == 0 && bcdSecond == 0)
            {
                return MessageId.UnspecifiedDate;
            }

            return string.Format(
                MessageId.DateTimeFormat,
                bcdYear,
                bcdMonth,
                bcdDay,
                bcdHour,
                bcdMinute,
                bcdSecond);
        }

        /// <summary>
        /// Byte配列からstring(ASCII)を取得
        /// </summary>
        /// <param name="value">Byte配列</param>
        /// <param name="startIndex">取得data開始位置</param>
        /// <param name="length">取得length</param>
        /// <returns>ASCII変換文字列</returns>
        public string GetStringEncodingAscii(byte[] value, int startIndex, int length)
        {
            byte[] target;

            target = new byte[length];
            Array.Copy(value, startIndex, target, 0, length);
            // Encoding.ASCII turns bytes above 0x7F into '?'.
            string targetString = Encoding.ASCII.GetString(target);
            // The text ends at the first NUL byte and everything after it is dropped; with no NUL
            // the whole copied range is returned.
            int idx = targetString.IndexOf('\0');
            if (idx >= 0)
            {
                targetString = targetString.Remove(idx);
            }

            return targetString;
        }

        /// <summary>
        /// stringからByte配列(ASCII)を取得
        /// </summary>
        /// <param name="value">string</param>
        /// <returns>ASCII変換Byte配列</returns>
        public byte[] GetByteEncodingAscii(string value)
        {
            return Encoding.ASCII.GetBytes(value);
        }

        /// <summary>
        /// Byte配列からstring(Shift-JIS)を取得
        /// </summary>
        /// <param name="value">Byte配列</param>
        /// <param name="startIndex">取得data開始位置</param>
        /// <param name="length">取得length</param>
        /// <returns>Shift-JIS変換文字列</returns>
        public string GetStringEncodingSJIS(byte[] value, int startIndex, int length)
        {
            byte[] target;

            target = new byte[length];
            Array.Copy(value, startIndex, target, 0, length);

            // The encoding is looked up by the name in
            // MessageId.XaiConnectMountingCharacterString; unlike the ASCII reader, trailing NUL
            // bytes stay in the string.
            return Encoding.GetEncoding(MessageId.XaiConnectMountingCharacterString).GetString(target);
        }

        /// <summary>
        /// stringからByte配列(Shift-JIS)を取得
        /// </summary>
        /// <param name="value">string</param>
        /// <returns>Shift-JIS変換Byte配列</returns>
        public byte[] GetByteEncodingSJIS(string value)
        {
            return Encoding.GetEncoding(MessageId.XaiConnectMountingCharacterString).GetBytes(value);
        }

        /// <summary>
        /// つないだ８つのbit配列から指定bit領域を計算して10進数に直す
        /// </summary>
        /// <param name="data">bit配列</param>
        /// <param name="startBit">先頭ビット0スタート</param>
        /// <param name="endBit">終端ビット(対象に含む)0スタート</param>
        /// <returns>対応する10進数</returns>
        public int GetBytePart(byte data, int startBit, int endBit)
        {
            // Bits are numbered from the most significant (bit 0 = 0x80) to the least (bit 7 =
            // 0x01), and endBit is included. GetBytePart(0x59, 0, 3) shifts by 4 to 0x05 and masks
            // with 0x0F, giving 5; GetBytePart(0x59, 4, 7) shifts by 0 and gives 9.
            int mask = 0xFF;

            //指定数字全部取り出し
            int shifted = data >> (7 - endBit);

            //３つのbitを取り出して残りを消す
            int width = endBit - startBit;
            // The mask keeps width + 1 low bits: a width of 3 gives 0xFF >> 4 = 0x0F.
            mask = mask >> (7 - width);

            return shifted & mask;
        }

        /// <summary>
        /// つないだ８つのbit配列から指定bit領域を計算して10進数に直す(反転判定)
        /// </summary>
        /// <param name="data">bit配列</param>
        /// <param name="startBit">先頭ビット0スタート</param>
        /// <param name="endBit">終端ビット(対象に含む)0スタート</param>
        /// <returns>対応する10進数(反転判定有り)</returns>
        public int GetBytePartReverse(byte data, int startBit, int endBit)
        {
            // Here bits count from the least significant (bit 0 = 0x01), so the value is shifted
            // down by startBit: GetBytePartReverse(0xA5, 4, 7) gives 0x0A & 0x0F = 10, while
            // GetBytePart(0xA5, 4, 7) gives 5.
            int mask = 0xFF;

            //指定数字全部取り出し
            int shifted = data >> startBit;

            //３つのbitを取り出して残りを消す
            int width = endBit - startBit;
            mask = mask >> (7 - width);

            return shifted & mask;
        }

        /// <summary>
        /// Bcdから日に関連するデータだけ取り出して10進数にして表す(6bit)
        /// </summary>
        /// <param name="data">Bcd対象byte</param>
        /// <returns>日に関連するデータ φ`00` `59d</returns>
        public int GetDatePartBcd(byte data)
        {
            // The high nibble is the tens digit and the low nibble the units: 0x59 gives 5 * 10 +
            // 9 = 59. Nibbles above 9 are not rejected, so 0x1A decodes as 20.
            int tmpL = GetBytePart(data, 0, 3);
            int tmpR = GetBytePart(data, 4, 7);
            return tmpL * 10 + tmpR;
        }

        /// <summary>
        /// 日に関連するデータ10進数を２つbyesに分割して10進数に直す(BCD)
        /// </summary>
        /// <param name="part">10進数Date</param>
        /// <returns>数値を暗黙的にバイト型に変換(リトルエンディアン)</returns>
        public byte GetByteDatePartBcd(int part)
        {
            // Inverse of GetDatePartBcd: 59 splits into tens 5 and units 9, packed as 0x59. A part
            // of 160 or more, or a negative part, exceeds a byte and makes Convert.ToByte throw
            // OverflowException.
            int tmpR = part % 10;
            return Convert.ToByte(((part - tmpR) / 10) * 0x10 + tmpR);
        }

        /// <summary>
        /// 日付を２つづつ３つのデータに分割して10進数に直す
        /// </summary>
        /// <param name="date">日付</param>
        /// <returns>(暗黙的なリトルエンディアン)date yyMMdd</returns>
        public byte[] GetByteDateBcd(string date)
        {
            // Expects a string shaped like yyyy?MM?dd: characters 2-3 are the last two year
            // digits, 5-6 the month and 8-9 the day. The separators are never checked and the
            // century is dropped. A shorter string throws ArgumentOutOfRangeException, and
            // non-digits make int.Parse throw FormatException.
            int yearBcd = int.Parse(date.Substring(2, 2));
            int monthBcd = int.Parse(date.Substring(5, 2));
            int dayBcd = int.Parse(date.Substring(8, 2));

            return new byte[] { GetByteDatePartBcd(yearBcd), GetByteDatePartBcd(monthBcd), GetByteDatePartBcd(dayBcd) };
        }

        /// <summary>
        /// 日付を２つづつ６つのデータに分割して10進数に直す
        /// </summary>
        /// <param name="dateTime">日時</param>
        /// <returns>(暗黙的なリトルエンディアン)datetime yyMMddHHmmss</returns>
        public byte[] GetByteDateTimeBcd(string dateTime)
        {
            // Same layout extended to yyyy?MM?dd?HH?mm?ss, 19 characters, with hour at 11, minute
            // at 14 and second at 17. The six BCD bytes come out in the order LittleToDateBcd
            // reads them back.
            int yearBcd = int.Parse(dateTime.Substring(2, 2));
            int monthBcd = int.Parse(dateTime.Substring(5, 2));
            int dayBcd = int.Parse(dateTime.Substring(8, 2));
            int hourBcd = int.Parse(dateTime.Substring(11, 2));
            int minuteBcd = int.Parse(dateTime.Substring(14, 2));
            int secondBcd = int.Parse(dateTime.Substring(17, 2));


            return new byte[]{
            GetByteDatePartBcd(yearBcd), GetByteDatePartBcd(monthBcd), GetByteDatePartBcd(dayBcd),
            GetByteDatePartBcd(hourBcd), GetByteDatePartBcd(minuteBcd), GetByteDatePartBcd(secondBcd) };
        }
    }
}
