/*
 * Supplies the screens' fixed strings through parameterless static methods, so each value is
 * written once and read by calling its method: message ids in the KIND_NAME_TYPE_BUTTON form that
 * keys message texts, labels and dialog texts, style and property names looked up by string, chart
 * axis and series names, and script function names called in the map pages. A few methods forward
 * to constants elsewhere so both sides share one value. Map split data is built in pieces:
 * NodeMapData is a composite format string, so the JSON braces sit in NodeBegin and NodeEnd, where
 * they need no {{ escaping.
 */
namespace AppResources {

    /// <summary>
    /// Keys of the screens' resources: message ids, texts and style names, each returned by a method.
    /// </summary>
    public static class ResourceKeys {
        #region 計測一覧・計測編集・写真編集・グラフ

        /// <summary>
        /// 空文字（生成元名・該当なしの表示）
        /// </summary>
        public static string EmptyText() {
            return string.Empty;
        }

        /// <summary>
        /// 計測編集の例外エラー
        /// </summary>
        public static string MeasureEditExceptionMessageId() {
            // Across this class, ids with E01 belong to error summaries, W01 to warnings, Q01 to
            // confirmations and I01 to completions; the trailing digit is the button part of the
            // id.
            return "MEASUREEDIT_EXCEPTION_E01_1";
        }

        /// <summary>
        /// 戻り先の画面がない
        /// </summary>
        public static string cannotGoBack() {
            // Unlike its neighbours, this returns the message text itself rather than an id, so it
            // does not belong where a message id is expected.
            return "戻り先の画面がありません。";
        }

        /// <summary>
        /// 画面を閉じる処理のエラー（アプリケーション終了）
        /// </summary>
        public static string cannotShutdown() {
            // cannotShutdown and cannotSendMail return ids even though their names lack the
            // MessageId ending used elsewhere.
            return "COMMON_CLOSE_E01_1";
        }

        /// <summary>
        /// メール送信エラー
        /// </summary>
        public static string cannotSendMail() {
            // MEASUREEDIT_SENDMAIL appears with E01 here and with I01 in
            // SendMailCompletedMessageId; only the type part tells the failure from the
            // completion.
            return "MEASUREEDIT_SENDMAIL_E01_1";
        }

        /// <summary>
        /// 測定データ読込エラー
        /// </summary>
        public static string MeasureLoadErrorMessageId() {
            // Returns an id; MeasureInfoLoadErrorText further down returns ready-made text for a
            // similar case, so the two are not interchangeable.
            return "MEASUREEDIT_LOADERROR_E01_1";
        }

        /// <summary>
        /// 警報回数の単位
        /// </summary>
        public static string WarningCountUnit() {
            // Same text as Resource.IDS_TIMES but written separately, so changing one does not
            // change the other.
            return "回";
        }

        /// <summary>
        /// プロパティ名：画像1
        /// </summary>
        public static string Bitmap1PropertyName() {
            // These names are plain strings, so the compiler does not check them against the
            // properties they name; renaming any of Bitmap1 to Bitmap3 or TextVisibility1 to
            // TextVisibility3 needs the matching string changed here.
            return "Bitmap1";
        }

        /// <summary>
        /// プロパティ名：画像2
        /// </summary>
        public static string Bitmap2PropertyName() {
            return "Bitmap2";
        }

        /// <summary>
        /// プロパティ名：画像3
        /// </summary>
        public static string Bitmap3PropertyName() {
            return "Bitmap3";
        }

        /// <summary>
        /// プロパティ名：画像説明1
        /// </summary>
        public static string TextVisibility1PropertyName() {
            return "TextVisibility1";
        }

        /// <summary>
        /// プロパティ名：画像説明2
        /// </summary>
        public static string TextVisibility2PropertyName() {
            return "TextVisibility2";
        }

        /// <summary>
        /// プロパティ名：画像説明3
        /// </summary>
        public static string TextVisibility3PropertyName() {
            return "TextVisibility3";
        }

        /// <summary>
        /// 画像なしの時のテキスト表示
        /// </summary>
        public static string TextVisibilityWithoutPicture() {
            return "Hidden";
        }

        /// <summary>
        /// 画像ありの時のテキスト表示
        /// </summary>
        public static string TextVisibilityWithPicture() {
            return "Visible";
        }

        /// <summary>
        /// 測定情報読込エラー
        /// </summary>
        public static string MeasureInfoLoadErrorText() {
            return "測定情報を読み込めませんでした。";
        }

        /// <summary>
        /// 項目名：警報回数
        /// </summary>
        public static string WarningCountLabel() {
            // WarningCountLabel, PeakLevelLabel, GasKindLabel and CommentLabel are display text,
            // not ids, so they are shown as they are.
            return "警報回数";
        }

        /// <summary>
        /// 項目名：ピーク鳴動レベル
        /// </summary>
        public static string PeakLevelLabel() {
            return "ピーク鳴動レベル";
        }

        /// <summary>
        /// 項目名：ガス種
        /// </summary>
        public static string GasKindLabel() {
            return "ガス種";
        }

        /// <summary>
        /// スタイル名：先頭の項目名
        /// </summary>
        public static string FirstTitleStyleName() {
            // Style names are looked up by string at run time, so each must match its style key
            // exactly, and a typo is not caught at build time; the first item name gets its own
            // style.
            return "TitleTextFirstStyle";
        }

        /// <summary>
        /// スタイル名：項目名
        /// </summary>
        public static string TitleStyleName() {
            return "TitleTextStyle";
        }

        /// <summary>
        /// スタイル名：値
        /// </summary>
        public static string ValueStyleName() {
            return "ValueTextBoxStyle";
        }

        /// <summary>
        /// 項目名：コメント
        /// </summary>
        public static string CommentLabel() {
            return "コメント";
        }

        /// <summary>
        /// 保存してCSV保存するか確認（はい：保存、キャンセル：保存せず続行）
        /// </summary>
        public static string SaveBeforeCsvConfirmMessageId() {
            // The Q01_3 ids are the save-first confirmations with a yes and cancel choice, while
            // the plain confirmations below use Q01_4; only the button part of the id tells them
            // apart.
            return "MEASUREEDIT702_SAVECSVCONFIRM_Q01_3";
        }

        /// <summary>
        /// CSVファイルのフィルター
        /// </summary>
        public static string CsvFileFilter() {
            // A filter uses the dialog form description|pattern, so the part before the bar is
            // shown and *.csv is matched.
            return "CSVファイル (*.csv)|*.csv";
        }

        /// <summary>
        /// CSV出力失敗
        /// </summary>
        public static string CsvWriteErrorMessageId() {
            return "MEASUREEDIT_CSVWRITE_E01_1";
        }

        /// <summary>
        /// ファイル保存完了
        /// </summary>
        public static string FileSavedMessageId() {
            return "MEASUREEDIT_FILESAVED_I01_1";
        }

        /// <summary>
        /// 置換語：CSVファイル
        /// </summary>
        public static string CsvFileReplaceBefore() {
            // CsvFileReplaceBefore and CsvFileReplaceAfter form a search and replacement pair; the
            // replacement contains the search text, so replacing twice on one message would insert
            // the folder phrase again.
            return "CSVファイル";
        }

        /// <summary>
        /// 置換後：指定したフォルダのCSVファイル
        /// </summary>
        public static string CsvFileReplaceAfter() {
            return "指定したフォルダにCSVファイル";
        }

        /// <summary>
        /// 保存してメール送信するか確認（はい：保存、キャンセル：保存せず続行）
        /// </summary>
        public static string SaveBeforeSendConfirmMessageId() {
            // Same Q01_3 save-first form as SaveBeforeCsvConfirmMessageId, for mail;
            // SaveBeforeReportConfirmMessageId shares the form, but its cancel choice discards
            // instead of continuing.
            return "MEASUREEDIT702_SAVESENDCONFIRM_Q01_3";
        }

        /// <summary>
        /// メール送信確認
        /// </summary>
        public static string SendMailConfirmMessageId() {
            return "MEASUREEDIT_SENDCONFIRM_Q01_4";
        }

        /// <summary>
        /// メール送信完了
        /// </summary>
        public static string SendMailCompletedMessageId() {
            return "MEASUREEDIT_SENDMAIL_I01_1";
        }

        /// <summary>
        /// 削除確認
        /// </summary>
        public static string DeleteConfirmMessageId() {
            // Delete, report, save and back confirmations share the MEASUREEDIT prefix and the
            // Q01_4 ending; delete and save each have an I01 completion id, report and back have
            // none here.
            return "MEASUREEDIT_DELETECONFIRM_Q01_4";
        }

        /// <summary>
        /// 削除完了
        /// </summary>
        public static string DeleteCompletedMessageId() {
            return "MEASUREEDIT_DELETE_I01_1";
        }

        /// <summary>
        /// 報告書編集へ遷移確認
        /// </summary>
        public static string ReportEditConfirmMessageId() {
            return "MEASUREEDIT_REPORTCONFIRM_Q01_4";
        }

        /// <summary>
        /// 保存して報告書編集へ遷移するか確認（はい：保存、キャンセル：破棄して遷移）
        /// </summary>
        public static string SaveBeforeReportConfirmMessageId() {
            return "MEASUREEDIT702_SAVEREPORTCONFIRM_Q01_3";
        }

        /// <summary>
        /// 保存完了
        /// </summary>
        public static string SaveCompletedMessageId() {
            return "MEASUREEDIT_SAVE_I01_1";
        }

        /// <summary>
        /// 保存確認
        /// </summary>
        public static string SaveConfirmMessageId() {
            return "MEASUREEDIT_SAVECONFIRM_Q01_4";
        }

        /// <summary>
        /// 編集破棄確認
        /// </summary>
        public static string BackConfirmMessageId() {
            return "MEASUREEDIT_BACKCONFIRM_Q01_4";
        }

        /// <summary>
        /// 削除する計測データ未選択
        /// </summary>
        public static string NoDeleteSelectionMessageId() {
            // The only MEASURELIST id in this region; the others belong to the measure edit and
            // picture edit screens.
            return "MEASURELIST_NODELETE_W01_1";
        }

        /// <summary>
        /// プロパティ名：画像
        /// </summary>
        public static string BitmapPropertyName() {
            // Unnumbered forms of the Bitmap and TextVisibility names above; like them they are
            // unchecked strings.
            return "Bitmap";
        }

        /// <summary>
        /// プロパティ名：テキスト表示
        /// </summary>
        public static string TextVisibilityPropertyName() {
            return "TextVisibility";
        }

        /// <summary>
        /// 写真選択ダイアログのタイトル
        /// </summary>
        public static string PictureSelectDialogTitle() {
            return "写真の選択";
        }

        /// <summary>
        /// 写真の拡張子
        /// </summary>
        public static string PictureExtension() {
            // PictureExtension and PictureExtensionJpeg are kept apart from the *.jpg;*.jpeg
            // patterns of PictureFileFilter, so adding a picture format means changing both.
            return ".jpg";
        }

        /// <summary>
        /// 写真の拡張子（別表記）
        /// </summary>
        public static string PictureExtensionJpeg() {
            return ".jpeg";
        }

        /// <summary>
        /// 写真ファイルのフィルター
        /// </summary>
        public static string PictureFileFilter() {
            // Two patterns in one filter entry are separated by a semicolon, so one choice lists
            // both .jpg and .jpeg files.
            return "JPEGファイル (*.jpg;*.jpeg)|*.jpg;*.jpeg";
        }

        /// <summary>
        /// 写真の拡張子不正
        /// </summary>
        public static string InvalidPictureExtensionMessageId() {
            // The extension warning and the two no-picture warnings are W01 ids, while the picture
            // delete confirmation is the only Q01 id of the picture edit group.
            return "PICTUREEDIT_EXTENSION_W01_1";
        }

        /// <summary>
        /// 削除する写真なし
        /// </summary>
        public static string NoPictureToDeleteMessageId() {
            return "PICTUREEDIT_NODELETE_W01_1";
        }

        /// <summary>
        /// 写真削除確認
        /// </summary>
        public static string PictureDeleteConfirmMessageId() {
            return "PICTUREEDIT_DELETECONFIRM_Q01_4";
        }

        /// <summary>
        /// 写真削除完了
        /// </summary>
        public static string PictureDeletedMessageId() {
            return "PICTUREEDIT_DELETE_I01_1";
        }

        /// <summary>
        /// 出力する写真なし
        /// </summary>
        public static string NoPictureToExportMessageId() {
            return "PICTUREEDIT_NOEXPORT_W01_1";
        }

        /// <summary>
        /// 写真出力ダイアログのタイトル
        /// </summary>
        public static string PictureExportDialogTitle() {
            return "写真の出力";
        }

        /// <summary>
        /// グラフ(304)：横軸
        /// </summary>
        public static string TimeAxisTitle() {
            return "時刻";
        }

        /// <summary>
        /// グラフ(304)：縦軸（%LEL）
        /// </summary>
        public static string LelConcentrationAxisTitle() {
            // LelConcentrationAxisTitle and VolConcentrationAxisTitle are the two unit variants of
            // the 304 vertical axis title, differing only in the unit in parentheses beside the
            // unit-free ConcentrationAxisTitle.
            return "濃度(%LEL)";
        }

        /// <summary>
        /// グラフ：縦軸
        /// </summary>
        public static string ConcentrationAxisTitle() {
            return "濃度";
        }

        /// <summary>
        /// グラフ(304)：縦軸（vol%）
        /// </summary>
        public static string VolConcentrationAxisTitle() {
            return "濃度(vol%)";
        }

        /// <summary>
        /// グラフ画像ファイル名の前置き（報告書PDFが読むファイル名）
        /// </summary>
        public static string ChartImageFilePrefix() {
            // Forwards to Resource.IDS_FILENAME_MONITOR so the graph screen and the PDF output
            // build the same image name; it begins with a backslash, so it is appended to a folder
            // path with no separator between.
            return PeltaLio.XaiConnect.CommonXaiConnect.Resource.IDS_FILENAME_MONITOR;
        }

        /// <summary>
        /// グラフ画像ファイル名の末尾と拡張子（報告書PDFが読むファイル名）
        /// </summary>
        public static string ChartImageFileSuffix() {
            // Joins two Resource constants; as both are const, the result is a constant expression
            // fixed when this assembly is built.
            return PeltaLio.XaiConnect.CommonXaiConnect.Resource.IDS_PDF_CHART_SUM + PeltaLio.XaiConnect.CommonXaiConnect.Resource.IDS_PDF_IMAGE_EXTENSION;
        }

        /// <summary>
        /// グラフ(304)：識別結果0
        /// </summary>
        public static string UnidentifiedSeriesName() {
            // Identification results 0 to 4 each have their own series name here, in that order,
            // and ErrorScreenSeriesName is an extra series outside that numbering.
            return "識別不能";
        }

        /// <summary>
        /// グラフ(304)：識別結果1
        /// </summary>
        public static string MethaneSeriesName() {
            return "メタン";
        }

        /// <summary>
        /// グラフ(304)：識別結果2
        /// </summary>
        public static string Gas13ASeriesName() {
            return "13A";
        }

        /// <summary>
        /// グラフ(304)：識別結果3
        /// </summary>
        public static string Gas13AOrOtherSeriesName() {
            return "13A又はその他";
        }

        /// <summary>
        /// グラフ(304)：識別結果4
        /// </summary>
        public static string LpgOrOtherSeriesName() {
            return "LPG又はその他";
        }

        /// <summary>
        /// グラフ(304)：エラー画面表示
        /// </summary>
        public static string ErrorScreenSeriesName() {
            return "エラー画面";
        }

        /// <summary>
        /// グラフ(304)：棒の幅の設定名
        /// </summary>
        public static string PointWidthPropertyName() {
            // PointWidthPropertyName and PointWidthValue form a name and value pair; the width
            // comes back as the text 1, not as a number.
            return "PointWidth";
        }

        /// <summary>
        /// グラフ(304)：棒の幅
        /// </summary>
        public static string PointWidthValue() {
            return "1";
        }

        /// <summary>
        /// グラフ(333)：横軸
        /// </summary>
        public static string ElapsedSecondsAxisTitle() {
            return "経過時間(秒)";
        }

        /// <summary>
        /// グラフ(333)：目盛0
        /// </summary>
        public static string ZeroLabel() {
            // Tick labels run 0 to 5000 in steps of 1000, six labels in all, as fixed text rather
            // than values formatted from the axis.
            return "0";
        }

        /// <summary>
        /// グラフ(333)：目盛1000
        /// </summary>
        public static string Tick1000Label() {
            return "1000";
        }

        /// <summary>
        /// グラフ(333)：目盛2000
        /// </summary>
        public static string Tick2000Label() {
            return "2000";
        }

        /// <summary>
        /// グラフ(333)：目盛3000
        /// </summary>
        public static string Tick3000Label() {
            return "3000";
        }

        /// <summary>
        /// グラフ(333)：目盛4000
        /// </summary>
        public static string Tick4000Label() {
            return "4000";
        }

        /// <summary>
        /// グラフ(333)：目盛5000
        /// </summary>
        public static string Tick5000Label() {
            return "5000";
        }

        /// <summary>
        /// グラフ(333)：判定レベル1
        /// </summary>
        public static string Level1Label() {
            // Four level labels, 1 to 4, also fixed text.
            return "1";
        }

        /// <summary>
        /// グラフ(333)：判定レベル2
        /// </summary>
        public static string Level2Label() {
            return "2";
        }

        /// <summary>
        /// グラフ(333)：判定レベル3
        /// </summary>
        public static string Level3Label() {
            return "3";
        }

        /// <summary>
        /// グラフ(333)：判定レベル4
        /// </summary>
        public static string Level4Label() {
            return "4";
        }

        /// <summary>
        /// グラフ(333)：AL1未満の系列
        /// </summary>
        public static string BelowAl1SeriesName() {
            // Three series split the 333 values by AL1 and AL2: below AL1, AL1 or above, and AL2
            // or above.
            return "AL1未満";
        }

        /// <summary>
        /// グラフ(333)：AL1以上の系列
        /// </summary>
        public static string Al1OrAboveSeriesName() {
            return "AL1以上";
        }

        /// <summary>
        /// グラフ(333)：AL2以上の系列
        /// </summary>
        public static string Al2OrAboveSeriesName() {
            return "AL2以上";
        }

        #endregion
    

        #region 報告書・アーカイブ

        /// <summary>報告書編集（304・333）：読み込めない測定データがありました</summary>
        public static string DispReadMeasureMessageId() { return "REPORTEDIT_MEASUREMISSING_W01_1"; }

        /// <summary>報告書編集（304・333）：項目名</summary>
        public static string AttentionCompanyField() { return "会社名"; }

        /// <summary>報告書編集（304・333）：項目名</summary>
        public static string AttentionRapporteurField() { return "報告者名"; }

        /// <summary>報告書編集（304・333）：項目名</summary>
        public static string AttentionDivisionField() { return "部署名"; }

        /// <summary>報告書編集（304・333）：項目名</summary>
        public static string AttentionEmployeeCodeField() { return "社員番号"; }

        /// <summary>報告書編集（304・333）：項目名</summary>
        public static string AttentionComment1Field() { return "コメント1"; }

        /// <summary>報告書編集（304・333）：項目名</summary>
        public static string AttentionComment2Field() { return "コメント2"; }

        /// <summary>報告書編集（304）：報告日・測定日時の書式</summary>
        public static string FormatDate() { return "yyyy/MM/dd HH:mm:ss"; }

        /// <summary>報告書編集（304・333）：報告書キーの接頭辞</summary>
        public static string ReportFileName() { return "Report_"; }

        /// <summary>報告書編集（304・333）：報告書キーの日時部の書式</summary>
        public static string SubNameFormat() { return "yyyyMMddHHmmss"; }

        /// <summary>報告書編集（304・333）：PDFの拡張子</summary>
        public static string ReportExtension() { return ".pdf"; }

        /// <summary>報告書編集（304・333）：PDF保存ダイアログのフィルタ</summary>
        public static string PdfFileFilter() { return "PDFファイル (*.pdf)|*.pdf"; }

        /// <summary>報告書編集（304・333）：PDFファイルの保存に失敗しました</summary>
        public static string OutputAttentionMessageId() { return "REPORTEDIT_PDFCOPY_E01_1"; }

        /// <summary>報告書編集（304・333）：PDFファイルを保存しました</summary>
        public static string OutputMessageId() { return "REPORTEDIT_PDFSAVED_I01_1"; }

        /// <summary>報告書編集（304・333）：報告書を保存してよろしいですか</summary>
        public static string SaveReportMessageId() { return "REPORTEDIT_SAVECONFIRM_Q01_4"; }

        /// <summary>報告書編集（304・333）：報告書を保存しました</summary>
        public static string SaveCompleteMessageId() { return "REPORTEDIT_SAVED_I01_1"; }

        /// <summary>報告書編集（304・333）：編集内容を破棄して戻りますか</summary>
        public static string NoSaveMessageId() { return "REPORTEDIT_BACKCONFIRM_Q01_4"; }

        /// <summary>報告書編集（304・333）：最後の測定データは解除できません</summary>
        public static string ReleaseLastMeasureMessageId() { return "REPORTEDIT_RELEASELAST_W01_1"; }

        /// <summary>報告書編集（304・333）：測定データを解除してよろしいですか</summary>
        public static string ReleaseMeasureDataMessageId() { return "REPORTEDIT_RELEASECONFIRM_Q01_4"; }

        /// <summary>報告書編集（304・333）：測定データを解除しました</summary>
        public static string ReleaseCompleteMessageId() { return "REPORTEDIT_RELEASED_I01_1"; }

        /// <summary>報告書編集（333）：報告日・測定日時の書式</summary>
        public static string DFomat_YMDhms() { return "yyyy/MM/dd HH:mm:ss"; }

        #endregion

        #region 地図・計測データ分割・地図エクスポート

        /// <summary>地図：GPXを重ねるスクリプト関数名</summary>
        public static string addGpx() { return "addGpx"; }

        /// <summary>地図：重ねたGPXを消すスクリプト関数名</summary>
        public static string ClearGpxScript() { return "clearGpx"; }

        /// <summary>地図：CSVを重ねるスクリプト関数名</summary>
        public static string addCsv() { return "addCsv"; }

        /// <summary>地図：重ねたCSVを消すスクリプト関数名</summary>
        public static string ClearCsvScript() { return "clearCsv"; }

        /// <summary>地図エクスポート：地図を拡大するスクリプト関数名</summary>
        public static string ZoomInScript() { return "zoomIn"; }

        /// <summary>地図エクスポート：地図を縮小するスクリプト関数名</summary>
        public static string ZoomOutScript() { return "zoomOut"; }

        /// <summary>計測データ分割：ログに書く機能名</summary>
        public static string MeasureSplitLogName() { return "MeasureSplit"; }

        /// <summary>計測データ分割：地図ページ（MappingDef.LINEINFOHTML）</summary>
        public static string MapReferenceHtmlFileName() { return "lineinfo.html"; }

        /// <summary>計測データ分割：ラインを描くスクリプト関数名</summary>
        public static string InitializeTipMapScript() { return "initializeTipMap"; }

        /// <summary>計測データ分割：ラインを消すスクリプト関数名</summary>
        public static string ClearTipMapScript() { return "clearTipMap"; }

        /// <summary>計測データ分割：地図で選ばれたキーのプロパティ名</summary>
        public static string SelectKeyPropertyName() { return "StrSelectKey"; }

        /// <summary>計測データ分割：分割する地点が選ばれていない</summary>
        public static string NoSelectionMessageId() { return "MEASURESPLIT_NOSELECT_W01_1"; }

        /// <summary>計測データ分割：最初の地点では分割できない</summary>
        public static string FirstPointSplitMessageId() { return "MEASURESPLIT_FIRSTPOINT_W01_1"; }

        /// <summary>計測データ分割：分割の確認</summary>
        public static string SplitConfirmMessageId() { return "MEASURESPLIT_CONFIRM_Q01_4"; }

        /// <summary>計測データ分割：分割の完了</summary>
        public static string SplitCompletedMessageId() { return "MEASURESPLIT_COMPLETE_I01_1"; }

        /// <summary>計測データ分割：計測キーの先頭</summary>
        public static string MeasureKeyHead() { return PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition.CommonConst.LowerMeasure; }

        /// <summary>計測データ分割：計測キーのシリアル番号と日時の区切り</summary>
        public static string MeasureKeyBorder() { return PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition.CommonConst.UpperC; }

        /// <summary>計測データ分割：計測データキーの日時書式</summary>
        public static string KeyDateFormat() { return PeltaLio.XaiConnect.CommonXaiConnect.Class.Consts.DateKeyFormat; }

        /// <summary>計測データ分割：地図データの開始</summary>
        public static string NodeBegin() { return "{"; }

        /// <summary>計測データ分割：地図データの項目（経度, 緯度, キー, 表示）</summary>
        public static string NodeMapData() { return "\"lon\":{0},\"lat\":{1},\"key\":\"{2}\",\"disp\":\"{3}\""; }

        /// <summary>計測データ分割：地図データの終了</summary>
        public static string NodeEnd() { return "}"; }

        /// <summary>計測データ分割：地図データの区切り</summary>
        public static string DataBorder() { return ","; }

        /// <summary>計測データ分割：線の始点（地点を表示する）</summary>
        public static string DispOrgMapScript() { return "org"; }

        /// <summary>計測データ分割：線の終点（地点を表示しない）</summary>
        public static string DispNoDispMapScript() { return "nodisp"; }

        #endregion
    }
}
