namespace AppResources {

    /// <summary>
    /// Keys of the screens' resources: message ids, texts and style names, each returned by a method.
    /// </summary>
    public static class ResourceKeys {

        #region 報告書・アーカイブ

        /// <summary>画面のシステムエラーのメッセージID（画面名としても使う）</summary>
        public static string A() { return "SCREEN_SYSTEMERROR_E01_1"; }

        /// <summary>前の画面に戻れないときの例外文言</summary>
        public static string a() { return "前の画面に戻れません。"; }

        /// <summary>画面の移動に失敗したときのメッセージID</summary>
        public static string B() { return "SCREEN_BACKERROR_E01_1"; }

        /// <summary>報告書編集（304）：読み込めない測定データがありました</summary>
        public static string DispReadMeasureMessageId() { return "REPORTEDIT_MEASUREMISSING_W01_1"; }

        /// <summary>報告書編集（304）：項目名</summary>
        public static string AttentionCompanyField() { return "会社名"; }

        /// <summary>報告書編集（304）：項目名</summary>
        public static string AttentionRapporteurField() { return "報告者名"; }

        /// <summary>報告書編集（304）：項目名</summary>
        public static string AttentionDivisionField() { return "部署名"; }

        /// <summary>報告書編集（304）：項目名</summary>
        public static string AttentionEmployeeCodeField() { return "社員番号"; }

        /// <summary>報告書編集（304）：項目名</summary>
        public static string AttentionComment1Field() { return "コメント1"; }

        /// <summary>報告書編集（304）：項目名</summary>
        public static string AttentionComment2Field() { return "コメント2"; }

        /// <summary>報告書編集（304）：報告日・測定日時の書式</summary>
        public static string FormatDate() { return "yyyy/MM/dd HH:mm:ss"; }

        /// <summary>報告書編集（304）：報告書キーの接頭辞</summary>
        public static string ReportFileName() { return "Report_"; }

        /// <summary>報告書編集（304）：報告書キーの日時部の書式</summary>
        public static string SubNameFormat() { return "yyyyMMddHHmmss"; }

        /// <summary>報告書編集（304）：PDFの拡張子</summary>
        public static string ReportExtension() { return ".pdf"; }

        /// <summary>報告書編集（304）：PDF保存ダイアログのフィルタ</summary>
        public static string FilterLayout() { return "PDFファイル (*.pdf)|*.pdf"; }

        /// <summary>報告書編集（304）：PDFファイルの保存に失敗しました</summary>
        public static string OutputAttentionMessageId() { return "REPORTEDIT_PDFCOPY_E01_1"; }

        /// <summary>報告書編集（304）：PDFファイルを保存しました</summary>
        public static string OutputMessageId() { return "REPORTEDIT_PDFSAVED_I01_1"; }

        /// <summary>報告書編集（304）：報告書を保存してよろしいですか</summary>
        public static string SaveReportMessageId() { return "REPORTEDIT_SAVECONFIRM_Q01_4"; }

        /// <summary>報告書編集（304）：報告書を保存しました</summary>
        public static string SaveCompleteMessageId() { return "REPORTEDIT_SAVED_I01_1"; }

        /// <summary>報告書編集（304）：編集内容を破棄して戻りますか</summary>
        public static string NoSaveMessageId() { return "REPORTEDIT_BACKCONFIRM_Q01_4"; }

        /// <summary>報告書編集（304）：最後の測定データは解除できません</summary>
        public static string CompleteReportMessageId() { return "REPORTEDIT_RELEASELAST_W01_1"; }

        /// <summary>報告書編集（304）：測定データを解除してよろしいですか</summary>
        public static string ReleaseMeasureDataMessageId() { return "REPORTEDIT_RELEASECONFIRM_Q01_4"; }

        /// <summary>報告書編集（304）：測定データを解除しました</summary>
        public static string ReleaseCompleteMessageId() { return "REPORTEDIT_RELEASED_I01_1"; }

        /// <summary>報告書編集（333）：読み込めない測定データがありました</summary>
        public static string Get_0200() { return "REPORTEDIT_MEASUREMISSING_W01_1"; }

        /// <summary>報告書編集（333）：項目名</summary>
        public static string Get_0208() { return "会社名"; }

        /// <summary>報告書編集（333）：項目名</summary>
        public static string Get_0212() { return "報告者名"; }

        /// <summary>報告書編集（333）：項目名</summary>
        public static string Get_0214() { return "部署名"; }

        /// <summary>報告書編集（333）：項目名</summary>
        public static string Get_0216() { return "社員番号"; }

        /// <summary>報告書編集（333）：項目名</summary>
        public static string Get_0218() { return "コメント1"; }

        /// <summary>報告書編集（333）：項目名</summary>
        public static string Get_0182() { return "コメント2"; }

        /// <summary>報告書編集（333）：報告日・測定日時の書式</summary>
        public static string DFomat_YMDhms() { return "yyyy/MM/dd HH:mm:ss"; }

        /// <summary>報告書編集（333）：報告書キーの接頭辞</summary>
        public static string Get_3131() { return "Report_"; }

        /// <summary>報告書編集（333）：報告書キーの日時部の書式</summary>
        public static string DFomat_YMDhms_2() { return "yyyyMMddHHmmss"; }

        /// <summary>報告書編集（333）：PDFの拡張子</summary>
        public static string Get_0220() { return ".pdf"; }

        /// <summary>報告書編集（333）：PDF保存ダイアログのフィルタ</summary>
        public static string Get_0098_2() { return "PDFファイル (*.pdf)|*.pdf"; }

        /// <summary>報告書編集（333）：PDFファイルの保存に失敗しました</summary>
        public static string Get_0174() { return "REPORTEDIT_PDFCOPY_E01_1"; }

        /// <summary>報告書編集（333）：PDFファイルを保存しました</summary>
        public static string Get_0202() { return "REPORTEDIT_PDFSAVED_I01_1"; }

        /// <summary>報告書編集（333）：報告書を保存してよろしいですか</summary>
        public static string Get_0176() { return "REPORTEDIT_SAVECONFIRM_Q01_4"; }

        /// <summary>報告書編集（333）：報告書を保存しました</summary>
        public static string Get_0178() { return "REPORTEDIT_SAVED_I01_1"; }

        /// <summary>報告書編集（333）：編集内容を破棄して戻りますか</summary>
        public static string Get_0092() { return "REPORTEDIT_BACKCONFIRM_Q01_4"; }

        /// <summary>報告書編集（333）：最後の測定データは解除できません</summary>
        public static string Get_0166() { return "REPORTEDIT_RELEASELAST_W01_1"; }

        /// <summary>報告書編集（333）：測定データを解除してよろしいですか</summary>
        public static string Get_0158() { return "REPORTEDIT_RELEASECONFIRM_Q01_4"; }

        /// <summary>報告書編集（333）：測定データを解除しました</summary>
        public static string Get_0168() { return "REPORTEDIT_RELEASED_I01_1"; }

        #endregion
    }
}
