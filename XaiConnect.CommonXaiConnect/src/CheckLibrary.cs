/*
 * Validates text input: required values, length measured as a byte count in a configured encoding,
 * regex formats, line counts and per-line lengths of a WPF TextBox, and single-byte strings with
 * length ranges. Each check reports its first failure through a shared CommonLibrary, filling a
 * MessageDispInfo with a message id, a placeholder (BeforeString) and the text to put in it
 * (AfterString). Most methods return CheckResults OK/Err. CheckHalfString returns a bool instead.
 * CheckPattern, CheckMaxLength and CheckRequired show no message, so callers can use them on their
 * own.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Windows;
using System.Text;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
namespace PeltaLio.XaiConnect.CommonXaiConnect.Class
{
	/// <summary>
	/// 入力チェック クラス
	/// </summary>
	public class CheckLibrary
	{
		/// <summary>
		/// 共通処理
		/// </summary>
		private CommonLibrary _common;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="appInfo">アプリケーション情報</param>
		/// <param name="owner">親ウィンドウ</param>
		public CheckLibrary(AppInfo appInfo, Window owner)
		{
			// Built once per instance, so every message from this instance is shown with the same
			// owner window and function name.
			_common = new CommonLibrary(appInfo, owner, CheckStrings.Texts.FuncName.GetValue());
		}

		/// <summary>
		/// 複数テキストボックスの入力チェック処理
		/// </summary>
		/// <param name="name">項目名称</param>
		/// <param name="list">チェックリスト（配列[0]：項目名 [1]：値）</param>
		/// <param name="maxLength">項目の最大長</param>
		/// <param name="isRequired">必須チェックを行うかどうか</param>
		/// <returns>チェック結果（OK：問題なし、Err：チェックエラー）</returns>
		public CommonEnum.CheckResults CheckTextList(string name, List<string[]> list, int? maxLength, bool isRequired)
		{
			// 必須チェック
			if (isRequired)
			{
				// Collects the names of all empty items so that one message lists every one of
				// them. Each name gets LineSuffix, and names are joined by ItemSeparator, e.g.
				// items "A" and "B" give A+suffix+separator+B+suffix.
				string cols = string.Empty;
				// Each entry must hold at least two elements: [0] is the item name, [1] is the
				// value.
				for (int i = 0; i < list.Count; i++)
				{
					string val = list[i][1];
					if (this.CheckRequired(val) == CommonEnum.CheckResults.Err)
					{
						if (!string.IsNullOrEmpty(cols))
						{
							cols += CheckStrings.Texts.ItemSeparator.GetValue();
						}
						cols += list[i][0] + CheckStrings.Texts.LineSuffix.GetValue();
					}
				}
				// A required failure returns at once, so the length check only runs when every
				// required item has a value.
				if (!string.IsNullOrEmpty(cols))
				{
					MessageDispInfo info = new MessageDispInfo();
					info.MessageId = CheckStrings.MessageIds.Required.GetValue();
					info.BeforeString = CheckStrings.Texts.RequiredPlaceholder.GetValue();
					info.AfterString = name + CheckStrings.Texts.NameToTarget.GetValue() + cols + CheckStrings.Texts.RequiredSuffix.GetValue();
					this._common.ShowMessage(info);

					// 処理を抜ける
					return CommonEnum.CheckResults.Err;
				}
			}

			// 最大バイト
			if (maxLength.HasValue)
			{
				// Same collection as the required pass, but for values whose byte count is over
				// the limit.
				string cols = string.Empty;
				for (int i = 0; i < list.Count; i++)
				{
					string val = list[i][1];
					if (this.CheckMaxLength(val, maxLength) == CommonEnum.CheckResults.Err)
					{
						if (!string.IsNullOrEmpty(cols))
						{
							cols += CheckStrings.Texts.ItemSeparator.GetValue();
						}
						cols += list[i][0] + CheckStrings.Texts.LineSuffix.GetValue();
					}
				}
				if (!string.IsNullOrEmpty(cols))
				{
					MessageDispInfo info = new MessageDispInfo();
					info.MessageId = CheckStrings.MessageIds.MaxLength.GetValue();
					info.BeforeString = CheckStrings.Texts.LengthPlaceholder.GetValue();
					// Unlike CheckText, this message lists the failing items between the group
					// name and the limit.
					info.AfterString = name + CheckStrings.Texts.NameToTarget.GetValue() + cols + CheckStrings.Texts.TargetToLength.GetValue() + maxLength;
					this._common.ShowMessage(info);

					// 処理を抜ける
					return CommonEnum.CheckResults.Err;
				}
			}

			// OK
			return CommonEnum.CheckResults.OK;
		}

		/// <summary>
		/// テキストボックスの入力チェック処理
		/// </summary>
		/// <param name="name">項目名称</param>
		/// <param name="value">値</param>
		/// <param name="maxLength">項目の最大長</param>
		/// <param name="isRequired">必須チェックを行うかどうか</param>
		/// <returns>チェック結果（OK：問題なし、Err：チェックエラー）</returns>
		public CommonEnum.CheckResults CheckText(string name, string value, int? maxLength, bool isRequired)
		{
			// 必須チェック
			if (isRequired)
			{
				// Null and empty both fail here; a value of only spaces passes.
				if (this.CheckRequired(value) == CommonEnum.CheckResults.Err)
				{
					MessageDispInfo info = new MessageDispInfo();
					info.MessageId = CheckStrings.MessageIds.Required.GetValue();
					info.BeforeString = CheckStrings.Texts.RequiredPlaceholder.GetValue();
					info.AfterString = name;
					this._common.ShowMessage(info);
					return CommonEnum.CheckResults.Err;
				}
			}

			// 最大バイト
			if (CheckMaxLength(value, maxLength) == CommonEnum.CheckResults.Err)
			{
				MessageDispInfo info = new MessageDispInfo();
				info.MessageId = CheckStrings.MessageIds.MaxLength.GetValue();
				info.BeforeString = CheckStrings.Texts.LengthPlaceholder.GetValue();
				info.AfterString = name + CheckStrings.Texts.NameToLength.GetValue() + maxLength;
				this._common.ShowMessage(info);

				// 処理を抜ける
				return CommonEnum.CheckResults.Err;
			}

			// OK
			return CommonEnum.CheckResults.OK;
		}

		/// <summary>
		/// テキストボックスの書式チェック処理
		/// </summary>
		/// <param name="value">値</param>
		/// <param name="pattern">書式</param>
		/// <returns>チェック結果（OK：問題なし、Err：チェックエラー）</returns>
		public CommonEnum.CheckResults CheckPattern(string value, string pattern)
		{
			// An empty pattern means no format rule, and an empty value is not checked, so both
			// return OK. Neither case shows a message.
			if (!string.IsNullOrEmpty(pattern))
			{
				Regex reg = new Regex(pattern);
				if (!string.IsNullOrEmpty(value))
				{
					// IsMatch succeeds on a match anywhere in the value, so only anchored patterns
					// check the whole string.
					if (reg.IsMatch(value) == false)
					{
						return CommonEnum.CheckResults.Err;
					}
				}
			}
			
			return CommonEnum.CheckResults.OK;
		}

		/// <summary>
		/// 最大バイトのチェック処理
		/// </summary>
		public CommonEnum.CheckResults CheckMaxLength(string value, int? maxLength)
		{
			// Null or empty values and a null limit always pass.
			if (!string.IsNullOrEmpty(value))
			{
				if (maxLength.HasValue)
				{
					// CRLF is replaced before LF. In the other order, the CR of each CRLF would be
					// left behind and counted as an extra byte.
					string sjisCode = value.Replace(CheckStrings.Texts.CrLf.GetValue(), CheckStrings.Texts.NewLineReplacement.GetValue()).Replace(CheckStrings.Texts.Lf.GetValue(), CheckStrings.Texts.NewLineReplacement.GetValue());
					// The limit counts bytes, not characters. For example, maxLength 10 allows 20
					// bytes, and a value that encodes to 21 bytes fails.
					int length = maxLength.Value * 2;
					Encoding enc = Encoding.GetEncoding(CheckStrings.Texts.ByteCountEncoding.GetValue());
					int byteNum = enc.GetByteCount(sjisCode);
					if (length < byteNum)
					{
						return CommonEnum.CheckResults.Err;
					}
				}
			}
			return CommonEnum.CheckResults.OK;
		}

		/// <summary>
		/// 必須チェック処理
		/// </summary>
		/// <param name="value">値</param>
		/// <returns>チェック結果（OK：問題なし、Err：チェックエラー）</returns>
		public CommonEnum.CheckResults CheckRequired(string value)
		{
			if (string.IsNullOrEmpty(value))
			{
				return CommonEnum.CheckResults.Err;
			}
			return CommonEnum.CheckResults.OK;
		}

		/// <summary>
		/// 行数チェック
		/// </summary>
		/// <param name="name">項目名</param>
		/// <param name="textBox">テキストボックス</param>
		/// <param name="maxLineCount">最大行数</param>
		/// <param name="maxLineTextCount">1行の文字数</param>
		/// <returns>チェック結果（OK：問題なし、Err：チェックエラー）</returns>
		public CommonEnum.CheckResults CheckTextLineCount(string name, TextBox textBox, int? maxLineCount, int? maxLineTextCount)
		{
			// 行数チェック
			if ((maxLineCount != null) && (textBox.LineCount > maxLineCount))
			{
				MessageDispInfo info = new MessageDispInfo();
				info.MessageId = CheckStrings.MessageIds.MaxLine.GetValue();
				info.BeforeString = CheckStrings.Texts.LengthPlaceholder.GetValue();
				info.AfterString = name +  CheckStrings.Texts.NameToLength.GetValue() + maxLineCount;
				this._common.ShowMessage(info);
				
				return CommonEnum.CheckResults.Err;
			}

			// 文字数チェック
			if (maxLineTextCount != null)
			{
				string lineCols = string.Empty;
				// GetLineText can include the line's break characters. They are replaced the same
				// way as in CheckMaxLength before the bytes are counted.
				for (int lineIndex = 0; lineIndex < textBox.LineCount; lineIndex++)
				{
					string sjisCode = textBox.GetLineText(lineIndex).Replace(CheckStrings.Texts.CrLf.GetValue(), CheckStrings.Texts.NewLineReplacement.GetValue()).Replace(CheckStrings.Texts.Lf.GetValue(), CheckStrings.Texts.NewLineReplacement.GetValue());
					// Same rule as CheckMaxLength: each line may take twice maxLineTextCount in
					// bytes.
					int length = maxLineTextCount.Value * 2;
					Encoding enc = Encoding.GetEncoding(CheckStrings.Texts.ByteCountEncoding.GetValue());
					int byteNum = enc.GetByteCount(sjisCode);

					if (byteNum > length)
					{
						if (!string.IsNullOrEmpty(lineCols))
						{
							lineCols += CheckStrings.Texts.ItemSeparator.GetValue();
						}
						// Line numbers in the message start at 1, so the first line is reported as
						// 1.
						lineCols = lineCols +  (lineIndex+1) + CheckStrings.Texts.LineSuffix.GetValue();
					}
				}

				if (!string.IsNullOrEmpty(lineCols))
				{
					MessageDispInfo info = new MessageDispInfo();
					info.MessageId = CheckStrings.MessageIds.LineLength.GetValue();
					info.BeforeString = CheckStrings.Texts.LengthPlaceholder.GetValue();
					info.AfterString = name + CheckStrings.Texts.NameToTarget.GetValue() + lineCols + CheckStrings.Texts.TargetToLength.GetValue() + maxLineTextCount;
					this._common.ShowMessage(info);

					// 処理を抜ける
					return CommonEnum.CheckResults.Err;
				}
			}
			
			// OK
			return CommonEnum.CheckResults.OK;
		}

		/// <summary>
		/// 文字数チェック
		/// </summary>
		/// <param name="name">項目名</param>
		/// <param name="value">項目値</param>
		/// <param name="minLength">最小桁数</param>
		/// <param name="maxLength">最大桁数</param>
		/// <param name="isEisuu">英数字の場合は True</param>
		/// <returns>チェック結果（True：問題なし、False：チェックエラー）</returns>
		public bool CheckHalfString(string name, string value, int minLength, int maxLength, bool isEisuu)
		{
			//半角文字列チェック
			string strMsg = CheckStrings.Texts.HalfWidthText.GetValue();
			// strMsg goes into every message below, so the alphanumeric wording appears even for
			// length errors.
			if (isEisuu)
			{
				strMsg = CheckStrings.Texts.HalfWidthAlphanumericText.GetValue();
			}

			// The value must not be null, because its Length and byte count are read.
			if (CheckIsHalfString(value) == false)
			{
				MessageDispInfo info = new MessageDispInfo();
				info.MessageId = CheckStrings.MessageIds.MaxLength.GetValue();
				info.BeforeString = CheckStrings.Texts.LengthPlaceholder.GetValue();
				info.AfterString = name + (strMsg) + maxLength;
				this._common.ShowMessage(info);
				return false;
			}

			if (isEisuu == true)
			{
				if (value.Length > 0)
				{
					// Only checked for non-empty values; an empty string skips the format rule.
					if (System.Text.RegularExpressions.Regex.Match(value, CheckStrings.Texts.AlphanumericPattern.GetValue()).Success == false)
					{
						MessageDispInfo info = new MessageDispInfo();
						info.MessageId = CheckStrings.MessageIds.MaxLength.GetValue();
						info.BeforeString = CheckStrings.Texts.LengthPlaceholder.GetValue();
						info.AfterString = name + (strMsg) + maxLength;
						this._common.ShowMessage(info);
						return false;
					}
				}
			}

			//最大桁数サイズチェック
			if (minLength == 0 && value.Length > maxLength)
			{
				MessageDispInfo info = new MessageDispInfo();
				info.MessageId = CheckStrings.MessageIds.MaxLength.GetValue();
				info.BeforeString = CheckStrings.Texts.LengthPlaceholder.GetValue();
				info.AfterString = name + (strMsg) + maxLength;
				this._common.ShowMessage(info);
				return false;
			}

			//固定桁数チェック
			else if (minLength == maxLength && value.Length != maxLength)
			{
				MessageDispInfo info = new MessageDispInfo();
				info.MessageId = CheckStrings.MessageIds.FixedLength.GetValue();
				info.BeforeString = CheckStrings.Texts.LengthPlaceholder.GetValue();
				info.AfterString = name + (strMsg) + maxLength;
				this._common.ShowMessage(info);
				return false;
			}

			//最小桁数～最大桁数
			else if (value.Length < minLength || value.Length > maxLength)
			{
				MessageDispInfo info = new MessageDispInfo();
				info.MessageId = CheckStrings.MessageIds.MaxLength.GetValue();
				info.BeforeString = CheckStrings.Texts.LengthPlaceholder.GetValue();
				info.AfterString = name + (strMsg) + maxLength;
				this._common.ShowMessage(info);
				return false;
			}

			return true;
		}

		/// <summary>
		/// 半角文字列かどうかをチェックする
		/// </summary>
		private bool CheckIsHalfString(string str)
		{
			// True when every character encodes to exactly one byte in the configured encoding.
			// For example, "abc" gives 3 bytes for 3 characters.
			return Encoding.GetEncoding(CheckStrings.Texts.ByteCountEncoding.GetValue()).GetByteCount(str) == str.Length;
		}
	}
}
