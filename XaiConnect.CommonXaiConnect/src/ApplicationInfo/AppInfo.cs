/*
 * Holds the settings and session values that the main window, sub windows and other classes share
 * through one AppInfo object. AppConfigInfo, PreviousInfo and the types nested in them carry
 * XmlElement and XmlRoot attributes, so XmlSerializer can read and write them as XML with element
 * names matching the property names. XmlSerializer runs the parameterless constructor before it
 * sets the elements it finds. The defaults assigned in the AppConfigInfo and ComuConfigInfo
 * constructors therefore stay in place for any element the file leaves out. Serial settings use
 * the System.IO.Ports Parity and StopBits enums directly.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;

using System.Collections.Generic;
using System.IO.Ports;
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo
{
	// メインウィンドウ、サブウィンドウ、クラス間でやりとりする情報
	public class AppInfo
	{
		// 端末単位の環境設定情報。端末ごとに 1 つずつ存在する。
		// ↓AppConfig.xml
		public TerminalConfigInfo TerminalConfigInfo { get; set; }

		// アプリケーション情報。
		// ↓AppConfig.xml
		public AppConfigInfo AppConfigInfo { get; set; }

		// 「前回時」情報。
		// ↓Previous.xml
		public PreviousInfo PreviousInfo { get; set; }

		// アプリ動作中にやりとりされるキー情報
		public AppKeyInfo AppKeyInfo { get; set; }

		// 動作中にキャッシュされる環境設定情報
		public EnvSettingInfo EnvSettingInfo { get; set; }

		// 画面で使うメッセージID・文字列
		public CommonResources.CommonStrings CommonStrings { get; set; }
	}


	// 端末単位の設定情報
	public class TerminalConfigInfo
	{
		// ルートパス
		public string RootPath { get; set; }

		// アプリバージョン
		public string AppVersion { get; set; }

		// データフォルダ＋端末番号フォルダのパス
		// このフォルダに、マスター別のフォルダが含まれる
		public string UseDataFolderPath { get; set; }

		// データフォルダのパス
		public string DataFolderPath { get; set; }

		// システムフォルダのパス
		public string SystemFolderPath { get; set; }

		// テンポラリ保存先
		public string TempFolderPath { get; set; }

		// HTML保存先
		public string HtmlFolderPath { get; set; }

		// ログ保存先
		public string LogFolderPath { get; set; }

		// ログ出力先変数表示
		public string OutputLogVariableName { get; set; }
	}


	// アプリケーション設定情報
	public class AppConfigInfo
	{
		// データフォルダ
		[XmlElement("DataFolder")]
		public string DataFolder { get; set; }


		// ログ出力レベル (0:なし、1:エラーのみ、2:エラーと警告、3:すべて)
		[XmlElement("OutputLogLevel")]
		public int OutputLogLevel { get; set; }

		// アプリ起動モード (0:GUI, 1:コマンドライン)
		[XmlElement("AppStartingMode")]
		public int AppStartingMode { get; set; }

		// XML 圧縮モード (0:圧縮なし、1:圧縮あり)
		[XmlElement("XmlZipMode")]
		public int XmlZipMode { get; set; }

		// FTP サーバー
		[XmlElement("FtpServer")]
		public string FtpServer { get; set; }

		// FTP ユーザー
		[XmlElement("FtpUser")]
		public string FtpUser { get; set; }

		// FTP パスワード
		[XmlElement("FtpPassword")]
		public string FtpPassword { get; set; }

		// サーバー URL
		[XmlElement("ServerUrl")]
		public string ServerUrl { get; set; }


		// 通信関連の設定
		[XmlElement("ComuInfo")]
		public ComuConfigInfo ComuInfo { get; set; }

		// メール関連の設定
		[XmlElement("MailInfo")]
		public MailConfigInfo MailInfo { get; set; }

		/// <summary>
		/// PDF output settings; PdfConfigInfo has no members, so this serializes as an empty
		/// element.
		/// </summary>
		[XmlElement("PdfInfo")]
		public PdfConfigInfo PdfInfo { get; set; }

		/// <summary>
		/// KML output settings; the constructor creates an instance, so the property is non-null
		/// even when the XML omits the element.
		/// </summary>
		[XmlElement("KmlInfo")]
		public KmlConfigInfo KmlInfo { get; set; }

		/// <summary>
		/// GPX output settings; the constructor creates an instance in the same way as the KML
		/// settings.
		/// </summary>
		[XmlElement("GpxInfo")]
		public GpxConfigInfo GpxInfo { get; set; }

		/// <summary>
		/// CSV output settings; the constructor creates an instance in the same way as the KML
		/// settings.
		/// </summary>
		[XmlElement("CsvInfo")]
		public CsvConfigInfo CsvInfo { get; set; }



		// テストモードのときに利用する用途

		// バージョンチェックを無効にする場合はtrue
		[XmlElement("DisableVersionCheck")]
		public bool DisableVersionCheck { get; set; }

		// 右下の「コンテンツ」ボタンを非表示にする場合はtrue
		[XmlElement("HiddenContntsButton")]
		public bool HiddenContntsButton { get; set; }

		// 特殊なバージョン的表示をする場合は設定
		[XmlElement("SpecialVersionString")]
		public string SpecialVersionString { get; set; }


		/// <summary>
		/// Defaults for a fresh configuration, which remain for any element missing when the object
		/// is deserialized.
		/// </summary>
		public AppConfigInfo()
		{
			DataFolder = string.Empty;
			// Log level 1 means errors only, start mode 0 means GUI and XML mode 1 means
			// compressed, following the codes listed on those properties.
			OutputLogLevel = 1;
			AppStartingMode = 0;
			XmlZipMode = 1;
			FtpServer = string.Empty;
			// The FTP login is read from AppConfig.xml; without it the built-in account stays.
			FtpUser = CommonConst.ftpUser;
			FtpPassword = CommonConst.ftpPassword;
			ServerUrl = string.Empty;
			// Nested settings objects are created here so callers can read their members without
			// null checks. MailInfo is not created, so it stays null unless the XML supplies it.
			ComuInfo = new ComuConfigInfo();
			PdfInfo = new PdfConfigInfo();
			KmlInfo = new KmlConfigInfo();
			GpxInfo = new GpxConfigInfo();
			CsvInfo = new CsvConfigInfo();

			// Test-mode switches start off, and the special version string starts empty.
			DisableVersionCheck = false;
			HiddenContntsButton = false;
			SpecialVersionString = string.Empty;
		}
	}


	// 前回時情報
	[XmlRoot(ElementName = "PreviousInfo")]
	public class PreviousInfo
	{
		// 直近の通信で使用したシリアルポート名
		[XmlElement("PreComPort")]
		public string PreComPort { get; set; }

		// 出力先前回指定フォルダ
		[XmlElement("ReportSaveFolder")]
		public string ReportSaveFolder { get; set; }

		// CSV出力先前回指定フォルダ
		[XmlElement("CsvSaveFolder")]
		public string CsvSaveFolder { get; set; }

		// 画像出力先前回指定フォルダ
		[XmlElement("PicSaveFolder")]
		public string PicSaveFolder { get; set; }

		// KML出力先前回指定フォルダ
		[XmlElement("KmlSaveFolder")]
		public string KmlSaveFolder { get; set; }

		// GPX出力先前回指定フォルダ
		[XmlElement("GpxSaveFolder")]
		public string GpxSaveFolder { get; set; }

		// SD読み取り元前回指定フォルダ
		[XmlElement("SdSelectedFolder")]
		public string SdSelectedFolder { get; set; }


		// 環境設定情報
		[XmlElement("Settings")]
		public List<SettingInfo> Settings { get; set; }

		// EEPROMの共通設定情報
		[XmlElement("Eeproms")]
		public List<EepromInfo> Eeproms { get; set; }


		// 管理者情報
		[XmlElement("AdminInfo")]
		public AdminInfo AdminInfo { get; set; }

		// 押印を指定したかどうか
		[XmlElement("SelectedStamp")]
		public string SelectedStamp { get; set; }
	}
	// 環境設定情報
	public class SettingInfo
	{
		// 設定名
		[XmlElement("Name")]
		public string Name { get; set; }

		// 設定値
		[XmlElement("Value")]
		public List<string> Value { get; set; }
	}


	// メール設定情報
	public class MailConfigInfo
	{
		// SMTP サーバー
		[XmlElement("SmtpServer")]
		public string SmtpServer { get; set; }

		// SMTP ポート
		[XmlElement("SmtpPort")]
		public int SmtpPort { get; set; }

		// SMTP 認証方法
		[XmlElement("AuthMethod")]
		public int AuthMethod { get; set; }

		// SMTP 認証ユーザー名
		[XmlElement("AuthUserName")]
		public string AuthUserName { get; set; }

		// SMTP 認証パスワード
		[XmlElement("AuthPassword")]
		public string AuthPassword { get; set; }

		// 管理者メールアドレス
		[XmlElement("AdminMailAddress")]
		public string AdminMailAddress { get; set; }
	}


	// 通信設定情報
	[XmlRoot(ElementName = "ComuConfigInfo")]
	public class ComuConfigInfo
	{
		// ボーレート
		[XmlElement("BaudRate")]
		public int BaudRate { get; set; }

		// パリティビット
		[XmlElement("Parity")]
		public Parity Parity { get; set; }

		// データビット
		[XmlElement("DataBits")]
		public int DataBits { get; set; }

		// ストップビット
		[XmlElement("StopBits")]
		public StopBits StopBits { get; set; }


		// 通信タイムアウト秒数
		[XmlElement("TimeoutSecond")]
		public int TimeoutSecond { get; set; }

		// 通信タイムアウト秒数(２回目)
		[XmlElement("TimeoutSecond2")]
		public int TimeoutSecond2 { get; set; }

		// 消去タイムアウト秒数
		[XmlElement("EraseTimeoutSecond")]
		public int EraseTimeoutSecond { get; set; }

		// ファームウェア書き込み回数
		[XmlElement("FirmwareRetryCount")]
		public int FirmwareRetryCount { get; set; }


		/// <summary>
		/// Serial defaults are 9600 baud with 8 data bits, no parity and one stop bit (8N1). Each
		/// value is kept when the XML omits its element.
		/// </summary>
		public ComuConfigInfo()
		{
			BaudRate = 9600;
			Parity = Parity.None;
			DataBits = 8;
			StopBits = StopBits.One;
			// The first communication wait is 2 seconds and the second is 10. Erasing allows 30
			// seconds, and firmware writing allows 3 attempts.
			TimeoutSecond = 2;
			TimeoutSecond2 = 10;
			EraseTimeoutSecond = 30;
			FirmwareRetryCount = 3;
		}
	}


	// PDF出力設定情報
	[XmlRoot(ElementName = "PdfConfigInfo")]
	public class PdfConfigInfo
	{

	}


	// 管理者情報
	public class AdminInfo
	{
		// メールアドレス
		[XmlElement("MailAddress")]
		public string MailAddress { get; set; }

		// 認証コード
		[XmlElement("DistinctCode")]
		public string DistinctCode { get; set; }

		// 業務用キー
		[XmlElement("ApprovalKey")]
		public string ApprovalKey { get; set; }
	}
}
