/*
 * Collects the byte values and enumerations used for device communication: framing bytes, the
 * fixed size of one profile record, command codes sent to a device and the response codes it
 * returns, per-model data-class values, status flags and error kinds. Nothing here holds state or
 * runs logic. The enums only give names to wire values, so changing a number changes what is sent
 * or recognized.
 */
namespace PeltaLio.XaiConnect.SubFunc.Class.Info
{
    public class AnalysisDefine
    {
        /// <summary>
        /// 固定値
        /// </summary>
        public const byte NULL = 0x00;

        /// <summary>
        /// 固定値
        /// </summary>
        public const byte FIX01 = 0x01;
        
        /// <summary>
        /// プロトコルの区切り文字（ヘッダ開始）
        /// </summary>
        public const byte STX = 0x02;

        /// <summary>
        /// プロトコルの区切り文字（改行）
        /// </summary>
        public const byte CR = 0x0D;

        /// <summary>
        /// プロトコルの区切り文字（AC-SF制御ヘッダ終了）
        /// </summary>
        public const byte ETX = 0x03;

        /// <summary>
        /// 1構造体プロファイルのデータの固定サイズ
        /// </summary>
        public const int PROFILE_FIX_SIZE = 98;

        /// <summary>
        /// 通信状態の列挙型
        /// </summary>
        public enum ComuStatus
        {
            /// <summary>
            /// None is 0, so an unassigned ComuStatus field reads as None rather than Wait or
            /// Error.
            /// </summary>
            None,
            Wait,
            Error
        }

        /// <summary>
        /// 通信モードの列挙型
        /// </summary>
        public enum ComuModes
        {
            BlueTooth,
            Infrared
        }

        // -----通信要求（application → device）-----
        // 転送プロトコル（通信プロトコル仕様書）#3.2.3.2
        /// <summary>
        /// 要求種別区分
        /// </summary>
        public enum RequestModes
        {
            /// <summary>
            /// Values are implicit and follow declaration order (None = 0, Profile = 1, …), so
            /// inserting a member shifts every later value. Profile through EepromSet share names
            /// with CommandKinds members, while FirmwareUpdate has no command of that name and only
            /// corresponds to the four Firmware codes.
            /// </summary>
            None,
            Profile,
            ProfileSave,
            Measure,
            MeasureDel,
            EepromGet,
            EepromSet,
            FirmwareUpdate
        }

        /// <summary>
        /// コマンド種別区分
        /// </summary>
        public enum CommandKinds : byte
        {
            /// <summary>
            /// Null is the only command code with no ResponseKinds member of the same name.
            /// </summary>
            Null = 0x00,
            BaseInfo = 0x01,
            BatteryInfrared = 0x02,
            Profile = 0x11,
            ProfileSave = 0x12,
            Specific = 0x13,
            SpecificSave = 0x14,
            /// <summary>
            /// The infrared codes 0x46–0x49 keep the same order as 0x11–0x14: Profile, ProfileSave,
            /// Specific, SpecificSave.
            /// </summary>
            Profile702Infrared = 0x46,
            ProfileSave702Infrared = 0x47,
            Specific702Infrared = 0x48,
            SpecificSave702Infrared = 0x49,
            /// <summary>
            /// Measure and MeasureDel continue the 0x11–0x14 run as 0x15–0x16 even though they are
            /// declared after the infrared codes; declaration order does not affect explicit
            /// values.
            /// </summary>
            Measure = 0x15,
            MeasureDel = 0x16,
            EepromGet = 0x21,
            EepromSet = 0x22,
            EepromGetInfrared = 0x42,
            EepromSetInfrared = 0x43,
            Reset = 0x24,
            /// <summary>
            /// The four firmware steps are the consecutive codes 0x78–0x7B.
            /// </summary>
            FirmwareStart = 0x78,
            FirmwareErase = 0x79,
            FirmwareWrite = 0x7A,
            FirmwareVerify = 0x7B
        }
        
        // 転送プロトコル（通信プロトコル仕様書）#3.2.4.3
        /// <summary>
        /// 要求データ区分種別（304 SFは送信のみ有）
        /// </summary>
        public enum DataClass304 : byte
        {
            // ステータスフラグと要求データ区分を合わせて1データ送信となる
            Header1 = 0,                                            // ステータスフラグ
            /// <summary>
            /// DataClass values are written in decimal while StatusFlag is in hex, so 11 here
            /// equals StatusFlag.Header1 (0x0B).
            /// </summary>
            Header2 = 11,                                           // データ区分（デバイス情報）
            Data = 2,                                               // データ
            /// <summary>
            /// Footer is 3 in every DataClass enum, but StatusFlag.Footer is 0x1E (30), so the two
            /// are not interchangeable.
            /// </summary>
            Footer = 3                                              // 終了コード
        }

        /// <summary>
        /// 要求データ区分種別（333 SF・402 WiTUB-BLE TS）
        /// </summary>
        public enum DataClass333 : byte
        {
            // ステータスフラグと要求データ区分を合わせて1データ送信となる
            Header1 = 0,                                            // ステータスフラグ（wait）
            /// <summary>
            /// 14 and 15 equal StatusFlag.Header4 (0x0E) and Header5 (0x0F), but 16 (0x10) has no
            /// StatusFlag member.
            /// </summary>
            Header2 = 14,                                           // データ区分（プロファイル）
            Header3 = 15,                                           // データ区分（プロファイル保存）
            Header4 = 16,                                           // データ区分（測定）
            /// <summary>
            /// 20–23 are 0x14–0x17, which are StatusFlag.Data through Data3, so the numeric
            /// suffixes are off by one between the two enums.
            /// </summary>
            Data1 = 20,                                             // データ（プロファイル）
            Data2 = 21,                                             // データ（プロファイル保存）
            Data3 = 22,                                             // データ（測定）
            Data4 = 23,                                             // データ（測定補正）
            Footer = 3                                              // 終了コード
        }

        /// <summary>
        /// 要求データ区分種別（702 ST、赤外線通信の場合では707 SF）
        /// </summary>
        public enum DataClass702 : byte
        {
            // ステータスフラグと要求データ区分を合わせて1データ送信となる
            Header1 = 0,                                            // ステータスフラグ（wait）
            /// <summary>
            /// With Header2 = 1, this enum uses every value from 0 to 3, unlike the other DataClass
            /// enums.
            /// </summary>
            Header2 = 1,                                            // ステータスフラグ（status）
            /// <summary>
            /// 11–13 match StatusFlag.Header1–Header3 (0x0B–0x0D).
            /// </summary>
            Header3 = 11,                                           // データ区分（デバイス情報）
            Header4 = 12,                                           // データ区分（プロファイル単純取得）
            Header5 = 13,                                           // データ区分（プロファイル展開取得）
            Data = 2,                                               // データ
            Footer = 3                                              // 終了コード
        }

        /// <summary>
        /// 要求データ区分種別（457 WiTUB-BLE SF）
        /// </summary>
        public enum DataClass707 : byte
        {
            // ステータスフラグと要求データ区分を合わせて1データ送信となる
            Header1 = 0,                                            // ステータスフラグ
            /// <summary>
            /// Uses the same four names and values as DataClass304 (0, 11, 2, 3).
            /// </summary>
            Header2 = 11,                                           // データ区分（デバイス情報）
            Data = 2,                                               // データ
            Footer = 3                                              // 終了コード
        }

        
        // -----通信応答（device → application）-----
        // 転送プロトコル（通信プロトコル仕様書）#3.2.3.1
        /// <summary>
        /// 応答種別区分
        /// </summary>
        public enum ResponseKinds : byte
        {
            /// <summary>
            /// Each member except Normal is the CommandKinds member of the same name plus 0x80. For
            /// example, Profile 0x11 + 0x80 = 0x91 and FirmwareVerify 0x7B + 0x80 = 0xFB, so
            /// clearing bit 0x80 gives the request code.
            /// </summary>
            BaseInfo = 0x81,
            BatteryInfrared = 0x82,
            Profile = 0x91,
            ProfileSave = 0x92,
            Specific = 0x93,
            SpecificSave = 0x94,
            Profile702Infrared = 0xC6,
            ProfileSave702Infrared = 0xC7,
            Specific702Infrared = 0xC8,
            SpecificSave702Infrared = 0xC9,
            Measure = 0x95,
            MeasureDel = 0x96,
            EepromGet = 0xA1,
            EepromSet = 0xA2,
            EepromGetInfrared = 0xC2,
            EepromSetInfrared = 0xC3,
            Reset = 0xA4,
            FirmwareStart = 0xF8,
            FirmwareErase = 0xF9,
            FirmwareWrite = 0xFA,
            FirmwareVerify = 0xFB,
            /// <summary>
            /// 応答ビット（これ未満のコードは応答ではない）
            /// </summary>
            Normal = 0x80

        }

        // 転送プロトコル（通信プロトコル仕様書）#3.2.3.3
        /// <summary>
        /// エラー情報区分
        /// </summary>
        public enum ResponseError
        {
            /// <summary>
            /// OK is 0, so a default ResponseError means success. The other members name a failure
            /// at the STX, CR or ETX framing bytes defined above, or a checksum mismatch.
            /// </summary>
            OK,
            ErrorSTX,
            ErrorCheckSum,
            ErrorCR,
            ErrorETX
        }

        // 転送プロトコル（通信プロトコル仕様書）#3.2.3.4
        /// <summary>
        /// ステータスフラグ
        /// </summary>
        public enum StatusFlag
        {
            /// <summary>
            /// The enum is int-based, but every value fits in a byte. First (0) shares its number
            /// with each DataClass Header1.
            /// </summary>
            First = 0x00,
            Header1 = 0x0B,
            Header2 = 0x0C,
            Header3 = 0x0D,
            Header4 = 0x0E,
            Header5 = 0x0F,
            /// <summary>
            /// Data–Data4 are consecutive (0x14–0x18), and Footer (0x1E) follows after a gap.
            /// </summary>
            Data = 0x14,
            Data1 = 0x15,
            Data2 = 0x16,
            Data3 = 0x17,
            Data4 = 0x18,
            Footer = 0x1E
        }
    }
}
