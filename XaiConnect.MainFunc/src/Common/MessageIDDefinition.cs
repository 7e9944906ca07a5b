/*
 * Holds the message ID strings for the report edit screen's messages, with the meaning of each
 * noted beside it.
 */
namespace PeltaLio.XaiConnect.MainFunc.Class {

    /// <summary>
    /// 報告書編集（702）画面のメッセージID
    /// </summary>
    public class MessageIDDefinition {

        /// <summary>
        /// Numbers repeat across kinds: 306 and 309 each appear twice, so the letter after MI_ is
        /// what keeps the names apart.
        /// </summary>
        public const string MI_E_ID_306 = "REPORTEDIT_MEASUREMISSING_W01_1";    // 読み込めない測定データがありました
        public const string MI_E_ID_319 = "REPORTEDIT_PDFCOPY_E01_1";           // PDFファイルの保存に失敗しました
        public const string MI_I_ID_302 = "REPORTEDIT_PDFSAVED_I01_1";          // PDFファイルを保存しました
        /// <summary>
        /// Every Q constant here holds an ID ending in _4, and every other one ends in _1.
        /// </summary>
        public const string MI_Q_ID_306 = "REPORTEDIT_SAVECONFIRM_Q01_4";       // 報告書を保存してよろしいですか
        public const string MI_I_ID_307 = "REPORTEDIT_SAVED_I01_1";             // 報告書を保存しました
        public const string MI_Q_ID_308 = "REPORTEDIT_BACKCONFIRM_Q01_4";       // 編集内容を破棄して戻りますか
        public const string MI_E_ID_309 = "REPORTEDIT_RELEASELAST_W01_1";       // 最後の測定データは解除できません
        public const string MI_Q_ID_309 = "REPORTEDIT_RELEASECONFIRM_Q01_4";    // 測定データを解除してよろしいですか
        public const string MI_I_ID_303 = "REPORTEDIT_RELEASED_I01_1";          // 測定データを解除しました
    }
}
