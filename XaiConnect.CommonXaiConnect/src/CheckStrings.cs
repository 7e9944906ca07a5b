/*
 * Holds the message ids and fixed strings the input checks use, each wrapped in an Entry whose
 * GetValue returns the string given to its constructor. MessageIds holds resource keys for the
 * required, length, line count, line length and fixed-length errors. Texts holds the joining
 * words, placeholders, newline strings, the encoding name used for byte counts and the half-width
 * alphanumeric pattern. All entries are static readonly, so each nested class creates them once
 * and they are then shared.
 */
namespace PeltaLio.XaiConnect.CommonXaiConnect.Class
{
	/// <summary>
	/// 入力チェック（CheckLibrary）が使うメッセージIDと文字列
	/// </summary>
	public static class CheckStrings
	{
		/// <summary>
		/// 入力チェック用文字列の項目
		/// </summary>
		public class Entry
		{
			/// <summary>
			/// 値
			/// </summary>
			private readonly string value;

			/// <summary>
			/// コンストラクタ
			/// </summary>
			/// <param name="value">値</param>
			public Entry(string value)
			{
				// The value is stored as given; nothing here trims or checks it.
				this.value = value;
			}

			/// <summary>
			/// 値を取得する
			/// </summary>
			/// <returns>値</returns>
			public string GetValue()
			{
				// Entry has no setter, so every caller sharing a static Entry reads the same
				// string for the life of the program.
				return this.value;
			}
		}

		/// <summary>
		/// 入力チェックのメッセージID（PeltaLio.XaiConnect.Resource.Message のキー）
		/// </summary>
		public static class MessageIds
		{
			/// <summary>必須入力エラー</summary>
			public static readonly Entry Required = new Entry("CHECK_REQUIRED_W01_1");
			/// <summary>最大文字数エラー</summary>
			public static readonly Entry MaxLength = new Entry("CHECK_MAXLENGTH_W01_1");
			/// <summary>最大行数エラー</summary>
			public static readonly Entry MaxLine = new Entry("CHECK_MAXLINE_W01_1");
			/// <summary>1行の最大文字数エラー</summary>
			public static readonly Entry LineLength = new Entry("CHECK_LINELENGTH_W01_1");
			/// <summary>固定桁数エラー</summary>
			public static readonly Entry FixedLength = new Entry("CHECK_FIXEDLENGTH_W01_1");
		}

		/// <summary>
		/// 入力チェックの文字列（区切り、置換文字、エンコーディング、書式、文言）
		/// </summary>
		public static class Texts
		{
			/// <summary>ログ出力名（生成元のクラス名）</summary>
			public static readonly Entry FuncName = new Entry("CheckLibrary");
			/// <summary>項目の区切り</summary>
			public static readonly Entry ItemSeparator = new Entry("、");
			/// <summary>行番号の後</summary>
			public static readonly Entry LineSuffix = new Entry("行目");
			/// <summary>必須メッセージの置換対象</summary>
			public static readonly Entry RequiredPlaceholder = new Entry("{0}");
			/// <summary>項目名と対象の間</summary>
			public static readonly Entry NameToTarget = new Entry("の");
			/// <summary>必須メッセージの対象の後</summary>
			public static readonly Entry RequiredSuffix = new Entry(string.Empty);
			/// <summary>桁数メッセージの置換対象</summary>
			public static readonly Entry LengthPlaceholder = new Entry("{0}");
			/// <summary>対象と桁数の間</summary>
			public static readonly Entry TargetToLength = new Entry("は");
			/// <summary>項目名と桁数の間</summary>
			public static readonly Entry NameToLength = new Entry("は");
			/// <summary>数えない改行（CRLF）</summary>
			public static readonly Entry CrLf = new Entry("\r\n");
			/// <summary>改行の置換後（数えない）</summary>
			public static readonly Entry NewLineReplacement = new Entry(string.Empty);
			/// <summary>数えない改行（LF）</summary>
			public static readonly Entry Lf = new Entry("\n");
			/// <summary>バイト数を数えるエンコーディング</summary>
			public static readonly Entry ByteCountEncoding = new Entry("Shift_JIS");
			/// <summary>半角の文言</summary>
			public static readonly Entry HalfWidthText = new Entry("は半角");
			/// <summary>半角英数字の文言</summary>
			public static readonly Entry HalfWidthAlphanumericText = new Entry("は半角英数字");
			/// <summary>半角英数字の書式</summary>
			public static readonly Entry AlphanumericPattern = new Entry("^[0-9a-zA-Z]+$");
		}
	}
}
