/*
 * Declares the tool's enumerations, nested inside CommonEnum, plus one static class of message-ID
 * string constants. The file holds no methods and no state, and labelled members carry their
 * display text in an EnumAttribute from the namespace imported here. Member values matter more
 * than declaration order: many enums set explicit, non-contiguous numbers, some mix explicit
 * values with implicit runs that count on from the member before, and GasDetectorModel is backed
 * by long. Several pairs reuse member names or labels under different numbers (GasKindIds and
 * GasKinds, MeasurementModes and PointKinds, DataKinds and DataModes333), so a plain cast between
 * them does not keep the meaning. Six enums have no 0 member, so their default value is unnamed.
 */
using PeltaLio.XaiConnect.Common.Class.EnumExtention;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition
{
    /// <summary>
    /// Container for the enumerations shared across the tool. Many members carry an EnumAttribute
    /// whose string is the label shown to users. Renaming a member leaves its label unchanged;
    /// renumbering one changes whatever was stored or exchanged under the old number.
    /// </summary>
    public class CommonEnum
    {
        /// <summary>
        /// 警報種別
        /// </summary>
        public enum AlarmKinds
        {
            /// <summary>
            /// Monitoring is 0 and therefore the default.
            /// </summary>
            Monitoring,
            /// <summary>
            /// Alarm takes the implicit value 1, so the two states map to 0 and 1 when stored or
            /// cast from an int.
            /// </summary>
            Alarm
        }

        /// <summary>
        /// アプリケーションの起動モード
        /// </summary>
        public enum AppStartingModes
        {
            /// <summary>
            /// The values are not contiguous: 0, 1, 5, 8, 9. A numeric comparison such as "&gt;=
            /// Manager" also takes in Mente and Admin.
            /// </summary>
            Standalone = 0, //この状態は存在しない
            /// <summary>
            /// default(AppStartingModes) is Standalone, not Normal, so an unset mode field reads as
            /// Standalone rather than as any of the four ranked modes.
            /// </summary>
            Normal = 1, //一般ユーザー権限
            /// <summary>
            /// No member has 2 to 4 or 6 to 7. Casting such an int gives an unnamed value whose
            /// ToString is the bare number, and a "&gt;= Manager" test still ranks 6 above Manager.
            /// </summary>
            Manager = 5, //管理者権限
			/// <summary>
			/// Mente (8) and Admin (9) both pass a "&gt;= Manager" test, and "&gt;= Mente" also
			/// admits Admin, so a test that must single out Admin compares with == Admin.
			/// </summary>
			Mente = 8, // 保守点検権限
			Admin = 9, //運営管理者権限(サーバ同期等は実施しない)
		}

        /// <summary>
        /// 自動レンジの種類
        /// </summary>
        public enum AutoRanges
        {
            /// <summary>
            /// LEL is 0, so default(AutoRanges) is the %LEL range. The label, not the member name,
            /// carries the percent sign and its position.
            /// </summary>
            [EnumAttribute("%LEL")]
            LEL,
            /// <summary>
            /// vol is 1. The lowercase member name and the label differ, so code that matches text
            /// against this enum has to know whether it holds the name or the label.
            /// </summary>
            [EnumAttribute("vol%")]
            vol
        }

        /// <summary>
        /// チェック結果
        /// </summary>
        public enum CheckResults
        {
            /// <summary>
            /// OK is 0, so an unset CheckResults reads as OK.
            /// </summary>
            OK = 0,
            /// <summary>
            /// Err is 1 and is the only other value. A cast from any int other than 0 or 1 gives an
            /// unnamed CheckResults that equals neither member.
            /// </summary>
            Err = 1,
        }

        /// <summary>
        /// 濃度レベル（XP-702ⅢaI-B,XP-702ⅢAi-A接続用）
        /// </summary>
        public enum ConcLevels702
        {
            /// <summary>
            /// Values run 0 to 5 in declaration order. ConcLevel0 carries a label with no number,
            /// and from ConcLevel1 on the label is not the member's value: ConcLevel1 is 1 but
            /// labelled "0".
            /// </summary>
            [EnumAttribute("警報なし")]
            ConcLevel0,
            [EnumAttribute("0")]
            ConcLevel1,
            /// <summary>
            /// ConcLevel2 (2) is labelled "1/5", a fraction, so parsing every label as an integer
            /// fails for this member.
            /// </summary>
            [EnumAttribute("1/5")]
            ConcLevel2,
            /// <summary>
            /// From ConcLevel3 on, the label is the value minus 2: ConcLevel3 is 3 and labelled
            /// "1", ConcLevel4 is 4 and labelled "2", ConcLevel5 is 5 and labelled "3".
            /// </summary>
            [EnumAttribute("1")]
            ConcLevel3,
            [EnumAttribute("2")]
            ConcLevel4,
            [EnumAttribute("3")]
            ConcLevel5,
        }

        /// <summary>
        /// Xai STATION 接続種別
        /// </summary>
        public enum ConnectEquips
        {
            /// <summary>
            /// Bluetooth is 0 and the default, so an unset connection type reads as Bluetooth. No
            /// member stands for "no connection".
            /// </summary>
            [EnumAttribute("Bluetooth")]
            Bluetooth,
            /// <summary>
            /// Infrared is 1. Bluetooth's label repeats its name, while this label is a different
            /// word from the member name.
            /// </summary>
            [EnumAttribute("赤外線")]
            Infrared,
        }

        /// <summary>
        /// LPG換算状態
        /// </summary>
        public enum ConversionLPGs
        {
            /// <summary>
            /// None is 0 and the default, so a state that is never set reads as not converted.
            /// </summary>
            [EnumAttribute("無換算")]
            None,
            /// <summary>
            /// Converting is 1, the only other state.
            /// </summary>
            [EnumAttribute("LPG換算中")]
            Converting
        }

        /// <summary>
        /// データ種別（データ読み込み時は ENUM.DataKinds.Value で使用する。）
        /// </summary>
        public enum DataKinds
        {
            /// <summary>
            /// Values 0 to 3 form a contiguous run for the ordinary kinds. The mode kinds start
            /// again at 31, leaving 4 to 30 unnamed.
            /// </summary>
            [EnumAttribute("ポイントデータ")]
            Point = 0,
            [EnumAttribute("連続データ")]
            Continuous = 1,
            [EnumAttribute("連続移動データ")]
            Move = 2,
            /// <summary>
            /// MyFolder (3) ends the low run. A kind added right after it without an explicit value
            /// would take 4, while one added after Decision would take 35.
            /// </summary>
            [EnumAttribute("マイフォルダデータ")]
            MyFolder = 3,
            /// <summary>
            /// モニタモード(XP-707で使用)
            /// </summary>
            [EnumAttribute("モニタモード")]
            Monitor = 31,
            /// <summary>
            /// ピークモード(XP-707で使用)
            /// </summary>
            [EnumAttribute("ピークモード")]
            Peek = 32,
            /// <summary>
            /// 平均値モード(XP-707で使用)
            /// </summary>
            [EnumAttribute("平均値モード")]
            Average = 33,
            /// <summary>
            /// 判定モード(XP-707で使用)
            /// </summary>
            [EnumAttribute("判定モード")]
            Decision = 34,
        }

        /// <summary>
        /// Holds the same four modes as DataKinds 31 to 34, with the same labels, but numbered 1 to
        /// 4. Each value here plus 30 is the matching DataKinds value, e.g. Peek 2 + 30 = 32 =
        /// DataKinds.Peek, so a plain cast between the two enums does not keep the mode.
        /// </summary>
        public enum DataModes333
        {
            /// <summary>
            /// Monitor is 1 and no member is 0, so default(DataModes333) is an unnamed value that
            /// matches none of the four modes.
            /// </summary>
            [EnumAttribute("モニタモード")]
            Monitor = 1,
            [EnumAttribute("ピークモード")]
            Peek = 2,
            [EnumAttribute("平均値モード")]
            Average = 3,
            /// <summary>
            /// Decision (4) is the highest value.
            /// </summary>
            [EnumAttribute("判定モード")]
            Decision = 4,
        }

        /// <summary>
        /// Error (-9) and Undefined (0) are set explicitly. The four type members after Undefined
        /// take 1 to 4 in order, and Type304 jumps to 8, leaving 5 to 7 unnamed.
        /// </summary>
        public enum DataTypes
        {
            /// <summary>
            /// -9 sits below every real type, so a test such as "&gt; Undefined" excludes both
            /// Error and Undefined.
            /// </summary>
            [EnumAttribute("TYPE Error")]
            Error = -9,
            [EnumAttribute("TYPE Undefined")]
            Undefined = 0,
            /// <summary>
            /// By position after Undefined, Type707 is 1, Type333 is 2, Type702 is 3 and Type380 is
            /// 4. Inserting a member among them renumbers every later implicit member, but not
            /// Type304.
            /// </summary>
            [EnumAttribute("TYPE-707")]
            Type707,
            [EnumAttribute("TYPE-333")]
            Type333,
            [EnumAttribute("TYPE-702")]
            Type702,
            [EnumAttribute("TYPE-380")]
            Type380,
            /// <summary>
            /// Type304 is pinned to 8. A member appended after it without a value would take 9.
            /// </summary>
            [EnumAttribute("TYPE-304")]
            Type304 = 8
        }

        /// <summary>
        /// 表示画面種別
        /// </summary>
        public enum DisplayScreens
        {
            /// <summary>
            /// 濃度画面
            /// </summary>
            [EnumAttribute("濃度表示")]
            Concentration = 0,
            /// <summary>
            /// グラフ画面
            /// </summary>
            [EnumAttribute("グラフ表示")]
            Graph = 1,
            /// <summary>
            /// ログ閲覧入り口画面
            /// </summary>
            [EnumAttribute("ログ閲覧入口表示")]
            Log = 2,
            /// <summary>
            /// メニュー画面
            /// </summary>
            [EnumAttribute("メニューモード")]
            Menu = 3,
            /// <summary>
            /// エラーメッセージ画面
            /// </summary>
            [EnumAttribute("エラー画面")]
            Error = 4,
        }

        /// <summary>
        /// PLお気に入り編集状態
        /// </summary>
        public enum EditStatus
        {
            /// <summary>
            /// None is 0, so default(EditStatus) reads as unedited.
            /// </summary>
            None = 0,
            /// <summary>
            /// The states are 0 to 3, with None as the default.
            /// </summary>
            FirstEdit = 1,
            /// <summary>
            /// Edit is 2, one above FirstEdit. A "&gt;= FirstEdit" test lumps FirstEdit, Edit and
            /// Delete together.
            /// </summary>
            Edit = 2,
            /// <summary>
            /// Delete is 3, the highest state.
            /// </summary>
            Delete = 3
        }

        /// <summary>
        /// 本体設定－編集種別
        /// </summary>
        public enum EditType
        {
            /// <summary>
            /// 設定
            /// </summary>
            [EnumAttribute("設定")]
            Setting = 1,
            /// <summary>
            /// 消去
            /// </summary>
            [EnumAttribute("削除")]
            Delete = 2
        }


        /// <summary>
        /// EEPROM項目
        /// </summary>
        public enum EepromColumn
        {

            /// <summary>
            /// 設定なし
            /// </summary>
            [EnumAttribute("設定なし")]
            Null = 0,

            /// <summary>
            /// Pump S/N
            /// </summary>
            [EnumAttribute("ポンプS/N (半角英数10文字）")]
            PumpSn = 1,

            /// <summary>
            /// Sensor S/N
            /// </summary>
            [EnumAttribute("センサS/N (半角英数10文字）")]
            SensorSn = 2,

            /// <summary>
            /// Board Lot No
            /// </summary>
            [EnumAttribute("基板ロット番号 (半角英数20文字）")]
            BaseLotNo = 3,

            /// <summary>
            /// BodyStartDate
            /// </summary>
            [EnumAttribute("本体使用開始日")]
            BodyUseStartDate = 4,

            /// <summary>
            /// Pump StartDate 1
            /// </summary>
            [EnumAttribute("ポンプ利用開始日[1]")]
            PumpUseStartDate1 = 5,

            /// <summary>
            /// Pump EndDate 1
            /// </summary>
            [EnumAttribute("ポンプ利用終了日[1]")]
            PumpUseEndDate1 = 6,

            /// <summary>
            /// Pump StartDate 2
            /// </summary>
            [EnumAttribute("ポンプ利用開始日[2]")]
            PumpUseStartDate2 = 7,

            /// <summary>
            /// Pump EndDate 2
            /// </summary>
            [EnumAttribute("ポンプ利用終了日[2]")]
            PumpUseEndDate2 = 8,

            /// <summary>
            /// Pump StartDate 3
            /// </summary>
            [EnumAttribute("ポンプ利用開始日[3]")]
            PumpUseStartDate3 = 9,

            /// <summary>
            /// Pump EndDate 3
            /// </summary>
            [EnumAttribute("ポンプ利用終了日[3]")]
            PumpUseEndDate3 = 10,

            /// <summary>
            /// Sensor StartDate 1
            /// </summary>
            [EnumAttribute("センサ利用開始日[1]")]
            SensorUseStartDate1 = 11,

            /// <summary>
            /// Sensor EndDate 1
            /// </summary>
            [EnumAttribute("センサ利用終了日[1]")]
            SensorUseEndDate1 = 12,

            /// <summary>
            /// Sensor StartDate 2
            /// </summary>
            [EnumAttribute("センサ利用開始日[2]")]
            SensorUseStartDate2 = 13,

            /// <summary>
            /// Sensor EndDate 2
            /// </summary>
            [EnumAttribute("センサ利用終了日[2]")]
            SensorUseEndDate2 = 14,

            /// <summary>
            /// Sensor StartDate 3
            /// </summary>
            [EnumAttribute("センサ利用開始日[3]")]
            SensorUseStartDate3 = 15,

            /// <summary>
            /// Sensor EndDate 3
            /// </summary>
            [EnumAttribute("センサ利用終了日[3]")]
            SensorUseEndDate3 = 16,

            /// <summary>
            /// Board StartDate 1
            /// </summary>
            [EnumAttribute("基板利用開始日[1]")]
            BaseUseStartDate1 = 17,

            /// <summary>
            /// Board EndDate 1
            /// </summary>
            [EnumAttribute("基板利用終了日[1]")]
            BaseUseEndDate1 = 18,

            /// <summary>
            /// Board StartDate 2
            /// </summary>
            [EnumAttribute("基板利用開始日[2]")]
            BaseUseStartDate2 = 19,

            /// <summary>
            /// Board EndDate 2
            /// </summary>
            [EnumAttribute("基板利用終了日[2]")]
            BaseUseEndDate2 = 20,

            /// <summary>
            /// Board StartDate 3
            /// </summary>
            [EnumAttribute("基板利用開始日[3]")]
            BaseUseStartDate3 = 21,

            /// <summary>
            /// Board EndDate 3
            /// </summary>
            [EnumAttribute("基板利用終了日[3]")]
            BaseUseEndDate3 = 22,

            /// <summary>
            /// 検知器S/N
            /// </summary>
            [EnumAttribute("検知器S/N")]
            DetectorSN = 31,

            /// <summary>
            /// 検知器機種コード
            /// </summary>
            [EnumAttribute("検知器機種コード")]
            DetectorModel = 32,

            /// <summary>
            /// 使用者情報１（おもに会社名）
            /// </summary>
            [EnumAttribute("使用者情報１（おもに会社名）")]
            UserInfo1 = 33,

            /// <summary>
            /// 使用者情報２（おもに部署名）
            /// </summary>
            [EnumAttribute("使用者情報２（おもに部署名）")]
            UserInfo2 = 34,

            /// <summary>
            /// 使用者情報３（おもに利用者名）
            /// </summary>
            [EnumAttribute("使用者情報３（おもに利用者名）")]
            UserInfo3 = 35,

            /// <summary>
            /// 使用者情報４（おもに社員コード番号）
            /// </summary>
            [EnumAttribute("使用者情報４（おもに社員コード番号）")]
            UserInfo4 = 36,

            /// <summary>
            /// 使用者登録メールアドレス
            /// </summary>
            [EnumAttribute("使用者登録メールアドレス")]
            UserMailAddress = 37,

            /// <summary>
            /// 管理者メールアドレス
            /// </summary>
            [EnumAttribute("管理者メールアドレス")]
            ManagerMailAddress = 38,

            /// <summary>
            /// 管理番号
            /// </summary>
            [EnumAttribute("管理番号")]
            ManagementNo = 39,

            /// <summary>
            /// 機種固有設定1
            /// </summary>
            [EnumAttribute("機種固有設定1")]
            Specific1 = 41,

            /// <summary>
            /// 機種固有設定2
            /// </summary>
            [EnumAttribute("機種固有設定2")]
            Specific2 = 42,

            /// <summary>
            /// 機種固有設定3
            /// </summary>
            [EnumAttribute("機種固有設定3")]
            Specific3 = 43,

            /// <summary>
            /// 機種固有設定4
            /// </summary>
            [EnumAttribute("機種固有設定4")]
            Specific4 = 44,

            /// <summary>
            /// 機種固有設定5
            /// </summary>
            [EnumAttribute("機種固有設定5")]
            Specific5 = 45,

            /// <summary>
            /// 機種固有設定6
            /// </summary>
            [EnumAttribute("機種固有設定6")]
            Specific6 = 46,

            /// <summary>
            /// 機種固有設定7
            /// </summary>
            [EnumAttribute("機種固有設定7")]
            Specific7 = 47,

            /// <summary>
            /// 機種固有設定8
            /// </summary>
            [EnumAttribute("機種固有設定8")]
            Specific8 = 48,

            /// <summary>
            /// 機種固有設定9
            /// </summary>
            [EnumAttribute("機種固有設定9")]
            Specific9 = 49,

            /// <summary>
            /// 機種固有設定10
            /// </summary>
            [EnumAttribute("機種固有設定10")]
            Specific10 = 50,

            /// <summary>
            /// Pump 1 Sn
            /// </summary>
            [EnumAttribute("ポンプ1 S/N (半角英数10文字）")]
            T304Pump1Sn = 51,

            /// <summary>
            /// Pump 2 Sn
            /// </summary>
            [EnumAttribute("ポンプ2 S/N (半角英数10文字）")]
            T304Pump2Sn = 52,

            /// <summary>
            /// ML Sensor Sn
            /// </summary>
            [EnumAttribute("MLセンサS/N (半角英数10文字）")]
            T304MLSensorSn = 53,

            /// <summary>
            /// SL Sensor Sn
            /// </summary>
            [EnumAttribute("SLセンサS/N (半角英数10文字）")]
            T304SLSensorSn = 54,

            /// <summary>
            /// MV Sensor Sn
            /// </summary>
            [EnumAttribute("MVセンサS/N (半角英数10文字）")]
            T304MVSensorSn = 55,

            /// <summary>
            /// SV Sensor Sn
            /// </summary>
            [EnumAttribute("SVセンサS/N (半角英数10文字）")]
            T304SVSensorSn = 56,

            /// <summary>
            /// Board Lot No
            /// </summary>
            [EnumAttribute("基板ロット番号 (半角英数20文字）")]
            T304BaseLotNo = 57,

            /// <summary>
            /// BodyStartDate
            /// </summary>
            [EnumAttribute("本体使用開始日")]
            T304BodyUseStartDate = 58,

            /// <summary>
            /// Pump StartDate 1
            /// </summary>
            [EnumAttribute("ポンプ1利用開始日[1]")]
            T304Pump1UseStartDate1 = 59,

            /// <summary>
            /// Pump StartDate 2
            /// </summary>
            [EnumAttribute("ポンプ2利用開始日[1]")]
            T304Pump2UseStartDate1 = 60,

            /// <summary>
            /// Pump StartDate 1
            /// </summary>
            [EnumAttribute("ポンプ1利用開始日[2]")]
            T304Pump1UseStartDate2 = 61,

            /// <summary>
            /// Pump StartDate 2
            /// </summary>
            [EnumAttribute("ポンプ2利用開始日[2]")]
            T304Pump2UseStartDate2 = 62,

            /// <summary>
            /// Pump StartDate 1
            /// </summary>
            [EnumAttribute("ポンプ1利用開始日[3]")]
            T304Pump1UseStartDate3 = 63,

            /// <summary>
            /// Pump StartDate 2
            /// </summary>
            [EnumAttribute("ポンプ2利用開始日[3]")]
            T304Pump2UseStartDate3 = 64,

            /// <summary>
            /// ML Sensor StartDate 1
            /// </summary>
            [EnumAttribute("MLセンサ利用開始日[1]")]
            T304MLSensorUseStartDate1 = 65,

            /// <summary>
            /// SL Sensor StartDate 1
            /// </summary>
            [EnumAttribute("SLセンサ利用開始日[1]")]
            T304SLSensorUseStartDate1 = 66,

            /// <summary>
            /// MV Sensor StartDate 1
            /// </summary>
            [EnumAttribute("MVセンサ利用開始日[1]")]
            T304MVSensorUseStartDate1 = 67,

            /// <summary>
            /// SV Sensor StartDate 1
            /// </summary>
            [EnumAttribute("SVセンサ利用開始日[1]")]
            T304SVSensorUseStartDate1 = 68,

            /// <summary>
            /// ML Sensor StartDate 2
            /// </summary>
            [EnumAttribute("MLセンサ利用開始日[2]")]
            T304MLSensorUseStartDate2 = 69,

            /// <summary>
            /// SL Sensor StartDate 2
            /// </summary>
            [EnumAttribute("SLセンサ利用開始日[2]")]
            T304SLSensorUseStartDate2 = 70,

            /// <summary>
            /// MV Sensor StartDate 2
            /// </summary>
            [EnumAttribute("MVセンサ利用開始日[2]")]
            T304MVSensorUseStartDate2 = 71,

            /// <summary>
            /// SV Sensor StartDate 2
            /// </summary>
            [EnumAttribute("SVセンサ利用開始日[2]")]
            T304SVSensorUseStartDate2 = 72,

            /// <summary>
            /// ML Sensor StartDate 3
            /// </summary>
            [EnumAttribute("MLセンサ利用開始日[3]")]
            T304MLSensorUseStartDate3 = 73,

            /// <summary>
            /// SL Sensor StartDate 3
            /// </summary>
            [EnumAttribute("SLセンサ利用開始日[3]")]
            T304SLSensorUseStartDate3 = 74,

            /// <summary>
            /// MV Sensor StartDate 3
            /// </summary>
            [EnumAttribute("MVセンサ利用開始日[3]")]
            T304MVSensorUseStartDate3 = 75,

            /// <summary>
            /// SV Sensor StartDate 3
            /// </summary>
            [EnumAttribute("SVセンサ利用開始日[3]")]
            T304SVSensorUseStartDate3 = 76,

            /// <summary>
            /// Board StartDate 1
            /// </summary>
            [EnumAttribute("基板利用開始日[1]")]
            T304BaseUseStartDate1 = 77,

            /// <summary>
            /// Board StartDate 2
            /// </summary>
            [EnumAttribute("基板利用開始日[2]")]
            T304BaseUseStartDate2 = 78,

            /// <summary>
            /// Board StartDate 3
            /// </summary>
            [EnumAttribute("基板利用開始日[3]")]
            T304BaseUseStartDate3 = 79,

            #region 検知器通信（005）

            /// <summary>
            /// メンテナンス（EEPROM）のアドレス管理で使う項目（ManagerAddress）
            /// </summary>
            ProcessKeyInfomationFirstBatchProcessingDatetimeMonth01202305,
            /// <summary>
            /// Implicit numbering resumes after T304BaseUseStartDate3 = 79: the member above takes
            /// 80, this one 81, and each later member one more, up to Data304 at 162. These never
            /// collide with the explicit values, which end at 79. Inserting, removing or reordering
            /// any member from here down shifts the value of every member after it.
            /// </summary>
            ProcessKeyInfomationFirstBatchProcessingDatetimeMonth02202305,
            ProcessKeyInfomationFirstBatchProcessingDatetimeMonth03202305,
            ProcessKeyInfomationFirstBatchProcessingDatetimeMonth04202305,
            ProcessKeyInfomationFirstBatchProcessingDatetimeMonth05202305,
            ProcessKeyInfomationFirstBatchProcessingDatetimeMonth06202305,
            ProcessKeyInfomationFirstBatchProcessingDatetimeMonth07202305,
            /// <summary>
            /// The first StatisticRegion run, A through V, holds 22 members with values 87 to 108.
            /// </summary>
            StatisticRegionA202305,
            StatisticRegionB202305,
            StatisticRegionC202305,
            StatisticRegionD202305,
            StatisticRegionE202305,
            StatisticRegionF202305,
            StatisticRegionG202305,
            StatisticRegionH202305,
            StatisticRegionI202305,
            StatisticRegionJ202305,
            StatisticRegionK202305,
            StatisticRegionL202305,
            StatisticRegionM202305,
            StatisticRegionN202305,
            StatisticRegionO202305,
            StatisticRegionP202305,
            StatisticRegionQ202305,
            StatisticRegionR202305,
            StatisticRegionS202305,
            StatisticRegionT202305,
            StatisticRegionU202305,
            StatisticRegionV202305,
            /// <summary>
            /// The three ProcessKeyInformation_FirstBatchProcessingDatetime members take 109, 110
            /// and 111.
            /// </summary>
            ProcessKeyInformation_FirstBatchProcessingDatetime_011,
            ProcessKeyInformation_FirstBatchProcessingDatetime_021,
            ProcessKeyInformation_FirstBatchProcessingDatetime_031,
            /// <summary>
            /// StatisticDate is 112. The StatisticRegion run that follows covers only A through R,
            /// 18 members at 113 to 130, so it has no S to V counterparts of the first run.
            /// </summary>
            StatisticDate,
            StatisticRegionA,
            StatisticRegionB,
            StatisticRegionC,
            StatisticRegionD,
            StatisticRegionE,
            StatisticRegionF,
            StatisticRegionG,
            StatisticRegionH,
            StatisticRegionI,
            StatisticRegionJ,
            StatisticRegionK,
            StatisticRegionL,
            StatisticRegionM,
            StatisticRegionN,
            StatisticRegionO,
            StatisticRegionP,
            StatisticRegionQ,
            StatisticRegionR,
            /// <summary>
            /// GibMode is 131, and the members after it take 132 through 139 in the order written,
            /// ending with RoadDetail at 139.
            /// </summary>
            GibMode,
            ChosaMeasOnOff,
            SectionExcluMax,
            SectionExcluMin,
            ExcluMaxRaw,
            ExcluMinRaw,
            /// <summary>
            /// MaintenanceListHash256 takes 137 and MaintenanceListHash512 takes 138.
            /// </summary>
            MaintenanceListHash256,
            MaintenanceListHash512,
            RoadDetail,
            /// <summary>
            /// ProcessKeyInformation_01 to _10 take 140 to 149. The value is the suffix plus 139,
            /// e.g. _05 is 144.
            /// </summary>
            ProcessKeyInformation_01,
            ProcessKeyInformation_02,
            ProcessKeyInformation_03,
            ProcessKeyInformation_04,
            ProcessKeyInformation_05,
            ProcessKeyInformation_06,
            ProcessKeyInformation_07,
            ProcessKeyInformation_08,
            ProcessKeyInformation_09,
            /// <summary>
            /// _10 is 149, the last member before the second group. ManagerCode, the first member
            /// of that group, takes 150.
            /// </summary>
            ProcessKeyInformation_10,

            /// <summary>
            /// メンテナンス（EEPROM）の送受信で使う項目（ComuSerialPortMente）
            /// </summary>
            ManagerCode,
            /// <summary>
            /// UserCode is 151, and the six UserDetectorMemo members A to F follow at 152 to 157.
            /// </summary>
            UserCode,
            UserDetectorMemoA,
            UserDetectorMemoB,
            UserDetectorMemoC,
            UserDetectorMemoD,
            UserDetectorMemoE,
            UserDetectorMemoF,
            /// <summary>
            /// ManagerMailAddressURl is 158, a separate member from ManagerMailAddress at 38 in the
            /// explicit block.
            /// </summary>
            ManagerMailAddressURl,
            /// <summary>
            /// ExtAspiratorSensorID is 159 and ExtAspiratorSensorIDdata304 is 160, which leaves
            /// PrfData1 at 161 and Data304 at 162 as the last two values.
            /// </summary>
            ExtAspiratorSensorID,
            ExtAspiratorSensorIDdata304,

            /// <summary>
            /// 赤外線でEEPROMからプロファイルを読むときの先頭項目
            /// </summary>
            PrfData1,
            /// <summary>
            /// 304のEEPROMアドレス表で読む項目
            /// </summary>
            Data304,

            #endregion
        }

        /// <summary>
        /// EEPROMのエラー
        /// </summary>
        public enum EepromError
        {
            /// <summary>
            /// エラーなし
            /// </summary>
            [EnumAttribute("エラーなし")]
            PonpuSn,

            /// <summary>
            /// EEPROM範囲外エラー（存在しないEEPROMアドレスを指定された）
            /// </summary>
            [EnumAttribute("EEPROM範囲外エラー（存在しないEEPROMアドレスを指定された）")]
            CensorSn,

            /// <summary>
            /// ファームウェアアップデート中
            /// </summary>
            [EnumAttribute("ファームウェアアップデート中")]
            BaseRotNo,
        }

        /// <summary>
        /// 終了理由
        /// </summary>
        public enum EndReasons
        {
            /// <summary>
            /// Ok is 0 and the default, so an end reason that is never filled in reads as a normal
            /// end.
            /// </summary>
            [EnumAttribute("正常終了")]
            Ok = 0,
            /// <summary>
            /// Off is 1 and Error is 2.
            /// </summary>
            [EnumAttribute("電源オフ操作による強制終了")]
            Off = 1,
            [EnumAttribute("復旧不能なエラーによる強制終了")]
            Error = 2,
            /// <summary>
            /// forced (3) is the only member spelled in lowercase. Enum.Parse with "Forced" and no
            /// ignoreCase flag does not find it.
            /// </summary>
            [EnumAttribute("電池抜去による強制終了")]
            forced = 3,
        }

        /// <summary>
        /// 日常点検レポートの作成フィルター
        /// </summary>
        public enum FilterType
        {
            /// <summary>
            /// Values have two digits. The tens digit picks the record set (1 for the DailyLast
            /// members, 2 for the All members) and the units digit picks the result filter (1 both,
            /// 2 OK only, 3 NG only). For example, AllNgReport is 23: tens 2, units 3.
            /// </summary>
            [EnumAttribute("「最終」＋「○と×」")]
            DailyLastAllReport = 11,
            /// <summary>
            /// Both parts can be split with / 10 and % 10: DailyLastOkReport is 12, and 12 / 10 = 1
            /// while 12 % 10 = 2.
            /// </summary>
            [EnumAttribute("「最終」＋「○」")]
            DailyLastOkReport = 12,
            [EnumAttribute("「最終」＋「×」")]
            DailyLastNgReport = 13,
            /// <summary>
            /// AllReport (21) begins the second set. No member is 0, so default(FilterType) is none
            /// of the six filters.
            /// </summary>
            [EnumAttribute("「全て」＋「○と×」")]
            AllReport = 21,
            [EnumAttribute("「全て」＋「○」")]
            AllOkReport = 22,
            [EnumAttribute("「全て」＋「×」")]
            AllNgReport = 23
        }

        /// <summary>
        /// 表示モード切替種別
        /// </summary>
        public enum FixedIconVOLs
        {
            /// <summary>
            /// LEL/VOL自動表示切替モード
            /// </summary>
            [EnumAttribute("自動切換モード")]
            Auto,
            /// <summary>
            /// LEL/VOL固定モード
            /// </summary>
            [EnumAttribute("VOL固定モード")]
            Fix,
        }

        /// <summary>
        /// フォームの処理結果を返す
        /// </summary>
        public enum FrmResults
        {
            /// <summary>
            /// None is 0 and the default, so a form that never sets a result reports None rather
            /// than Cancel.
            /// </summary>
            None,
            /// <summary>
            /// Ok is 1 and No is 2, in declaration order.
            /// </summary>
            Ok,
            No,
            /// <summary>
            /// Cancel is 3, the last member. A result left at its default is None, not Cancel.
            /// </summary>
            Cancel,
        }

        /// <summary>
        /// ガス検知器の機種
        /// </summary>
        public enum GasDetectorModel : long
        {
            /// <summary>
            /// The enum is backed by long because these codes exceed the int range, so a 32-bit
            /// field cannot hold them. All declared values are distinct, but labels repeat: the
            /// five XP702IIIaiB members share one label, so a label maps to several members while
            /// each member maps to one label.
            /// </summary>
            [EnumAttribute("XP-702Ⅲai-B")]
            XP702IIIaiB_1 = 1873497444986126337,
            [EnumAttribute("XP-702Ⅲai-B")]
            XP702IIIaiB_2 = 1801439850948198401,
            [EnumAttribute("XP-702Ⅲai-B")]
            XP702IIIaiB_3 = 1729382256910270465,
            [EnumAttribute("XP-702Ⅲai-B")]
            XP702IIIaiB_4 = 1801439850948198402,
            /// <summary>
            /// XP702IIIaiBo is one above XP702IIIaiB_1 and one below XP702IIIaiB_5, yet carries its
            /// own label, so neighbouring values do not imply the same label.
            /// </summary>
            [EnumAttribute("XP-702Ⅲai-Bo")]
            XP702IIIaiBo = 1873497444986126338,
            [EnumAttribute("XP-702Ⅲai-B")]
            XP702IIIaiB_5 = 1873497444986126339,

            /// <summary>
            /// The XP-702Ⅲai-A label sits on eight members with scattered values. XP702IIIaiA_2
            /// lies between members of other labels, so no single numeric range holds only this
            /// family, and a family check has to list the members or compare labels.
            /// </summary>
            [EnumAttribute("XP-702Ⅲai-A")]
            XP702IIIaiA_8 = 2161727825449582593,
            [EnumAttribute("XP-702Ⅲai-A")]
            XP702IIIaiA_1 = 2233785419504287745,
            [EnumAttribute("XP-702Ⅲai-A")]
            XP702IIIaiA_2 = 1729382256910270466,
            [EnumAttribute("XP-702Ⅲai-A")]
            XP702IIIaiA_3 = 2233785419504287746,
            [EnumAttribute("XP-702Ⅲai-A")]
            XP702IIIaiA_4 = 2233785419504287747,
            [EnumAttribute("XP-702Ⅲai-A")]
            XP702IIIaiA_7 = 2233785419504287749,
            /// <summary>
            /// XP702IIIaiAo lies in value between XP702IIIaiA_4 and XP702IIIaiA_7, but its label
            /// differs from theirs.
            /// </summary>
            [EnumAttribute("XP-702Ⅲai-Ao")]
            XP702IIIaiAo = 2233785419504287748,
            [EnumAttribute("XP-702Ⅲai-A")]
            XP702IIIaiA_5 = 2233785423782477827,
            [EnumAttribute("XP-702Ⅲai-A")]
            XP702IIIaiA_6 = 1801439850948198403,

            /// <summary>
            /// TGPD7ai is one above XP702IIIaiF_1 in value and carries a label unlike the F family.
            /// </summary>
            [EnumAttribute("XP-702Ⅲai-F")]
            XP702IIIaiF_1 = 2197756622502100993,
            [EnumAttribute("TGPD-7ai")]
            TGPD7ai = 2197756622502100994,
            [EnumAttribute("XP-702Ⅲai-F")]
            XP702IIIaiF_2 = 2053641430131277825,
            [EnumAttribute("XP-702Ⅲai-F")]
            XP702IIIaiF_3 = 2197756622502100995,
            [EnumAttribute("XP-702Ⅲai-F")]
            XP702IIIaiF_4 = 2125699032759140353,

            /// <summary>
            /// The F(S) label is on four members and F(ST) on one more. A StartsWith test on
            /// "XP-702Ⅲai-F" matches the F, F(S) and F(ST) labels alike.
            /// </summary>
            [EnumAttribute("XP-702Ⅲai-F(S)")]
            XP702IIIaiFS_1 = 2197756622502100996,
            [EnumAttribute("XP-702Ⅲai-F(S)")]
            XP702IIIaiFS_2 = 2197756622502100997,
            [EnumAttribute("XP-702Ⅲai-F(S)")]
            XP702IIIaiFS_3 = 2125699032759140354,
            [EnumAttribute("XP-702Ⅲai-F(S)")]
            XP702IIIaiFS_4 = 2053641430131277826,

            [EnumAttribute("XP-702Ⅲai-F(ST)")]
            XP702IIIaiFST = 2053641430131277827,

            /// <summary>
            /// XP702IIIaiF_5 is declared after the F(S) and F(ST) members. Declaration order here
            /// follows neither value nor label, and Enum.GetValues returns the members sorted by
            /// value, not in the written order.
            /// </summary>
            [EnumAttribute("XP-702Ⅲai-F")]
            XP702IIIaiF_5 = 2197756622502100998,

            /// <summary>
            /// XP703DIIIai is one above XP702IIIaiA_2 and two above XP702IIIaiB_3, with a label of
            /// its own.
            /// </summary>
            [EnumAttribute("XP-703DⅢai")]
            XP703DIIIai = 1729382256910270467,

            [EnumAttribute("XP-704Ⅲai")]
            XP704IIIai = 1765411053929234433,

            /// <summary>
            /// XP707IIIai is the smallest non-zero code in the enum.
            /// </summary>
            [EnumAttribute("XP-707Ⅲai")]
            XP707IIIai = 720575940379279361,

            /// <summary>
            /// XP333IIIai is the second-smallest non-zero code.
            /// </summary>
            [EnumAttribute("XP-333Ⅲai")]
            XP333IIIai = 1161928703861587969,

            /// <summary>
            /// The two XP-380 members share a label, and XP380IIIai_1 holds the larger of their two
            /// values.
            /// </summary>
            [EnumAttribute("XP-380Ⅲai")]
            XP380IIIai_1 = 2449958197289549825,
            [EnumAttribute("XP-380Ⅲai")]
            XP380IIIai_2 = 2377900603251621889,

            /// <summary>
            /// This is the only model code above the other families' range, so ordering or
            /// bucketing by numeric value does not group it with them.
            /// </summary>
            [EnumAttribute("XP-304Ⅲai")]
            XP304idIIai = 4613937818241073153,
            /// <summary>
            /// NULL (0) is the default(GasDetectorModel). An unset field or a zero code read from a
            /// device lands here rather than on a model.
            /// </summary>
            [EnumAttribute("NULL")]
            NULL = 0,
        }

        /// <summary>
        /// ガスの種類（頻繁に使用される数値のみ列記）
        /// </summary>
        public enum GasKindIds
        {
            /// <summary>
            /// GasError is -9 and Null is 0. After them the gas ids run from 1 to 24 without gaps.
            /// </summary>
            [EnumAttribute("ガス種 Error")]
            GasError = -9,
            [EnumAttribute("未使用")]
            Null = 0,

            /// <summary>
            /// These ids are not the same numbers as GasKinds, though many names match. GasCO is 9
            /// here and 5 there, so casting GasKindIds.GasCO to GasKinds gives GasL1, and
            /// conversion between the two has to go by name or label.
            /// </summary>
            [EnumAttribute("CH4")]
            GasCH4 = 1,
            [EnumAttribute("LPG")]
            GasLPG = 2,
            /// <summary>
            /// GasiC4H10 is 3 here and 2 in GasKinds; Gas13A (below) is 4 here and 7 there.
            /// </summary>
            [EnumAttribute("i-C4H10")]
            GasiC4H10 = 3,
            [EnumAttribute("13A")]
            Gas13A = 4,
            [EnumAttribute("FLON")]
            GasFLON = 5,
            [EnumAttribute("FRN")]
            GasFRN = 6,
            [EnumAttribute("ETC")]
            GasETC = 7,
            [EnumAttribute("C4H10")]
            GasC4H10 = 8,
            /// <summary>
            /// GasCO (9) and GasCOHigh (10) are adjacent, and GasCOHigh's label extends "CO".
            /// </summary>
            [EnumAttribute("CO")]
            GasCO = 9,
            [EnumAttribute("CO高濃度")]
            GasCOHigh = 10,
            [EnumAttribute("H2S")]
            GasH2S = 11,
            [EnumAttribute("O2")]
            GasO2 = 12,
            [EnumAttribute("CO2")]
            GasCO2 = 13,
            [EnumAttribute("AR")]
            GasAR = 14,
            [EnumAttribute("CH2CL2")]
            GasCH2CL2 = 15,
            [EnumAttribute("HCFC")]
            GasHCFC = 16,
            [EnumAttribute("HFC")]
            GasHFC = 17,
            [EnumAttribute("SF6")]
            GasSF6 = 18,
            [EnumAttribute("N2O")]
            GasN2O = 19,
            [EnumAttribute("C2H5OH")]
            GasC2H5OH = 20,
            [EnumAttribute("12A")]
            Gas12A = 21,
            [EnumAttribute("LNG")]
            GasLNG = 22,
            [EnumAttribute("CNG")]
            GasCNG = 23,
            /// <summary>
            /// GasH2 (24) is the highest id. Every member above sets its value, so an id appended
            /// without one would take 25.
            /// </summary>
            [EnumAttribute("H2")]
            GasH2 = 24,
        }
        /// <summary>
        /// ガス種 頻繁に使用される数値のみ
        /// </summary>
        public enum GasKinds
        {
            /// <summary>
            /// These use the same -9 and 0 sentinels as GasKindIds, so only these two values keep
            /// their meaning under a cast between the enums.
            /// </summary>
            [EnumAttribute("ガス種 Error")]
            GasError = -9,
            [EnumAttribute("未使用")]
            Null = 0,

            /// <summary>
            /// GasCH4 (1) and GasCH4_2 (13) share the label "CH4". A lookup from that label finds
            /// two members, while each value still has a single name.
            /// </summary>
            [EnumAttribute("CH4")]
            GasCH4 = 1,
            [EnumAttribute("i-C4H10")]
            GasiC4H10 = 2,
            [EnumAttribute("FLON")]
            GasFLON = 3,
            [EnumAttribute("12A")]
            Gas12A = 4,
            [EnumAttribute("CO")]
            GasCO = 5,
            [EnumAttribute("CO高")]
            GasCOHigh = 6,
            [EnumAttribute("13A")]
            Gas13A = 7,
            [EnumAttribute("5C")]
            Gas5C = 8,
            [EnumAttribute("L1")]
            GasL1 = 9,
            [EnumAttribute("L2")]
            GasL2 = 10,
            [EnumAttribute("L3")]
            GasL3 = 11,
            [EnumAttribute("CNG")]
            GasCNG = 12,
            /// <summary>
            /// GasCH4_2 sits at 13, between GasCNG (12) and GasLNG (14).
            /// </summary>
            [EnumAttribute("CH4")]
            GasCH4_2 = 13,
            [EnumAttribute("LNG")]
            GasLNG = 14,
            [EnumAttribute("R407C")]
            GasR407C = 15,
            [EnumAttribute("R407A")]
            GasR407A = 16,
            /// <summary>
            /// GasH2 is 17 here, not 24 as in GasKindIds.
            /// </summary>
            [EnumAttribute("H2")]
            GasH2 = 17,
            [EnumAttribute("R410A")]
            GasR410A = 18,
            [EnumAttribute("O2")]
            GasO2 = 19,
            /// <summary>
            /// GasH2S (20) is the highest value. GasO2 and GasH2S are 19 and 20 here but 12 and 11
            /// in GasKindIds, so their order is reversed between the two enums.
            /// </summary>
            [EnumAttribute("H2S")]
            GasH2S = 20,
        }

        /// <summary>
        /// 識別結果(XP-702ⅢaI-B,XP-702ⅢAi-A接続用）
        /// </summary>
        public enum IdentificationResults
        {
            /// <summary>
            /// Indistinguishable (0) is the default, so a result that is never filled in reads as
            /// "cannot identify" rather than "not yet identified", which is Unidentified at 5.
            /// </summary>
            [EnumAttribute("識別不能")]
            Indistinguishable = 0,
            /// <summary>
            /// GasCH4 shares value 1 with Exist at the end of the enum. The two are equal under ==,
            /// and a switch cannot list both as separate cases.
            /// </summary>
            [EnumAttribute("メタン")]
            GasCH4 = 1,
            [EnumAttribute("13A")]
            Gas13A = 2,
            [EnumAttribute("13A又はその他")]
            OtherOr13A = 3,
            /// <summary>
            /// OtherOr13A (3) and OtherOrLPG (4) fall between the definite results and the pending
            /// ones at 5 and 6.
            /// </summary>
            [EnumAttribute("LPG又はその他")]
            OtherOrLPG = 4,
            [EnumAttribute("未識別")]
            Unidentified = 5,
            /// <summary>
            /// Identifying (6) is the highest value. Exist, declared after it, does not extend the
            /// range because it reuses 1.
            /// </summary>
            [EnumAttribute("識別中")]
            Identifying = 6,
            /// <summary>
            /// 識別結果ビットあり（Data304.IdentificationResultAll の各要素の値）
            /// </summary>
            Exist = 1,
        }
        /// <summary>
        /// 警報レベル警(XP-702ⅢaI-B,XP-702ⅢAi-A接続用）      
        /// </summary>
        public enum JudgeInfos
        {
            /// <summary>
            /// Caution is 0 and therefore the default.
            /// </summary>
            [EnumAttribute("注意")]
            Caution = 0,
            /// <summary>
            /// The levels rise with the value, Caution 0, Danger 1, Ban 2, so a "&gt;= Danger" test
            /// catches both Danger and Ban.
            /// </summary>
            [EnumAttribute("危険")]
            Danger = 1,
            [EnumAttribute("禁止")]
            Ban = 2,
        }

        /// <summary>
        /// kmzファイルのレイヤー名
        /// </summary>
        public enum KmlLine707
        {
            /// <summary>
            /// The layers are ordered S, L, H to match Range707, followed by Over4.
            /// </summary>
            RangeS,
            /// <summary>
            /// RangeL is 1, RangeH 2 and Over4 3. A Range707 cast to KmlLine707 lands on the same
            /// layer, e.g. Range707.H (2) gives RangeH, while Over4 has no Range707 counterpart.
            /// </summary>
            RangeL,
            RangeH,
            Over4
        }

        /// <summary>
        /// Off and On are 0 and 1, so a bool converted to 0 or 1 maps onto them directly.
        /// </summary>
        public enum LampStatus
        {
            [EnumAttribute("消灯")]
            Off = 0,
            /// <summary>
            /// On is 1, and its label describes a blinking lamp rather than a steadily lit one.
            /// </summary>
            [EnumAttribute("点滅")]
            On = 1,
        }

        /// <summary>
        /// ログ種別
        /// </summary>
        public enum LogKinds
        {
            /// <summary>
            /// Values start at 1 and no member is 0, so default(LogKinds) names no kind.
            /// </summary>
            [EnumAttribute("通常ログ")]
            LogNormal = 1,
            [EnumAttribute("通常ログ(マイフォルダ)")]
            LogFolder = 2,
            /// <summary>
            /// LogBLE (3) is the last kind.
            /// </summary>
            [EnumAttribute("BLEログバックアップ")]
            LogBLE = 3,
        }

        /// <summary>
        /// 送信メールの種類
        /// </summary>
        public enum MailKind
        {
            /// <summary>
            /// MeasureList is 0 and therefore the default mail kind, followed by MeasureRaw 1 and
            /// Report 2.
            /// </summary>
            [EnumAttribute("測定データ一覧")]
            MeasureList = 0,
            [EnumAttribute("計測生データ")]
            MeasureRaw = 1,
            [EnumAttribute("報告書")]
            Report = 2,
        }

        /// <summary>
        /// 製造年表示モード
        /// </summary>
        public enum ManufacturingDates
        {
            /// <summary>
            /// NotShow is 0 and therefore the default. The other members follow in date order.
            /// </summary>
            [EnumAttribute("表示無")]
            NotShow,
            /// <summary>
            /// After NotShow, H2003 through H2307 take 1 to 4 in order, e.g. H2306 is 3.
            /// </summary>
            [EnumAttribute("～H20.3")]
            H2003,
            [EnumAttribute("H20.4～")]
            H2004,
            [EnumAttribute("～H23.6")]
            H2306,
            [EnumAttribute("H23.7～")]
            H2307
        }

        /// <summary>
        /// None (0) hides the map and is the default. Simple, Complex and Popup take 1, 2 and 3 by
        /// position.
        /// </summary>
        public enum MapSelectMode
        {
            /// <summary>
            /// マップ非表示
            /// </summary>
            None,

            /// <summary>
            /// シンプルマップ：緯度経度のみ表示（目的地設定用）
            /// </summary>
            Simple,

            /// <summary>
            /// コンプレックスマップ：地点名称・周囲マップを表示（通常時）
            /// </summary>
            Complex,

            /// <summary>
            /// ポップアップ用:周辺地図＋ロギングデータ表示
            /// </summary>
            Popup
        }

        /// <summary>
        /// マップサイズ  
        /// </summary>
        public enum MapSize
        {
            /// <summary>
            /// Small 0, Normal 1 and Big 2 rise with size, so "&gt; Normal" picks Big alone. Small
            /// is the default.
            /// </summary>
            Small,
            Normal,
            Big
        }

        /// <summary>
        /// 測定値モード XP-333で使用
        /// </summary>
        public enum MeasurementModes
        {
            /// <summary>
            /// Peek is labelled "Peak". Peek is 0 here, while PointKinds puts Peak at 1, so the
            /// numbers do not carry over between the two.
            /// </summary>
            [EnumAttribute("Peak")]
            Peek = 0,
            /// <summary>
            /// Average is 1 here, while PointKinds.Average is 0, so a cast from
            /// MeasurementModes.Average to PointKinds gives Peak.
            /// </summary>
            [EnumAttribute("Average")]
            Average = 1,
        }

        /// <summary>
        /// Average is 0 and Peak is 1, the reverse of MeasurementModes.
        /// </summary>
        public enum PointKinds
        {
            /// <summary>
            /// Average is 0 and therefore the default point kind.
            /// </summary>
            [EnumAttribute("平均値")]
            Average = 0,
            [EnumAttribute("ピーク")]
            Peak = 1,
        }

        /// <summary>
        /// kmzファイルのレイヤー名
        /// </summary>
        public enum Range707
        {
            /// <summary>
            /// S is 0, L is 1 and H is 2 in declaration order. KmlLine707 keeps the same numbers
            /// for its first three layers.
            /// </summary>
            S,
            L,
            H
        }

        /// <summary>
        /// 測定データ読込時・ログ書込時のレコード削除モード
        /// </summary>
        public enum ReadDataDelModes
        {
            /// <summary>
            /// AutoDel is 0 and therefore the default.
            /// </summary>
            AutoDel, CheckUser
        }

        /// <summary>
        /// 要求の種別
        /// </summary>
        public enum RequestForm
        {
            /// <summary>
            /// Values start at 1, so default(RequestForm) is 0 and matches none of the three
            /// sources.
            /// </summary>
            [EnumAttribute("Xai STATIONからのリクエスト")]
            RequestFromXaiStation = 1,
            [EnumAttribute("Xai CONNECTからのリクエスト")]
            RequestReportFromXaiConnect = 2,
            /// <summary>
            /// RequestReportFromXaiConnect (2) and RequestLedgerFromXaiConnect (3) name the same
            /// sender in their labels and differ only in what is requested.
            /// </summary>
            [EnumAttribute("Xai CONNECTからの台帳リクエスト")]
            RequestLedgerFromXaiConnect = 3,
        }

        /// <summary>
        /// リクエストの種類
        /// </summary>
        public enum RequestType
        {
            /// <summary>
            /// RequestType also starts at 1, so its default, 0, is none of the three request types.
            /// </summary>
            [EnumAttribute("定期送信設定")]
            SettingRegularTrans = 1,
            [EnumAttribute("定期送信解除")]
            ReleaseRegularTrans = 2,
            [EnumAttribute("即時要求リクエスト")]
            RequestImmediate = 3,
        }

        /// <summary>
        /// 処理結果
        /// </summary>
        public enum Results
        {
            /// <summary>
            /// ERROR (-9) and NULL (-1) are the two sentinels below OK, so a "&lt; OK" test catches
            /// both.
            /// </summary>
            [EnumAttribute("ERROR:該当コードなし")]
            ERROR = -9,
            [EnumAttribute("-------")]
            NULL = -1,
            [EnumAttribute("合格")]
            OK = 0,
            /// <summary>
            /// NG1 to NG4 have no explicit value and take 1 to 4 by counting on from OK = 0. NG5 is
            /// set to 5, where it would fall anyway, so reordering NG1 to NG4 renumbers them
            /// without moving NG5.
            /// </summary>
            [EnumAttribute("不合格（流量再調整必要）")]
            NG1,
            [EnumAttribute("不合格（ガス１再調整必要）")]
            NG2,
            [EnumAttribute("不合格（ガス２再調整必要）")]
            NG3,
            [EnumAttribute("不合格（その他）")]
            NG4,
            [EnumAttribute("不合格（タイムアウト中断）")]
            NG5 = 5,

            /// <summary>
            /// From here each block of six follows one pattern: base value is a pass, +1 flow, +2
            /// gas 1, +3 gas 2, +4 other, +5 timeout. Calibration uses 6 to 11, which shares tens
            /// digit 0 with the general codes 0 to 5, so value / 10 does not separate the two
            /// blocks.
            /// </summary>
            [EnumAttribute("校正合格")]
            OK6 = 6,
            [EnumAttribute("校正不合格（流量再調整必要）")]
            NG7 = 7,
            [EnumAttribute("校正不合格（ガス1再調整必要）")]
            NG8 = 8,
            [EnumAttribute("校正不合格（ガス2再調整必要）")]
            NG9 = 9,

            [EnumAttribute("校正不合格（その他）")]
            NG10 = 10,
            [EnumAttribute("校正がタイムアウトエラーにより中断")]
            NG11 = 11,
            /// <summary>
            /// Daily-inspection codes 20 to 25 follow the same offsets, e.g. NG23 = 20 + 3, a gas 2
            /// readjustment.
            /// </summary>
            [EnumAttribute("日常点検合格")]
            OK20 = 20,
            [EnumAttribute("日常点検不合格（流量再調整必要）")]
            NG21 = 21,
            [EnumAttribute("日常点検不合格（ガス1再調整必要）")]
            NG22 = 22,
            [EnumAttribute("日常点検不合格（ガス2再調整必要）")]
            NG23 = 23,
            [EnumAttribute("日常点検不合格（その他）")]
            NG24 = 24,
            [EnumAttribute("日常点検がタイムアウトエラーにより中断")]
            NG25 = 25,
            /// <summary>
            /// Span-calibration codes use 30 to 35, e.g. NG35 = 30 + 5, stopped by a timeout.
            /// </summary>
            [EnumAttribute("校正（スパン調整）合格")]
            OK30 = 30,
            [EnumAttribute("校正（スパン調整）不合格（流量最調整必要）")]
            NG31 = 31,
            [EnumAttribute("校正（スパン調整）不合格（ガス1再調整必要）")]
            NG32 = 32,
            [EnumAttribute("校正（スパン調整）不合格（ガス2再調整必要）")]
            NG33 = 33,
            [EnumAttribute("校正（スパン調整）不合格（その他）")]
            NG34 = 34,
            [EnumAttribute("校正（スパン調整）がタイムアウトエラーにより中断")]
            NG35 = 35,
            /// <summary>
            /// Flow-calibration codes use 40 to 45. Here +2 and +3 carry spare labels instead of
            /// gas readjustments, so the offsets keep their positions but not their meaning in this
            /// block.
            /// </summary>
            [EnumAttribute("校正（流量調整）合格")]
            OK40 = 40,
            [EnumAttribute("校正（流量調整）不合格（流量再調整必要）")]
            NG41 = 41,
            [EnumAttribute("校正（流量調整）不合格予備１")]
            NG42 = 42,
            [EnumAttribute("校正（流量調整）不合格予備２")]
            NG43 = 43,
            [EnumAttribute("校正（流量調整）不合格（その他）")]
            NG44 = 44,
            /// <summary>
            /// NG45 is the highest value. No members hold 12 to 19, 26 to 29 or 36 to 39.
            /// </summary>
            [EnumAttribute("校正（流量調整）がタイムアウトエラーにより中断")]
            NG45 = 45,
        }

        /// <summary>
        /// 機種固有設定のデータ格納位置(XP-304用、EEPROM設定415-424：設定302-314)　
        /// </summary>
        public enum Specific304
        {
            /// <summary>
            /// The first three settings take 0 to 2. Display, BacklightLightingMode and
            /// FixedModeVOL take 31 to 33 instead of 3 to 5, the placeholder members fill 4 to 9,
            /// and no member has 3.
            /// </summary>
            [EnumAttribute("バックライト輝度調整")]
            BacklighBrightnessAdjustment = 0,

            [EnumAttribute("グラフ周期設定（測定モード）")]
            GraphCycleSettingMode = 1,

            [EnumAttribute("グラフ周期設定（ログ閲覧画面）")]
            GraphCycleSettingLog = 2,

            /// <summary>
            /// Display is 31, outside the 0-to-9 run that the other members fill.
            /// </summary>
            [EnumAttribute("表示設定")]
            Display = 31,

            [EnumAttribute("バックライト点灯モード設定")]
            BacklightLightingMode = 32,

            /// <summary>
            /// FixedModeVOL is 33, the highest value here.
            /// </summary>
            [EnumAttribute("VOL固定モード設定")]
            FixedModeVOL = 33,

            /// <summary>
            /// Dummy5 is 4. Each placeholder's label number is its value plus one, e.g. Dummy10 is
            /// 9 and is labelled with 10.
            /// </summary>
            [EnumAttribute("仮設定５")]
            Dummy5 = 4,

            [EnumAttribute("仮設定６")]
            Dummy6 = 5,

            [EnumAttribute("仮設定７")]
            Dummy7 = 6,

            [EnumAttribute("仮設定８")]
            Dummy8 = 7,

            [EnumAttribute("仮設定９")]
            Dummy9 = 8,

            /// <summary>
            /// Dummy10 is 9, the last of the ten positions.
            /// </summary>
            [EnumAttribute("仮設定１０")]
            Dummy10 = 9,
        }

        /// <summary>
        /// 機種固有設定のデータ格納位置(XP-333用、EEPROM設定415-424：設定302-314)　
        /// </summary>
        public enum Specific333
        {
            /// <summary>
            /// Values 0 to 9 fill all ten positions in order. Dummy1 (0) and Dummy3 (2) are
            /// labelled as unused yet keep their slots, so LcdBrightness stays at 1 and PeakTime at
            /// 3.
            /// </summary>
            [EnumAttribute("未使用")]
            Dummy1 = 0,	//旧設定※コンパクトタイプの場合は設定無
            [EnumAttribute("バックライト明るさ設定")]
            LcdBrightness = 1,
            [EnumAttribute("未使用")]
            Dummy3 = 2,	//旧設定
            [EnumAttribute("PEAK測定時間設定")]
            PeakTime = 3,
            /// <summary>
            /// AverageTime (4) follows PeakTime (3).
            /// </summary>
            [EnumAttribute("AVERAGE測定時間設定")]
            AverageTime = 4,
            [EnumAttribute("LEDインジケーター ON/OFF")]
            ShowLedIndicator = 5,
            [EnumAttribute("判定モード設定")]
            JudgeMode = 6,
            [EnumAttribute("測定中バックライト点灯設定")]
            MonitoringBacklight = 7,
            [EnumAttribute("測定中警報設定")]
            MonitoringAlarm = 8,
            /// <summary>
            /// MonitoringAlarmThreshold is 9, the last position.
            /// </summary>
            [EnumAttribute("測定中警報濃度設定")]
            MonitoringAlarmThreshold = 9,
        }

        /// <summary>
        /// 機種固有設定のデータ格納位置(XP-702ⅢaI B、XP-702ⅢaI A 用、EEPROM設定415-424：設定302-314)　
        /// </summary>
        public enum Specific702
        {
            /// <summary>
            /// Three settings take 0 to 2 and seven placeholders take 3 to 9. Each placeholder's
            /// label number is its value plus one, e.g. Dummy4 is 3.
            /// </summary>
            [EnumAttribute("警報履歴データロギング間隔（監視時）")]
            LoggingIntervalMonitoring = 0,

            [EnumAttribute("警報履歴データロギング間隔（警報時）")]
            LoggingIntervalAlarm = 1,

            /// <summary>
            /// LoggingStart is 2. The members at 0 and 1 have the same values and labels as in
            /// Specific707, but position 2 holds a different setting there.
            /// </summary>
            [EnumAttribute("警報履歴データ書き込み開始")]
            LoggingStart = 2,

            [EnumAttribute("仮設定４")]
            Dummy4 = 3,

            [EnumAttribute("仮設定５")]
            Dummy5 = 4,

            [EnumAttribute("仮設定６")]
            Dummy6 = 5,

            [EnumAttribute("仮設定７")]
            Dummy7 = 6,

            [EnumAttribute("仮設定８")]
            Dummy8 = 7,

            [EnumAttribute("仮設定９")]
            Dummy9 = 8,

            /// <summary>
            /// Dummy10 is 9, the last position.
            /// </summary>
            [EnumAttribute("仮設定１０")]
            Dummy10 = 9,
        }

        /// <summary>
        /// 機種固有設定のデータ格納位置(XP-707用、EEPROM設定415-424：設定302-314)　
        /// </summary>
        public enum Specific707
        {
            /// <summary>
            /// LoggingIntervalMonitoring (0) and LoggingIntervalAlarm (1) match Specific702 in both
            /// value and label.
            /// </summary>
            [EnumAttribute("警報履歴データロギング間隔（監視時）")]
            LoggingIntervalMonitoring = 0,

            [EnumAttribute("警報履歴データロギング間隔（警報時）")]
            LoggingIntervalAlarm = 1,

            [EnumAttribute("警報履歴データ書き込み先指定")]
            LoggingDestination = 2,

            /// <summary>
            /// OverSpeedErrorFlg (3) and OverSpeedErrorFlg2 (31) share one label, so a lookup from
            /// that label is ambiguous. Only 3 lies in the 0-to-9 run.
            /// </summary>
            [EnumAttribute("速度超過エラーON/OFF")]
            OverSpeedErrorFlg = 3,

            [EnumAttribute("速度超過エラーON/OFF")]
            OverSpeedErrorFlg2 = 31,

            /// <summary>
            /// SensorSpeedErrorFlg is 32, which, like 31, lies outside 0 to 9.
            /// </summary>
            [EnumAttribute("速度センサエラー検出ON/OFF")]
            SensorSpeedErrorFlg = 32,

            /// <summary>
            /// ShowLcd resumes at 4, and the rest run to 9 in order, so every position from 0 to 9
            /// has a member, plus the two at 31 and 32.
            /// </summary>
            [EnumAttribute("LCD表示設定")]
            ShowLcd = 4,

            [EnumAttribute("Ｓレンジ警報閾値設定")]
            SrangeAlarmThreshold = 5,

            [EnumAttribute("ブザー設定")]
            Buzzer = 6,

            [EnumAttribute("GPSログ機能")]
            GpsLogFlg = 7,

            [EnumAttribute("速度ログON/OFF")]
            SpeedLogFlg = 8,

            /// <summary>
            /// RestModeFlg is 9, and its label matches its name.
            /// </summary>
            [EnumAttribute("RestMode")]
            RestModeFlg = 9,
        }

        /// <summary>
        /// 接続先装置種別記号
        /// </summary>
        public enum TargetDeviceNotations
        {
            /// <summary>
            /// Code000 is 0 and the default. Each member's value equals the number in its name,
            /// e.g. Code007 is 7.
            /// </summary>
            [EnumAttribute("表記無")]
            Code000 = 0,
            [EnumAttribute("開放式ガス瞬間湯沸器")]
            Code001 = 1,
            [EnumAttribute("半密閉式湯沸器・風呂釜(CF)")]
            Code002 = 2,
            [EnumAttribute("半密閉式湯沸器・風呂釜(FE)")]
            Code003 = 3,
            [EnumAttribute("半密閉式湯沸器・風呂釜(FEバブラあり)")]
            Code004 = 4,
            [EnumAttribute("半密閉式湯沸器・風呂釜(FEバブラなし)")]
            Code005 = 5,
            [EnumAttribute("密閉式湯沸器・風呂釜(BF)")]
            Code006 = 6,
            [EnumAttribute("密閉式湯沸器・風呂釜(FF)")]
            Code007 = 7,
            [EnumAttribute("密閉式湯沸器・温水暖房付(FF)")]
            Code008 = 8,
            [EnumAttribute("屋外式湯沸器/風呂釜(RF)")]
            Code009 = 9,
            [EnumAttribute("GHP/マイクロコージェネ/吸収式")]
            Code010 = 10,
            [EnumAttribute("ガスストーブ/家庭用コンロ")]
            Code011 = 11,
            [EnumAttribute("ファンヒーター")]
            Code012 = 12,
            [EnumAttribute("衣類乾燥機")]
            Code013 = 13,
            [EnumAttribute("業務用調理機器（燃焼室）")]
            Code014 = 14,
            /// <summary>
            /// Explicit values let 250 and above be set apart from the contiguous 0 to 15 range.
            /// </summary>
            [EnumAttribute("業務用調理機器（開放型）")]
            Code015 = 15,
            /// <summary>
            /// Code250 and Code251 are the two custom entries. No member holds 252, and the largest
            /// value, 253, fits in a byte.
            /// </summary>
            [EnumAttribute("カスタム１")]
            Code250 = 250,
            [EnumAttribute("カスタム２")]
            Code251 = 251,
            /// <summary>
            /// Code253's label is the common leading part of the labels of Code014 and Code015.
            /// </summary>
            [EnumAttribute("業務用調理機器")]
            Code253 = 253,
        }

        /// <summary>
        /// 不完全燃焼防止機能コード
        /// </summary>
        public enum WithPreventionFunctions
        {
            /// <summary>
            /// NotShow is 0 and therefore the default.
            /// </summary>
            [EnumAttribute("表示無")]
            NotShow,
            /// <summary>
            /// No is 1 and Yes is 2, so a bool cast to int does not map onto them: true (1) would
            /// give No.
            /// </summary>
            [EnumAttribute("不完全燃焼防止機能：無")]
            No,
            /// <summary>
            /// Yes (2) is the highest value.
            /// </summary>
            [EnumAttribute("不完全燃焼防止機能：有")]
            Yes
        }

        /// <summary>
        /// XMLファイルのZIP状態
        /// </summary>
        public enum XmlZipModes
        {
            /// <summary>
            /// None is 0 and therefore the default.
            /// </summary>
            None,
            /// <summary>
            /// Zip is 1, the only alternative to the default.
            /// </summary>
            Zip
        }


        #region 報告書・アーカイブ

        /// <summary>
        /// 報告書編集画面のメッセージID
        /// </summary>
        public static class DeteilMessage
        {
            /// <summary>
            /// The constant names and the string values are separate codes. Callers refer to the
            /// constant, so renaming one changes call sites, while editing a string changes the
            /// message ID that is passed on.
            /// </summary>
            public const string E0024 = "REPORTEDIT_ARCHIVENOTSAVED_W01_1";    // 報告書が保存されていません（アーカイブ）
            /// <summary>
            /// The confirmation, notice and warning IDs each end in a shared suffix, and the
            /// leading letters of the constant names (C, I, E) group them the same way.
            /// </summary>
            public const string C0013 = "REPORTEDIT_ARCHIVECONFIRM_Q01_4";     // アーカイブに移動してよろしいですか
            public const string I0015 = "REPORTEDIT_ARCHIVED_I01_1";           // アーカイブに移動しました
            /// <summary>
            /// E0025 and C0007 pair with the delete flow as E0024 and C0013 pair with the archive
            /// flow. The numbers in the constant names do not line up between the two pairs.
            /// </summary>
            public const string E0025 = "REPORTEDIT_DELETENOTSAVED_W01_1";     // 報告書が保存されていません（削除）
            public const string C0007 = "REPORTEDIT_DELETECONFIRM_Q01_4";      // 報告書を削除してよろしいですか
            /// <summary>
            /// I0005 completes the delete trio, as I0015 completes the archive trio.
            /// </summary>
            public const string I0005 = "REPORTEDIT_DELETED_I01_1";            // 報告書を削除しました
        }

        /// <summary>
        /// 地図HTMLの種類（文字は出力するHTMLファイル名）
        /// </summary>
        public enum MapType
        {
            /// <summary>
            /// ArchiveMeasureList is 0 and the only member. Its label, not its name, holds the file
            /// name, so changing the label changes the name of the HTML file.
            /// </summary>
            [EnumAttribute("index.html")]
            ArchiveMeasureList,
        }

        /// <summary>
        /// 画面部品の表示文字
        /// </summary>
        public enum ControlInfoType
        {
            /// <summary>
            /// MapIdPre is 0 and the only member. Its label, not the member name, is the text shown
            /// on the control.
            /// </summary>
            [EnumAttribute("No.")]
            MapIdPre,
        }

        #endregion
    }
}
