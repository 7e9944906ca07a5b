/*
 * Holds the measurement start date-time pattern: 24-hour clock with seconds, slash-separated date.
 */
namespace PeltaLio.XaiConnect.MainFunc.Class {

    /// <summary>
    /// 日時の書式
    /// </summary>
    public class CommonFormatter {

        public const string FormatString_DateTime0 = "yyyy/MM/dd HH:mm:ss";    // 測定開始日時の書式
    }
}
