namespace PeltaLio.XaiConnect.CommonXaiConnect.Class {

    /// <summary>
    /// Constants the screens of several parts share: message ids, texts and formats.
    /// </summary>
    public class Constants {
        #region メンテ・点検報告書要求(part 005)
        // メンテ画面
        public const string ResBaseMessageIF = "MENTE_EXCEPTION_E01_1";                     // 例外エラー
        /// <summary>
        /// Because these are const, their values are copied into each calling assembly at compile
        /// time, so changing one needs those callers rebuilt as well.
        /// </summary>
        public const string ResBaseMessageFT = "MENTE_CLOSEERROR_E02_1";                    // 画面終了エラー
        public const string ResMsgId02 = "MENTE_READCONFIRM_Q02_2";                         // 参照確認
        public const string ResMsgId03 = "MENTE_SAVECONFIRM_Q03_2";                         // 登録確認
        public const string ResMsgId04 = "MENTE_UPDATECONFIRM_Q04_2";                       // プログラム更新確認
        public const string ResMsgId13 = "MENTE_READCOMPLETE_I13_1";                        // 参照完了
        public const string ResMsgId26 = "MENTE_SAVECOMPLETE_I26_1";                        // 登録完了
        public const string ResMsgId27 = "MENTE_UPDATECOMPLETE_I27_1";                      // プログラム更新完了
        public const string ResMsgId34 = "MENTE_INPUTERROR_E34_1";                          // 入力誤り
        public const string ResMsgId41 = "MENTE_READNOPORT_W41_1";                          // 参照時COMポート未選択
        public const string ResMsgId42 = "MENTE_SAVENOPORT_W42_1";                          // 登録時COMポート未選択
        public const string ResMsgId43 = "MENTE_NOTREAD_W43_1";                             // 未参照で登録
        /// <summary>
        /// ResMsgId10 must match the token inside the ResMsgId34 message text exactly, or replacing
        /// it with ResMsgId32 finds nothing.
        /// </summary>
        public const string ResMsgId10 = "[入力条件]";                                      // ResMsgId34の置換対象
        public const string ResMsgId32 = "は半角英数字";                                    // ResMsgId34の置換文言
        /// <summary>
        /// Unlike the ids above, this and many of the following values are literal Japanese shown
        /// to the user and need no resource lookup.
        /// </summary>
        public const string ResMsgId30 = "通信中です。しばらくお待ちください。";            // プログレス表示
        /// <summary>
        /// ResParamThereIsNocomeback and Msg_XT_0008 hold the same sentence, and changing one
        /// leaves the other as it was.
        /// </summary>
        public const string ResParamThereIsNocomeback = "前画面に戻れません。";             // 例外文言
        public const string ResParamFwFileName = "";                                        // ファームウェアファイル名
        /// <summary>
        /// In a file dialog filter, descriptions and patterns alternate between bars, so this gives
        /// two choices: .bin files and all files.
        /// </summary>
        public const string ResParamFwFilter = "ファームウェアファイル (*.bin)|*.bin|すべてのファイル (*.*)|*.*";
        /// <summary>
        /// The extension includes its leading dot and matches the pattern in the filter above.
        /// </summary>
        public const string ResParamFwExtension = ".bin";
        /// <summary>
        /// A .NET custom date format with a four-digit year and two-digit month and day; each slash
        /// is replaced by the current culture's date separator unless an invariant culture is used.
        /// </summary>
        public const string ResParamDataGridDate = "yyyy/MM/dd";                            // 日付列の形式
        /// <summary>
        /// This is the same encoding name that CsvWriter passes to Encoding.GetEncoding.
        /// </summary>
        public const string ResParamShiftJIS = "Shift_JIS";
        public const string ResCsTitle = "";                                                // グループ名(継続行)
        /// <summary>
        /// The full-width digits in the numbered titles below are part of the displayed text.
        /// </summary>
        public const string ResCsAcquisitionTimesTitle = "使用開始";
        public const string ResCsDateGroup1Title = "日付１";
        public const string ResCsDateGroup2Title = "日付２";
        public const string ResCsDateGroup3Title = "日付３";
        public const string ResSerialNumberTitle = "シリアル番号１";
        public const string ResSerialNumber2Title = "シリアル番号２";
        public const string ResTubeSerialNumberTitle = "チューブシリアル番号";
        public const string ResNeSerialNumberTitle = "NEシリアル番号１";
        public const string ResNeSerialNumber2Title = "NEシリアル番号２";
        public const string ResNeSerialNumber3Title = "NEシリアル番号３";
        public const string ResNeSerialNumber4Title = "NEシリアル番号４";
        public const string ResNeSerialNumber5Title = "NEシリアル番号５";
        public const string ResNeSerialNumber6Title = "NEシリアル番号６";
        public const string ResAcquisitionDateTile = "使用開始日";
        public const string ResCalibrationDateTile = "校正日";
        public const string ResCalibrationLimitDateTile = "校正期限日";
        public const string ResVerificationDateTile = "検定日";
        public const string ResVerificationLimitDateTile = "検定期限日";
        public const string ResRepairDateTitle = "修理日";
        public const string ResRepairLimitDateTitle = "修理期限日";
        public const string ResNeP10Title = "P10";
        public const string ResNeH10Title = "H10";
        public const string ResNeP40Title = "P40";
        public const string ResNeH40Title = "H40";
        public const string ResNeP250Title = "P250";
        public const string ResNeH250Title = "H250";

        // 点検報告書要求画面
        public const string Str_Empty = "";
        /// <summary>
        /// From here on, the report request screen's ids use the REQUESTREPORT_ prefix, except
        /// Msg_XT_0008, which is plain text.
        /// </summary>
        public const string Msg_MU_0011 = "REQUESTREPORT_NOSELECT_W11_1";                   // ユーザー未選択
        public const string Msg_XT_0013 = "REQUESTREPORT_UPLOADERROR_E13_1";                // 送信失敗
        public const string Msg_XT_0014 = "REQUESTREPORT_UPLOADCOMPLETE_I14_1";             // 送信完了
        public const string Msg_XT_0025 = "REQUESTREPORT_CLOSEERROR_E25_1";                 // 画面終了エラー
        public const string Msg_XT_0008 = "前画面に戻れません。";                           // 例外文言
        public const string Msg_ArgumentIncorrect = "REQUESTREPORT_ARGUMENTINCORRECT_E01_1"; // 月報PDFのファイル名誤り
        public const string Msg_ProfileNotFound = "REQUESTREPORT_PROFILENOTFOUND_W02_1";   // プロフィール情報なし
        public const string Msg_FinishCreate = "REQUESTREPORT_FINISHCREATE_I03_1";         // 月報PDF作成完了
        public const string Msg_DetectorMailAddwressIncorrect = "REQUESTREPORT_MAILADDRESS_E04_1"; // 使用者メールアドレス未登録

        // 器番登録削除画面
        public const string Msg_MasterMente = "DELETEPROFILE_LEDGERDELETE_E01_1";           // 台帳削除失敗

        #endregion

        #region 計測一覧・写真編集

        /// <summary>メッセージIDの前置き（なし）</summary>
        public const string NEW_LINE = "";
        /// <summary>計測一覧の例外エラー</summary>
        public const string VCMN_005_METHOD = "MEASURELIST_EXCEPTION_E01_1";
        /// <summary>計測一覧のメール送信エラー</summary>
        public const string MCA00501_022 = "MEASURELIST_SMTP_E01_1";
        /// <summary>戻り先の画面がない</summary>
        public const string VCMN_010_005 = "戻り先の画面がありません。";
        /// <summary>画面を閉じる処理のエラー（アプリケーション終了）</summary>
        public const string MESSAGE_ID_185 = "COMMON_CLOSE_E01_1";
        /// <summary>写真編集の例外エラー</summary>
        public const string TCONT001_002_METHOD = "PICTUREEDIT_EXCEPTION_E01_1";
        /// <summary>ソートキー：画像</summary>
        public const string IMAGE_FILES = "ImageFile1";
        /// <summary>ソートキー：登録日</summary>
        public const string REGIST_DATE = "MeasureStartDate";
        /// <summary>ソートキー：利用者</summary>
        public const string OS_JOB_NO = "UserName";
        /// <summary>ソートキー：検知器機種</summary>
        public const string OS_JOB_DATE = "StrDetectorModelName";
        /// <summary>ソートキー：データ種別</summary>
        public const string OS_GENBA_NAME = "StrDataKind";
        /// <summary>ソートキー：シリアル番号</summary>
        public const string OS_REPORT_NAME = "SerialNo";
        /// <summary>地図スクリプト：マーカー追加</summary>
        public const string ADDMAARKER = "addMarker";
        /// <summary>地図スクリプト：マーカー削除</summary>
        public const string DELETEMARKER = "deleteMarker";
        /// <summary>地図スクリプト：編集マーカー非表示</summary>
        public const string EDITMARKERCLEAR = "editMarkerClear";
        /// <summary>地図スクリプト：編集マーカー復旧</summary>
        public const string EDITMARKERRESTORE = "editMarkerRestore";

        #endregion
    }
}
