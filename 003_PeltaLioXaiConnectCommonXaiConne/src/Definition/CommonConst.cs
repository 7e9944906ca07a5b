namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition {

    /// <summary>
    /// Shared constants for display text, folder and file names, report templates, window size and
    /// upload settings.
    /// </summary>
    public class CommonConst {

        // 汎用物品名称
        public const string datetimeNull = "----/--/-- --：--：--";
        public const string resultNull = "-------";                                 // Fy4以降 計測結果なし表示形式

        // 各種ファイル関連定数
        public const string appShowName = "Xai CONNECT";                            // アプリケーション略称
        /// <summary>
        /// .NET date format string: four-digit year, two-digit month and two-digit day with no
        /// separators, so log names sort by date as plain text.
        /// </summary>
        public const string logNameDate = "yyyyMMdd";                               // ログファイル名に付与する「日付」形式

        public const string appDataFolder = "Data";                                 // アプリケーションデータフォルダ
				public const string appSampleDataFolder = "SampleData";                     // アプリケーションサンプルデータフォルダ
				public const string appSystemFolder = "System";                             // アプリケーションシステムフォルダ
        public const string appTempFolder = "Temp";                                 // アプリケーション作業フォルダ
        public const string appHtmlFolder = "Html";                                 // アプリケーションHTMLフォルダ
        public const string appLogFolder = "Log";                                   // アプリケーションログ出力フォルダ

        /// <summary>
        /// BaseNavigationWindow uses this size when the primary screen is at least 1300 wide.
        /// Otherwise it uses the screen size.
        /// </summary>
        public const double windowWidth = 1300;                                     // ウィンドウ幅
        public const double windowHeight = 768;                                     // ウィンドウ高さ

				/// <summary>
				/// Unlike the XML file names below, this name carries no extension.
				/// </summary>
				public const string appConfigFileName = "AppConfig";                        // アプリケーション構成ファイル名
        public const string previousInfoFileName = "PreviousInfo.xml";              // 前回情報XMLファイル名
        public const string envSettingInfoFileName = "EnvSettingInfo.xml";          // 設定値XMLファイル名
        public const string registComPortFileName = "RegistComPort.xml";            // 登録COM情報XMLファイル名

        public const string pdfTemplateBase = "PdfTemplateBase";                    // PDF_フォーマット基
        public const string pdfTemplateMain = "PdfTemplateMain";                    // PDF_フォーマット（常時）
        public const string pdfTemplate702 = "PdfTemplate702";                      // PDF_フォーマット（記録）
        public const string pdfTemplate707 = "PdfTemplate707";                      // PDF_フォーマット（ポイント）
        public const string pdfTemplate333 = "PdfTemplate333";                      // PDF_フォーマット（登録データ）
        public const string pdfTemplate304 = "PdfTemplate304";                      // PDF_フォーマット（エラー）
        public const string pdfTemplateComment = "PdfTemplateComment";              // PDF_フォーマットコメント
        public const int MeasureRecordHeight = 780;                                 // 計測ブロック単位での改ページ時の高さ

        public const string pdfTemplateFolderName = "PdfTemplate";                  // PDF_フォーマットフォルダ名
        public const string reportFolderName = "report";                            // report報告ファイル格納フォルダ
        public const string measureFolderName = "measure";                          // measure報告ファイル格納フォルダ
        public const string archiveFolderName = "archive";                          // archive報告ファイル格納フォルダ
        public const string profileFolderName = "profile";                          // profile報告ファイル格納フォルダ
        public const string readLogFolderName = "readLog";                          //読込ログファイル格納フォルダ
        public const string reportMapImageFileName = "map.jpg";                     // 地図出力ファイル名
        public const string reportTempMapImageFileName = "tmp_map.jpg";             // 地図作業出力ファイル名
        public const string pictureFileName1 = "Image1.jpg";                        // カメラ画像１ファイル名
        public const string pictureFileName2 = "Image2.jpg";                        // カメラ画像２ファイル名
        public const string pictureFileName3 = "Image3.jpg";                        // カメラ画像３ファイル名
        public const int specificCount = 10;                                        // ヘッダ・通信確立前エラー収集件数
        /// <summary>
        /// 400 by 300 keeps a 4:3 aspect ratio.
        /// </summary>
        public const int pictureWidth = 400;                                        // 画像サイズ（横幅）
        public const int pictureHeight = 300;                                       // 画像サイズ（高さ）
        public const int mapHoseiWidth = -5;                                        // 地図出力枠調整（横幅）
        public const int mapHoseiHeight = -10;                                      // 地図出力枠調整（高さ）

        public const int flagInterval = 30;                                         // フラグステータスサイクル時間
        public const int alarmInterval = 30;                                        // 警報機アラームステータスサイクル時間

        public const int defaultMapZoom = 14;                                       // 現在点不明時使用マップズーム値

				public const string ledgerUploadServerPath = "ftp://（サーバ名）/XaiIntegrationApp/ledger/";             // FTP送信先
				public const string requestLedgerUploadServerPath = "ftp://（サーバ名）/XaiIntegrationApp/ledgerRequest/";		// FTP送信先
				public const string requestReportUploadServerPath = "ftp://（サーバ名）/XaiIntegrationApp/request/";		// FTP送信先
				public const string ftpUser = "（ユーザ名）";                          // FTPユーザー
        public const string ftpPassword = "（パスワード）";           // FTPパスワード
        /// <summary>
        /// Prepended to a two-digit year, so 09 becomes 2009.
        /// </summary>
        public const string prefixYear = "20";                                      // 年の接頭語

        // 記録作成関連
        public const int speedOver = 4;                                            // オーバースピードを表示する閾値
        public const int error304Range = -9;                                        // エラー304を表示する範囲


        #region 設定画面(part 005)
        public const string INFOMATION_INFNO_NONE = "";                             // メッセージID指定なし(既定の例外メッセージ)
        public const string ComErrorNo = "SETTING_EXCEPTION_E01_1";                 // 設定画面の例外メッセージID
        public const string RESULT_NODATA = "前画面に戻れません。";                  // 例外文言
        public const string PROPMPT_010 = "通信中です。しばらくお待ちください。";    // プログレス表示
        public const string SETTING_SHIFT_JIS = "Shift_JIS";                        // 文字数判定の文字コード
        public const string EMPTY_STRING = "";
        public const string DEFAULT_MANAGER_CODE = "000";                           // 管理コード未入力時の値
        public const string COM_SettingItem = "[設定項目]";                          // 未入力確認メッセージの置換対象
        public const string COM_InputDataMaximumByteNumber = "[入力条件]";           // 入力誤りメッセージの置換対象
        public const string COM_CannotSetForCancel = "[入力条件]";                   // 設定値誤りメッセージの置換対象
        public const string COM_customer = "は全角";                                // 置換文言(全角文字数)
        public const string COM_NumberOfInputCharacters = "は半角";                 // 置換文言(半角文字数)
        public const string COM_InputRange = "は ";                                 // 置換文言(入力範囲)
        public const string COM_SetValue = "は ";                                   // 置換文言(設定可能値)
        public const string COM_AddRanges = " の範囲";                              // 置換文言(範囲の後)
        public const string COM_Comma = ",";                                        // 設定可能値の区切り
        public const int ArrayMinIndex0 = 0;                                        // 最小値
        public const int ArrayMaxIndex3 = 3;                                        // 設定値の最大(3)
        public const int ArrayMaxIndex10 = 10;                                      // 機種固有設定の個数
        public const int InputLimitLength3 = 3;                                     // 管理コードの文字数
        public const int InputLimitLength4 = 4;                                     // 設定値の最小(4)
        public const int InputLimitLength5 = 5;                                     // 使用者情報４の文字数
        public const int InputLimitLength25 = 25;                                   // 使用者情報３の文字数
        public const int InputLimitLength30 = 30;                                   // 使用者情報１の文字数
        public const int InputLimitLength60 = 60;                                   // 使用者情報２の文字数
        public const int InputLimitLength255 = 255;                                 // メールアドレスの文字数
        public const int limitLength1Bit = 1;                                       // 1ビット目の値(設定値の最大)
        public const int limitLength2Bit = 2;                                       // 2ビット目の値
        public const int limitLength4Bit = 4;                                       // 3ビット目の値
        public const int limitLength16Bit = 16;                                     // 5ビット目の値
        public const int limitLength30Bit = 30;                                     // 設定値の最大(30)
        public const int limitLength255 = 255;                                      // 1バイトの最大
        #endregion
    }
}
