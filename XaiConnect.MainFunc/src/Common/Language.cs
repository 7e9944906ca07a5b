/*
 * Holds the name string that identifies the report edit screen.
 */
namespace PeltaLio.XaiConnect.MainFunc.Class.Library.ApplicationDispatcher {

    /// <summary>
    /// 画面名
    /// </summary>
    public class Language {

        public const string ReportEdit = "ReportEdit";    // 報告書編集画面
    }
}
