/*
 * Holds compile-time constants for the common library: placeholder texts, folder and file names,
 * PDF template names, window and picture sizes, message IDs, validation message fragments, date
 * formats, key prefixes, gas range labels and GPS log fragments. Because they are const, C# copies
 * each value into every assembly that uses it at build time, so a change needs those callers
 * rebuilt too. Some values are built from others: LowerMeasure and LowerReport join a folder name
 * with UpperC, and BumpDateDate_Init reuses datetimeNull. The base views read windowWidth,
 * windowHeight, appShowName, errStartupApplication, msgCaption and the navigation messages.
 */
namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition {

    /// <summary>
    /// Shared constants for display text, folder and file names, report templates, window size and
    /// upload settings.
    /// </summary>
    public class CommonConst {

        // 汎用物品名称
        public const string datetimeNull = "----/--/-- --：--：--";
        /// <summary>
        /// Seven hyphens fill the place of a missing result, as datetimeNull does for a missing
        /// timestamp; datetimeNull keeps the yyyy/MM/dd HH:mm:ss shape but uses full-width colons,
        /// so no DateTime format call produces it.
        /// </summary>
        public const string resultNull = "-------";                                 // Fy4以降 計測結果なし表示形式

        // 各種ファイル関連定数
        public const string appShowName = "Xai CONNECT";                            // アプリケーション略称
        /// <summary>
        /// .NET date format string: four-digit year, two-digit month and two-digit day with no
        /// separators, so log names sort by date as plain text.
        /// </summary>
        public const string logNameDate = "yyyyMMdd";                               // ログファイル名に付与する「日付」形式

        /// <summary>
        /// Each folder name is a bare segment with no separator, so a nested path needs a separator
        /// such as BackSlash between segments.
        /// </summary>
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

        /// <summary>
        /// Template names carry no extension, unlike the image file names further down.
        /// </summary>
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
        /// <summary>
        /// The map names include the .jpg extension, and the working copy differs only by its tmp_
        /// prefix.
        /// </summary>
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
        /// <summary>
        /// Both adjustments are negative, so adding them to a width and height shrinks the frame;
        /// for example, 400 by 300 plus these gives 395 by 290.
        /// </summary>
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
        /// <summary>
        /// Under Shift_JIS a half-width character takes one byte and a full-width one takes two, so
        /// "ABC" measures 3 bytes while three full-width characters measure 6.
        /// </summary>
        public const string SETTING_SHIFT_JIS = "Shift_JIS";                        // 文字数判定の文字コード
        public const string EMPTY_STRING = "";
        /// <summary>
        /// Its three digits match InputLimitLength3, so the default passes the same length rule as
        /// typed input.
        /// </summary>
        public const string DEFAULT_MANAGER_CODE = "000";                           // 管理コード未入力時の値
        public const string COM_SettingItem = "[設定項目]";                          // 未入力確認メッセージの置換対象
        /// <summary>
        /// This token has the same text as COM_CannotSetForCancel, so within one message template
        /// the two cannot be told apart.
        /// </summary>
        public const string COM_InputDataMaximumByteNumber = "[入力条件]";           // 入力誤りメッセージの置換対象
        public const string COM_CannotSetForCancel = "[入力条件]";                   // 設定値誤りメッセージの置換対象
        public const string COM_customer = "は全角";                                // 置換文言(全角文字数)
        public const string COM_NumberOfInputCharacters = "は半角";                 // 置換文言(半角文字数)
        /// <summary>
        /// COM_InputRange and COM_SetValue have identical text ending in a half-width space, and
        /// COM_AddRanges starts with a space, so a range placed between them is spaced on both
        /// sides.
        /// </summary>
        public const string COM_InputRange = "は ";                                 // 置換文言(入力範囲)
        public const string COM_SetValue = "は ";                                   // 置換文言(設定可能値)
        public const string COM_AddRanges = " の範囲";                              // 置換文言(範囲の後)
        /// <summary>
        /// Same text as Comma in the library region below.
        /// </summary>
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
        /// <summary>
        /// Each of these values is 2 to the power of the bit position minus one: bit 1 gives 1, bit
        /// 2 gives 2, bit 3 gives 4 and bit 5 gives 16.
        /// </summary>
        public const int limitLength1Bit = 1;                                       // 1ビット目の値(設定値の最大)
        public const int limitLength2Bit = 2;                                       // 2ビット目の値
        public const int limitLength4Bit = 4;                                       // 3ビット目の値
        public const int limitLength16Bit = 16;                                     // 5ビット目の値
        /// <summary>
        /// 30 is not a power of two, so despite its name this is a plain upper bound and not a bit
        /// value.
        /// </summary>
        public const int limitLength30Bit = 30;                                     // 設定値の最大(30)
        /// <summary>
        /// 255 is 0xFF, the largest value an unsigned byte can hold.
        /// </summary>
        public const int limitLength255 = 255;                                      // 1バイトの最大
        #endregion
            #region 共通ライブラリ（003）

        // 画面の起動・表示エラー
        public const string errStartupApplication = "アプリケーションの起動中にエラーが発生しました。";   // 起動エラー文言
        /// <summary>
        /// Every error MessageBox raised by BaseWindow, BaseNavigationWindow and BasePage uses this
        /// caption.
        /// </summary>
        public const string msgCaption = "エラー";                                  // エラー表示のタイトル
        /// <summary>
        /// BaseNavigationWindow shows this text when its constructor or Loaded handler throws, and
        /// then shuts the process down.
        /// </summary>
        public const string Msg_BaseNavigationWindow_BaseNavigationWindow_Catch_Message = "画面の表示中にエラーが発生しました。アプリケーションを終了します。"; // 画面表示エラー文言
        /// <summary>
        /// BasePage logs this ID at Warning level when navigation fails, and then shuts the
        /// application down.
        /// </summary>
        public const string MSG_IDC00060 = "BASEPAGE_NAVIGATIONFAILED_W01_1";       // ナビゲーション失敗のメッセージID
        public const string MSG_COMMON_EXCEPTION = "COMMON_EXCEPTION_E01_1";        // 例外エラーのメッセージID（ID指定なし時）
        public const string EarlyStartForCreateImage = "COMMON_SENDFAILED_E01_1";   // メール・FTP送信失敗のメッセージID

        // 文字
        public const string Empty = "";                                             // 空文字
        public const string Comma = ",";                                            // カンマ
        /// <summary>
        /// The escaped literal is a single backslash character.
        /// </summary>
        public const string BackSlash = "\\";                                      // パス区切り
        /// <summary>
        /// A carriage return followed by a line feed, the Windows line break.
        /// </summary>
        public const string ReturnCode = "\r\n";                                    // 改行
        public const string DoubleQuote = "\"";                                     // ダブルクォーテーション
        /// <summary>
        /// Replacing each straight quote with this full-width mark gives text that no longer
        /// contains DoubleQuote.
        /// </summary>
        public const string DoubleQuoteConvert = "”";                               // ダブルクォーテーションの置換後（全角）
        public const string UpperA = "(";                                           // ガス種類の前
        public const string UpperE = ")";                                           // ガス種類の後
        /// <summary>
        /// This is also the joining character inside LowerMeasure and LowerReport.
        /// </summary>
        public const string UpperC = "_";                                           // キー・ファイル名の区切り

        // キー・ファイル名の先頭
        public const string LowerMeasure = measureFolderName + UpperC;              // 計測キーの先頭
        public const string LowerReport = reportFolderName + UpperC;                // レポートキーの先頭
        /// <summary>
        /// A single letter that, unlike the two prefixes above, is not built from
        /// profileFolderName.
        /// </summary>
        public const string LowerProfile = "P";                                     // プロファイルキーの先頭
        public const string LowerLogFileName = "リードログ取得";                     // リードログファイル名の先頭
        /// <summary>
        /// The extension includes its leading dot, so it is appended directly to a base name.
        /// </summary>
        public const string DotLog = ".log";                                        // 台帳ファイルの拡張子

        // 日時形式
        public const string DateFormatDay = "yyyy/MM/dd HH:mm:ss";                  // 日時
        /// <summary>
        /// Same pattern as logNameDate.
        /// </summary>
        public const string DateFormat8 = "yyyyMMdd";                               // 日付（8桁）
        /// <summary>
        /// Always 14 digits with no separators, so keys that carry this stamp sort in time order as
        /// plain text.
        /// </summary>
        public const string DateNutTime = "yyyyMMddHHmmss";                         // キーの日時（区切りなし）
        /// <summary>
        /// Shares datetimeNull's text, so an uncalibrated date shows the same dashes as any other
        /// missing timestamp.
        /// </summary>
        public const string BumpDateDate_Init = datetimeNull;                       // 最終校正日の初期値（未実施）

        // 707 ガス濃度の段階表示
        public const string UpperS = "S";                                           // Sレンジ
        public const string UpperL = "L";                                           // Lレンジ
        public const string UpperH = "H";                                           // Hレンジ
        /// <summary>
        /// Labels are kept as strings so trailing zeros survive; formatting the double 0.10 with
        /// default settings would give "0.1" and lose the "&lt;0.10" form.
        /// </summary>
        public const string LessThanZeroPointZeroTwo = "<0.02";
        public const string LessThanZeroPointZeroThree = "<0.03";
        public const string LessThanZeroPointZeroSix = "<0.06";
        public const string LessThanZeroPointOneZero = "<0.10";
        public const string LessThanZeroPointOneThree = "<0.13";
        public const string LessThanZeroPointTwoZero = "<0.20";
        public const string LessThanZeroPointThreeZero = "<0.30";
        public const string LessThanZeroPointFiveZero = "<0.50";
        /// <summary>
        /// These three have no "&lt;" sign and, like the ones above, keep one decimal place as
        /// text.
        /// </summary>
        public const string TwoZeroPointZero = "20.0";
        public const string OneZeroPointZero = "10.0";
        public const string OneFiveZeroPointZero = "150.0";
        public const string LessThanOneZeroZero = "<100";
        public const string LessThanTwoZeroZero = "<200";
        public const string LessThanFiveZeroZero = "<500";
        public const string LessThanEightZeroZero = "<800";
        public const string LessThanOneZeroZeroZero = "<1000";
        public const string LessThanTwoZeroZeroZero = "<2000";
        public const string LessThanFiveZeroZeroZero = "<5000";
        /// <summary>
        /// The only unprefixed value in the integer-style group.
        /// </summary>
        public const string OneZeroZeroZeroZero = "10000";

        // メール送信
        public const string GasDetecterDataSend = "ガス検知器データ送信：";          // 件名の先頭
        /// <summary>
        /// The body is DataSendBody1, then the data kind, then DataSendBody2, whose CRLF puts the
        /// attachment notice on its own line.
        /// </summary>
        public const string DataSendBody1 = "ガス検知器の";                         // 本文（種別の前）
        public const string DataSendBody2 = "を送信します。\r\n添付ファイルをご確認ください。"; // 本文（種別の後）

        // ログ出力名
        public const string LowerMain = "main";                                     // メール送信
        public const string LowerLedger = "ledger";                                 // 台帳送信
        public const string RepairGpsData = "RepairGpsData";                        // GPSエラー修正

        // FTP
        public const string FtpserverUri = "（サーバ名）";                           // 送信先URIのサーバ名（設定のFTPサーバに置き換える）

        // GPSエラー修正のログ
        public const string UploadFileName = "通信読込データ";                       // 取込元ファイル名（機器から読込時）
        /// <summary>
        /// DataUpload and DataUploadEnd bracket a source name, for example "データ取込[通信読込データ]" when
        /// UploadFileName is the source.
        /// </summary>
        public const string DataUpload = "データ取込[";
        public const string DataUploadEnd = "]";
        /// <summary>
        /// These GPS messages begin with a full-width space, which indents them under the import
        /// line.
        /// </summary>
        public const string DoNotChangeDateTime = "　日時変更なし";
        public const string GpsErrorStartChange = "　[GPSエラー]開始日時を終了月に変更";
        public const string GpsErrorEndChange = "　[GPSエラー]終了日時を開始月に変更";
        public const string GpsErrorStartMonthAfter = "　[GPSエラー]最終校正日の月に変更";
        public const string GpsErrorExceedYesterday = "　[GPSエラー]当月に変更";
        public const string GpsErrorSameFile = "　[GPSエラー]同じファイルの取込日時に変更";
        public const string DateTimeChangeFinalCalibDate = "　start：";
        /// <summary>
        /// After the full-width space, a half-width space pads "endt" to the width of "start", so
        /// start and end values line up; SetFinalBumpDate has the same text.
        /// </summary>
        public const string DateTimeChangeEnd = "　 endt：";
        public const string OnetimeOutOfStart = "　start：";
        public const string SetFinalBumpDate = "　 endt：";
        public const string NewBySlash = " → ";

        #endregion

        #region 地図エクスポート

        /// <summary>
        /// Function name written to the log for the map export screen.
        /// </summary>
        public const string CONTROL_ID_MEASURE_LIST_MAP_EXPORT = "MapExport";      // 地図エクスポート画面（ログに書く機能名）
        /// <summary>
        /// Placed right after "&lt;" it forms the opening of a closing tag, for example "&lt;/"
        /// followed by a tag name.
        /// </summary>
        public const string SLASH = "/";                                            // 閉じタグの斜線

        #endregion

    }
}
