/*
 * Holds the pattern for printing measurement start times on report edit screens: 24-hour clock
 * with seconds.
 */
namespace PeltaLio.XaiConnect.MainFunc.Class.CommonProcess {

    /// <summary>
    /// 報告書編集画面共通の書式
    /// </summary>
    public class CommonProcess {

        public const string FORMAT_DATE_TIME_OUT = "yyyy/MM/dd HH:mm:ss";    // 測定開始日時の書式
    }
}
