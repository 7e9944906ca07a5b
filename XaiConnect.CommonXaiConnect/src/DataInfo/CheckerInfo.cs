/*
 * Holds the status read from a checker: its data type, a version string where VersionError marks
 * the error case, a boot version, and a battery level with an OK/Error flag. It has no XML
 * attributes and no logic of its own.
 */
using System;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo
{
    public class CheckerInfo
    {
        public const string VersionError = "0";

        public enum BatteryPowerErrorFlg
        {
            OK = 0,
            Error = 1,
        }

        /// <summary>チェッカー種別</summary>
        public CommonEnum.DataTypes Type { get; set; }
        /// <summary>バージョン0例外あり</summary>
        public string Version { get; set; }
        public string BootVersion { get; set; }
        public int BatteryPower { get; set; }
        public BatteryPowerErrorFlg BatteryPowerError { get; set; }
    }
}
