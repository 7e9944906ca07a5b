/*
 * Collects static helpers for the application: checks on data types and file-name keys, decoding
 * of a model string into gas-kind text, mapping of 707 concentration levels to text and numbers,
 * rebuilding full date-times from time-of-day values, mail and FTP sending, and loading server
 * XML. The class has no fields, so each method works only on its arguments and the objects they
 * reference, and several methods change those objects in place. SetShowData walks a 707 record
 * list twice: the first pass widens alarm flags across short gaps, and the second cuts the records
 * into display groups with peak values, using GetDiffSec, GetPeekAlertDateTime and CalcDistance.
 * UploadLedger builds a LedgerInfo, has it saved under a generated name and passes that name to
 * UploadFtp, which uploads a file in the temp folder and then deletes it whatever the outcome.
 * RepairGpsErrorData scans the 707 records, chooses one of the SetS* date rewrites for each
 * record, all built on ChangeDateTime, and logs what it did.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.Common.Class.SendMail;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.SubFunc.Class.Info;
using Xceed.Wpf.Toolkit;
using Path = System.IO.Path;
using PeltaLio.XaiConnect.Common.Class.EnumExtention;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class
{
    /// <summary>
    /// 共通ユーティリティ
    /// </summary>
    public class CommonXaiConnectUtil
    {
        /// <summary>
        /// データ種別チェック
        /// </summary>
        /// <param name="dataType">データ種別</param>
        /// <returns></returns>
        public static bool checkDataTypes(int dataType)
        {

            // Only these four enum values pass; any other int gives false, including values that
            // the enum does not define.
            if (dataType == (int) Definition.CommonEnum.DataTypes.Type702 ||
                dataType == (int) Definition.CommonEnum.DataTypes.Type707 ||
                dataType == (int) Definition.CommonEnum.DataTypes.Type333 ||
                dataType == (int) Definition.CommonEnum.DataTypes.Type304)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Refills comboItems with one entry per stamp, with the name used as both fields of
        /// ComboItemInfo. Returns selectStamp only when some stamp has exactly that name, so the
        /// caller can keep a selection that is still valid and otherwise fall back to an empty one.
        /// </summary>
        public static string initStampCombo(List<ApplicationInfo.StampInfo> stamps, List<ComboItemInfo> comboItems,
            string selectStamp)
        {
            // OrderBy is a stable sort, so stamps with equal names keep their input order, and
            // each duplicate name still adds its own combo entry.
            var orderList = stamps.OrderBy(s => s.StampName);
            // The caller's list is cleared and refilled in place rather than returned, so entries
            // from an earlier call never remain.
            comboItems.Clear();
            foreach (var e in orderList)
            {
                var name = e.StampName;
                comboItems.Add(new ComboItemInfo(name, name));
            }

            // One match is enough, and duplicates do not matter. The comparison is an ordinal
            // string equality, so a null selectStamp matches only a stamp whose name is also null.
            if (stamps.FindAll(e => e.StampName == selectStamp).Count > 0)
            {
                return selectStamp;
            }
            return string.Empty;
        }

        //テストが修了しない時に、ダブルコーテーションが出ないように置き換え
        public static string ConvertDataGridString(string orgText)
        {
            // Null and empty input come back unchanged, so Replace is never called on a null
            // string.
            if (string.IsNullOrEmpty(orgText))
            {
                return orgText;
            }
            return orgText.Replace(CommonConst.DoubleQuote, CommonConst.DoubleQuoteConvert);
        }

        public static bool checkLogfileName(string fileName)
        {
            // Accepts a name that starts with the prefix and contains exactly one underscore,
            // because Split('_') then yields two parts. For example, prefix plus "_x" gives 2
            // parts and passes, and prefix plus "_x_y" gives 3 and fails. StartsWith(string)
            // compares case-sensitively under the current culture, and a null fileName throws.
            if (fileName.StartsWith(CommonConst.LowerLogFileName) && fileName.Split('_').Length == 2)
            {
                return true;
            }
            return false;
        }

        public static bool checkMeasureKey(string fileName)
        {
            // Needs at least two underscores, because Split must yield three or more parts. For
            // example, prefix plus "_a_b" passes, and prefix plus "_a" fails.
            if (fileName.StartsWith(CommonConst.LowerMeasure) && fileName.Split('_').Length >= 3)
            {
                return true;
            }
            return false;
        }

        public static bool checkReportKey(string fileName)
        {
            // Same shape test as checkLogfileName, but with the report prefix: there must be
            // exactly one underscore.
            if (fileName.StartsWith(CommonConst.LowerReport) && fileName.Split('_').Length == 2)
            {
                return true;
            }
            return false;
        }

        public static bool checkProfileKey(string fileName)
        {
            // There is no underscore test here, only a total length check from 3 to 12 characters,
            // and that length includes the prefix itself.
            if (fileName.StartsWith(CommonConst.LowerProfile) && fileName.Length >= 3 && fileName.Length <= 12)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// OS1.0.3対応：ガスの種類を隠す設定を反映
        /// 702 ガス表示
        /// 機種毎の対象ガスの下4桁により、有効なガスの種類が定義されている
        /// 対象ガスに複数指定があってもデコード処理を返す
        /// </summary>
        /// <param name="DetectorModel">型式</param>
        /// <returns>文字列に変換したガスの種類</returns>
        public static string getStrGasKind702(string DetectorModel)
        {
            // strGasKindAdd stays empty unless a kind is found, so callers get an empty string,
            // not null, for models with no decodable gas.
            string strGasKindAdd = string.Empty;
            string strGasKind = string.Empty;
            // The first 10 hex characters are parsed into a UInt32. Convert.ToUInt32 with base 16
            // throws OverflowException when the value exceeds 0xFFFFFFFF, so the two leading
            // characters must be zero, and DetectorModel needs at least 18 characters or Substring
            // throws.
            UInt32 iModel = Convert.ToUInt32(DetectorModel.Substring(0, 10), 16);
            // The last 8 hex characters hold the second gas in their top byte.
            UInt32 iTargetGas = Convert.ToUInt32(DetectorModel.Substring(10, 8), 16);

            // GetBitValue counts bit positions from the most significant bit, so position 5 is the
            // mask 0x04000000. When that bit is set, two separate bytes each name a kind.
            // Otherwise, a single flag bit names the kind.
            if ( GetBitValue(iModel, 5, 5) == 1 )
            {
                // ATDの対象ガスは末尾1バイト
                CommonEnum.GasKinds atd = (CommonEnum.GasKinds)(GetBitValue(iModel, 24, 31));
                // Positions 0 to 7 select the top byte of iTargetGas; for example, 0x12000000
                // yields 0x12.
                CommonEnum.GasKinds dtc = (CommonEnum.GasKinds)(GetBitValue(iTargetGas, 0, 7));
                // The second kind is appended only after a non-Null first kind. If atd is Null,
                // the result stays empty even when dtc holds a kind.
                if (atd != CommonEnum.GasKinds.Null)
                {
                    strGasKind = atd.ToText();
                    if (dtc != CommonEnum.GasKinds.Null)
                    {
                        strGasKind += CommonConst.Comma;
                        strGasKind += dtc.ToText();
                    }
                }
            }
            else
            {
                // CHKの対象ガス
                for (int i = 6; i < 23; i++)
                {
                    // The scan checks positions 6 through 22 from the top and stops at the first
                    // set bit, so when several bits are set, only the one nearest the most
                    // significant end is reported.
                    if (GetBitValue(iModel, i, i) == 1)
                    {
                        // Position i maps to enum value i - 5. For example, position 6 gives kind
                        // 1, and position 22 gives kind 17.
                        strGasKind = ((CommonEnum.GasKinds)(i - 5)).ToText();
                        break;
                    }
                }
            }

            // The wrapping markers are added only around a non-empty result, so an undecodable
            // model yields an empty string, not a bare pair of markers.
            if (!string.IsNullOrEmpty(strGasKind))
            {
                strGasKindAdd = CommonConst.UpperA + strGasKind + CommonConst.UpperE;
            }
            return strGasKindAdd;
        }

        // Bit値を返す。
        //  b       : バイト値(0x44等)
        //  startBit: 開始Bit位置, 0オリジン
        //  endBit  : 終了Bit位置, 0オリジン
        // startBitとendBitの範囲でBitが立っていれば1、立っていなければ0
        // startBitだけの場合もある
        private static uint GetBitValue(uint b, int startBit, int endBit)
        {
            // Position 0 is the most significant bit (0x80000000), and position 31 is the least
            // (0x00000001). The value is shifted right so that endBit lands in the lowest bit,
            // then masked to endBit - startBit + 1 bits. The result is the field's value, so a
            // range wider than one bit can return more than 1. For example, b = 0x12345678 gives
            // 0x12 for positions 0 to 7 (shift 24, mask 0xFF) and 0x78 for positions 24 to 31
            // (shift 0, mask 0xFF). The bit positions must satisfy 0 <= startBit <= endBit <= 31.
            uint mask = uint.MaxValue;
            uint shifted = b >> (31 - endBit);
            int length = endBit - startBit;
            mask = mask >> (31 - length);
            return shifted & mask;
        }

        /// <summary>
        /// 702 センサー感度レベル
        /// </summary>
        /// <param name="sensitivityLevel">感度</param>
        /// <returns></returns>
        public static double ConvertConcLevel702(int sensitivityLevel)
        {
            // The five defined levels map to fixed numbers. Any other int, including values
            // outside the enum, falls to default and returns 0, the same as level 1.
            switch ((CommonEnum.ConcLevels702)sensitivityLevel)
            {
                case CommonEnum.ConcLevels702.ConcLevel1:
                    return 0;
                case CommonEnum.ConcLevels702.ConcLevel2:
                    return 0.2;
                case CommonEnum.ConcLevels702.ConcLevel3:
                    return 1;
                case CommonEnum.ConcLevels702.ConcLevel4:
                    return 2;
                case CommonEnum.ConcLevels702.ConcLevel5:
                    return 3;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// 707 ピーク段階のガス濃度判定
        /// </summary>
        /// <param name="peekRange"></param>
        /// <param name="concLevel"></param>
        /// <returns></returns>
        public static string getStrPeekConcLevel707(int peekRange, int concLevel)
        {
            string retStr = string.Empty;
            // The S, L and H ranges each use their own banding. An unknown range leaves the result
            // empty. The int concLevel converts implicitly to the int? parameter, so it is never
            // null here.
            switch ((CommonEnum.Range707)peekRange)
            {
                case CommonEnum.Range707.S:
                    retStr = getStrConcLevelS707(concLevel);
                    break;
                case CommonEnum.Range707.L:
                    retStr = getStrConcLevelL707(concLevel);
                    break;
                case CommonEnum.Range707.H:
                    retStr = getStrConcLevelH707(concLevel);
                    break;
            }
            return retStr;
        }

        /// <summary>
        /// 707 ガス濃度文字列取得
        /// </summary>
        /// <param name="concLevelS"></param>
        /// <param name="concLevelL"></param>
        /// <param name="concLevelH"></param>
        /// <returns></returns>
        public static string getStrConcLevel707(int? concLevelS, int? concLevelL, int? concLevelH)
        {
            // Builds up to three lines in S, L, H order. ReturnCode is inserted only between
            // non-empty parts, so the result never starts or ends with a separator. For example, S
            // = null, L = 4 and H = 0 gives the L text, then ReturnCode, then the H text.
            string conLevelString = string.Empty;

            //S
            string concLevelStringS = getStrConcLevelS707(concLevelS);
            if (!string.IsNullOrEmpty(concLevelStringS))
            {
                conLevelString += concLevelStringS;
            }
            //L
            string concLevelStringL = getStrConcLevelL707(concLevelL);
            if (!string.IsNullOrEmpty(concLevelStringL))
            {
                if (!string.IsNullOrEmpty(conLevelString))
                {
                    conLevelString += CommonConst.ReturnCode;
                }
                conLevelString += concLevelStringL;
            }
            //H
            string concLevelStringH = getStrConcLevelH707(concLevelH);
            if (!string.IsNullOrEmpty(concLevelStringH))
            {
                if (!string.IsNullOrEmpty(conLevelString))
                {
                    conLevelString += CommonConst.ReturnCode;
                }
                conLevelString += concLevelStringH;
            }
            return conLevelString;
        }

        /// <summary>
        /// 707 ガス濃度文字列取得（S）
        /// </summary>
        /// <param name="concLevel">濃度</param>
        /// <returns></returns>
        public static string getStrConcLevelS707(int? concLevel)
        {
            string concLevelString = string.Empty;
            // Null yields an empty string. Any non-null value gets the S prefix, even a value
            // above 30 that matches no band and so gets only the prefix. Negative values fail the
            // == 0 test and land in the <= 5 band.
            if (concLevel != null)
            {
                concLevelString += CommonConst.UpperS;
                // The checks run in ascending order, so the first upper bound that the level meets
                // wins. For example, 12 passes the 0, 5 and 10 tests and matches the <= 15 band.
                if (concLevel == 0)
                {
                    concLevelString += CommonConst.LessThanZeroPointZeroTwo;
                }
                else if (concLevel <= 5)
                {
                    concLevelString += CommonConst.LessThanZeroPointZeroThree;
                }
                else if (concLevel <= 10)
                {
                    concLevelString += CommonConst.LessThanZeroPointZeroSix;
                }
                else if (concLevel <= 15)
                {
                    concLevelString += CommonConst.LessThanZeroPointOneZero;
                }
                else if (concLevel <= 20)
                {
                    concLevelString += CommonConst.LessThanZeroPointOneThree;
                }
                else if (concLevel <= 25)
                {
                    concLevelString += CommonConst.LessThanZeroPointTwoZero;
                }
                else if (concLevel <= 30)
                {
                    concLevelString += CommonConst.TwoZeroPointZero;
                }
            }
            return concLevelString;
        }

        /// <summary>
        /// 707 ガス濃度文字列取得（L）
        /// </summary>
        /// <param name="concLevel">濃度</param>
        /// <returns></returns>
        public static string getStrConcLevelL707(int? concLevel)
        {
            string concLevelString = string.Empty;

            // The L bands use the same bounds as getConcLevelL707: 0, 3, 6, 9, 15, 24 and 30. That
            // keeps this text in step with the number that the other method returns. Null gives an
            // empty string, and values above 30 get only the prefix.
            if (concLevel != null)
            {
                concLevelString += CommonConst.UpperL;
                // For example, a level of 7 fails the 0, 3 and 6 tests and takes the <= 9 text.
                if (concLevel == 0)
                {
                    concLevelString += CommonConst.LessThanZeroPointZeroTwo;
                }
                else if (concLevel <= 3)
                {
                    concLevelString += CommonConst.LessThanZeroPointZeroSix;
                }
                else if (concLevel <= 6)
                {
                    concLevelString += CommonConst.LessThanZeroPointThreeZero;
                }
                else if (concLevel <= 9)
                {
                    concLevelString += CommonConst.LessThanZeroPointFiveZero;
                }
                else if (concLevel <= 15)
                {
                    concLevelString += CommonConst.OneZeroPointZero;
                }
                else if (concLevel <= 24)
                {
                    concLevelString += CommonConst.OneFiveZeroPointZero;
                }
                else if (concLevel <= 30)
                {
                    concLevelString += CommonConst.TwoZeroPointZero;
                }
            }
            return concLevelString;
        }

        /// <summary>
        /// 707 ガス濃度文字列取得（H）
        /// </summary>
        /// <param name="concLevel">濃度</param>
        /// <returns></returns>
        public static string getStrConcLevelH707(int? concLevel)
        {
            string concLevelString = string.Empty;
            // The H bands use the same bounds as getConcLevelH707: 0, 2, 4, 10, 16, 20, 23, 27 and
            // 30. Null gives an empty string, and a value above 30 gets only the H prefix.
            if (concLevel != null)
            {
                concLevelString += CommonConst.UpperH;
                // For example, a level of 17 fails every test up to <= 16 and takes the <= 20
                // text.
                if (concLevel == 0)
                {
                    concLevelString += CommonConst.LessThanZeroPointZeroTwo;
                }
                else if (concLevel <= 2)
                {
                    concLevelString += CommonConst.LessThanOneZeroZero;
                }
                else if (concLevel <= 4)
                {
                    concLevelString += CommonConst.LessThanTwoZeroZero;
                }
                else if (concLevel <= 10)
                {
                    concLevelString += CommonConst.LessThanFiveZeroZero;
                }
                else if (concLevel <= 16)
                {
                    concLevelString += CommonConst.LessThanEightZeroZero;
                }
                else if (concLevel <= 20)
                {
                    concLevelString += CommonConst.LessThanOneZeroZeroZero;
                }
                else if (concLevel <= 23)
                {
                    concLevelString += CommonConst.LessThanTwoZeroZeroZero;
                }
                else if (concLevel <= 27)
                {
                    concLevelString += CommonConst.LessThanFiveZeroZeroZero;
                }
                else if (concLevel <= 30)
                {
                    concLevelString += CommonConst.OneZeroZeroZeroZero;
                }
            }
            return concLevelString;
        }

        /// <summary>
        /// 707 検知段階の濃度取得
        /// </summary>
        /// <param name="peekRange">ピーク段階の測定器固有領域</param>
        /// <param name="concLevel">ガス濃度</param>
        /// <returns>ガス濃度</returns>
        public static double getPeekConcLevel707(int peekRange, int concLevel)
        {
            // This is the numeric counterpart of getStrPeekConcLevel707. S returns the raw level,
            // while L and H map the level onto band values. An unknown range gives 0.
            switch ((CommonEnum.Range707)peekRange)
            {
                case CommonEnum.Range707.S:
                    return getConcLevelS707(concLevel);
                case CommonEnum.Range707.L:
                    return getConcLevelL707(concLevel);
                case CommonEnum.Range707.H:
                    return getConcLevelH707(concLevel);
                default:
                    return 0;
            }
        }

        public static double getConcLevelS707(int? concLevel)
        {
            // The S range is returned as the raw level without banding, and null gives 0.
            if (concLevel != null)
            {
                return (double)concLevel;
            }
            return 0;
        }

        public static double getConcLevelL707(int? concLevel)
        {
            // Null, 0 and any value above 30 all return 0, so a 0 result does not tell these cases
            // apart. A negative level returns 10 because it meets the <= 3 test first.
            if (concLevel != null)
            {
                if (concLevel == 0)
                {
                    return 0;
                }
                if (concLevel <= 3)
                {
                    return 10;
                }
                // For example, a level of 7 fails the <= 3 and <= 6 tests and returns 30.
                if (concLevel <= 6)
                {
                    return 20;
                }
                if (concLevel <= 9)
                {
                    return 30;
                }
                if (concLevel <= 15)
                {
                    return 50;
                }
                if (concLevel <= 24)
                {
                    return 80;
                }
                if (concLevel <= 30)
                {
                    return 100;
                }
            }
            return 0;
        }

        public static double getConcLevelH707(int? concLevel)
        {
            // The bands follow the H thresholds in getStrConcLevelH707. For example, 17 passes the
            // 2, 4, 10 and 16 tests and returns 1000. Null and values above 30 return 0.
            if (concLevel != null)
            {
                if (concLevel == 0)
                {
                    return 0;
                }
                if (concLevel <= 2)
                {
                    return 100;
                }
                if (concLevel <= 4)
                {
                    return 200;
                }
                if (concLevel <= 10)
                {
                    return 500;
                }
                if (concLevel <= 16)
                {
                    return 800;
                }
                if (concLevel <= 20)
                {
                    return 1000;
                }
                if (concLevel <= 23)
                {
                    return 2000;
                }
                if (concLevel <= 27)
                {
                    return 5000;
                }
                if (concLevel <= 30)
                {
                    return 10000;
                }
            }
            return 0;
        }

        private static string getStartDate(MeasureInfo measureInfo)
        {
            string startDate = string.Empty;
            // The detector type in Profile chooses which data block holds the start time. A
            // missing block or an unlisted type gives an empty string, and Profile must not be
            // null.
            if (measureInfo.Profile.DetectorType == (int)CommonEnum.DataTypes.Type702)
            {
                if (measureInfo.MData702 != null)
                {
                    startDate = measureInfo.MData702.StartDateTime;
                }
            }
            else if (measureInfo.Profile.DetectorType == (int)CommonEnum.DataTypes.Type707)
            {
                if (measureInfo.MData707 != null)
                {
                    startDate = measureInfo.MData707.StartDateTime;
                }
            }
            else if (measureInfo.Profile.DetectorType == (int)CommonEnum.DataTypes.Type333)
            {
                if (measureInfo.MData333 != null)
                {
                    startDate = measureInfo.MData333.StartDateTime;
                }

            }
            else if (measureInfo.Profile.DetectorType == (int)CommonEnum.DataTypes.Type304)
            {
                if (measureInfo.MData304 != null)
                {
                    startDate = measureInfo.MData304.StartDateTime;
                }

            }

            return startDate;
        }


        public static int CompareMeasureByStartDateTime(MeasureInfo a, MeasureInfo b)
        {
            // The start dates are compared as strings, so sorting by date works only for a
            // fixed-width format that puts the largest unit first.
            string is_a_new = getStartDate(a);
            string is_b_new = getStartDate(b);
            // Negating string.Compare reverses the order, so the newest entry sorts first when the
            // method is used as a Comparison for List.Sort. An empty start date sorts before any
            // text in string.Compare, so after negation such entries go last. The comparison is
            // culture-sensitive.
            return -1 * string.Compare(is_a_new, is_b_new);
        }

        public static int CompareReportByStartDateTime(ReportInfo a, ReportInfo b)
        {
            string  is_a_new = a.ReportDate;
            string is_b_new  = b.ReportDate;
            // This uses the same negated comparison on ReportDate, newest first, with null or
            // empty dates going last.
            return -1 * string.Compare(is_a_new, is_b_new);
        }


        /// <summary>
        /// SMTPによるメール送信
        /// </summary>
        /// <param name="appInfo">アプリケーション情報</param>
        /// <param name="mailKind">メール種別</param>
        /// <param name="toMailAddressList">受信者メールアドレスリスト</param>
        /// <param name="filePath">添付ファイルリスト</param>
        /// <returns>成功した場合（送信日時文字列）、失敗した場合（null）を返す。</returns>
        public static string SendMail(AppInfo appInfo, CommonEnum.MailKind mailKind, List<string> toMailAddressList,List<string> filePath)
        {
            // Any exception, whether thrown while reading the configuration or while sending, is
            // logged without a message box and becomes a null return. That is why callers test for
            // null rather than catch.
            try
            {
                //メール情報
                var mailInfo = new SmtpMailInfo();
                mailInfo.From = appInfo.AppConfigInfo.MailInfo.AdminMailAddress;
                mailInfo.To = toMailAddressList;
                // The subject and body are the fixed texts with the mail kind's display text
                // inserted.
                mailInfo.Subject = CommonConst.GasDetecterDataSend + mailKind.ToText();
                mailInfo.Body = CommonConst.DataSendBody1 + mailKind.ToText() + CommonConst.DataSendBody2;
                mailInfo.FilePath = filePath;

                //SMTP送信
                var smtp = new Smtp();
                smtp.SmtpServer = appInfo.AppConfigInfo.MailInfo.SmtpServer;
                smtp.SmtpPort = appInfo.AppConfigInfo.MailInfo.SmtpPort;
                // The configured int is cast straight to SmtpAuthMethod. A value outside the enum
                // still casts, and only None is tested below.
                smtp.AuthMethod = (SmtpAuthMethod)appInfo.AppConfigInfo.MailInfo.AuthMethod;
                // Credentials are copied only when authentication is on, so a None setup never
                // carries a user name or password to the server.
                if (smtp.AuthMethod != SmtpAuthMethod.None)
                {
                    smtp.AuthUserName = appInfo.AppConfigInfo.MailInfo.AuthUserName;
                    smtp.AuthPassword = appInfo.AppConfigInfo.MailInfo.AuthPassword;
                }
                //送信
                smtp.Send(mailInfo);

                //送信日時
                var now = DateTime.Now;
                // The time is taken after Send returns, so the string records when sending
                // finished, formatted with DateFormatDay.
                return now.ToString(CommonConst.DateFormatDay);
            }
            catch (Exception err)
            {
                CommonLibrary cLib = new CommonLibrary(appInfo, null, CommonConst.LowerMain);
                cLib.ExecExceptionNoMessage(err, CommonConst.EarlyStartForCreateImage);
                return null;
            }
        }

        /// <summary>
        /// FTPアップロード
        /// </summary>
        /// <param name="appInfo">アプリケーション情報</param>
        /// <param name="ftpUri">FTP保存先</param>
        /// <param name="fileName">ファイル名</param>
        /// <returns>実行結果</returns>
        public static bool UploadFtp(AppInfo appInfo, string ftpUri, string fileName)
        {
            // tempfile is set before the outer try so that the finally block has a value even when
            // an exception occurs before the path is built.
            var tempfile = CommonConst.Empty;
            try
            {
                try
                {
                    var FtpUtils = new FtpUtil();

                    //サーバーURI設定
                    ftpUri = ftpUri.Replace(CommonConst.FtpserverUri, appInfo.AppConfigInfo.FtpServer);

                    //テンポラリフォルダのファイルパス作成
                    tempfile = appInfo.TerminalConfigInfo.TempFolderPath + CommonConst.BackSlash + fileName + CommonConst.DotLog;

                    //FTP送信
                    FtpUtils.BinaryUploadOnly(ftpUri + fileName + CommonConst.DotLog, tempfile, appInfo.AppConfigInfo.FtpUser, appInfo.AppConfigInfo.FtpPassword);
                }
                catch (WebException we)
                {
                    // The FTP status text is logged before the exception travels on, so the debug
                    // log records the server's reply.
                    var response = (FtpWebResponse)we.Response;

                    OutputLogInfo log = new OutputLogInfo();
                    log.DebugString = response.StatusDescription;
                    CommonLibrary debuglib = new CommonLibrary(appInfo,null,CommonConst.LowerLedger);
                    debuglib.OutputDebugLog(log);

                    // A bare throw keeps the original stack trace and passes the same exception to
                    // the outer catch. That catch logs it a second time and turns it into false.
                    throw;
                }
            }
            catch (Exception err)
            {
                CommonLibrary cLib = new CommonLibrary(appInfo, null, CommonConst.LowerLedger);
                cLib.ExecExceptionNoMessage(err, CommonConst.EarlyStartForCreateImage);
                return false;
            }
            finally
            {
                //結果に関わらず一時ファイル削除
                File.Delete(tempfile);
            }

            // Reached only when the upload did not throw; the temp file has already been deleted
            // by the finally block.
            return true;
        }

        /// <summary>
        /// 台帳更新
        /// </summary>
        /// <param name="appInfo">アプリケーション情報</param>
        /// <param name="editType">更新区分</param>
        /// <returns></returns>
        public static bool UploadLedger(AppInfo appInfo, ProfileInfo profileInfo, CommonEnum.EditType editType)
        {
            //入力：Manager起動　→　台帳更新無効
            if (appInfo.AppConfigInfo.AppStartingMode < (int)CommonEnum.AppStartingModes.Manager)
            {
                // Below Manager mode the ledger is skipped and true is returned. Here, true means
                // nothing needed doing, not that an upload happened.
                return true;
            }
            //プロファイルにメールアドレス or 設備コードが無い場合は処理中止
            if ((profileInfo.ManagerMailAddress.Length == 0) || (profileInfo.ManagerCode.Length == 0))
            {
                // A profile without a mail address or manager code also counts as nothing to do.
                // Both strings must be non-null, because .Length on null throws.
                return true;
            }
            //日時取得
            var now = DateTime.Now;

            //更新情報作成
            var ledgerInfo = SetLedgerInfo(profileInfo, editType);

            //FTPファイル名
            var ftpFileName = profileInfo.DetectorSN + CommonConst.UpperC + now.ToString(CommonConst.DateFormat8);

            //台帳情報作成
            var xmlLib = new XmlOperatorLibrary(appInfo);
            // The ledger XML is written under ftpFileName, and UploadFtp then uploads the file it
            // expects in the temp folder, named ftpFileName plus DotLog. The save location and
            // that expectation must match.
            xmlLib.SaveLedgerInfo(ledgerInfo, ftpFileName);

            //FTPアップロード
            var ftppath = CommonConst.ledgerUploadServerPath;

            //FTPアップロード
            return UploadFtp(appInfo, ftppath, ftpFileName);
        }

        /// <summary>
        /// アップロードファイル情報作成
        /// </summary>
        /// <param name="profileInfo">プロファイル情報</param>
        /// <param name="editType">更新区分</param>
        /// <returns></returns>
        private static LedgerInfo SetLedgerInfo(ProfileInfo profileInfo, CommonEnum.EditType editType)
        {
            // Four profile fields and the edit type, stored as its int value, form the ledger
            // record that UploadLedger uploads.
            return new LedgerInfo
            {
                EditType = (int)editType
                     ,
                GasDetectorSerialNo = profileInfo.DetectorSN
                     ,
                GasDetectorType = profileInfo.DetectorModel
                     ,
                MailAddress = profileInfo.ManagerMailAddress
                     ,
                DistinctCode = profileInfo.ManagerCode
            };
        }

        public static string GetStartTime(Data707 d707)
        {
            // The date comes from the first 10 characters of EndDateTime. The start and end times
            // of day come from the first and last records' AlertTime, so DataRecords must hold at
            // least one record.
            string data_date = d707.EndDateTime.Substring(0, 10);
            string base_time = d707.DataRecords[0].AlertTime;
            string check_time = d707.DataRecords[d707.DataRecords.Count - 1].AlertTime;

            return GetStartDateTime(data_date, base_time, check_time);
        }

        public static string GetEndDateTime(Data707 d707)
        {
            // The date comes from StartDateTime, and so does the time of day, taken from index 11
            // onward. The end time comes from the last record. For example, a start at 22:00:00
            // and a last record at 01:30:00 give 01:30:00 on the next day.
            string data_date = d707.StartDateTime.Substring(0, 10);
            string base_time = d707.StartDateTime.Substring(11);
            string check_time = d707.DataRecords[d707.DataRecords.Count - 1].AlertTime;

            return GetEndDateTime(data_date, base_time, check_time);
        }

        public static string GetStartDateTime(string endDate, string startTime, string endTime)
        {
            // The fields are read at fixed positions, whatever the separators are: the year at 0,
            // the month at 5, the day at 8, and in the time strings the hour at 0, minutes at 3
            // and seconds at 6. int.Parse throws on anything that is not digits.
            int year = int.Parse(endDate.Substring(0, 4));
            int month = int.Parse(endDate.Substring(5, 2));
            int day = int.Parse(endDate.Substring(8, 2));
            int eHour = int.Parse(endTime.Substring(0, 2));
            int eMin = int.Parse(endTime.Substring(3, 2));
            int eSec = int.Parse(endTime.Substring(6, 2));
            int sHour = int.Parse(startTime.Substring(0, 2));
            int sMin = int.Parse(startTime.Substring(3, 2));
            int sSec = int.Parse(startTime.Substring(6, 2));

            TimeSpan etime = new TimeSpan(eHour, eMin, eSec);
            TimeSpan stime = new TimeSpan(sHour, sMin, sSec);
            DateTime set_startdatetime = new DateTime(year, month, day, sHour, sMin, sSec);
            // Only the times of day are compared, so at most one day can be stepped back. For
            // example, a start at 23:50:00 with an end at 00:10:00 puts the start on the day
            // before the end date. Equal times leave the date unchanged.
            if (stime > etime) {
                set_startdatetime = set_startdatetime.AddDays(-1); // データ取得可能時分秒以前から計測開始の場合
            }

            return set_startdatetime.ToString(CommonConst.DateFormatDay);
        }

        public static string GetEndDateTime(string startDate, string startTime, string endTime)
        {
            int year = int.Parse(startDate.Substring(0, 4));
            int month = int.Parse(startDate.Substring(5, 2));
            int day = int.Parse(startDate.Substring(8, 2));
            int eHour = int.Parse(endTime.Substring(0, 2));
            int eMin = int.Parse(endTime.Substring(3, 2));
            int eSec = int.Parse(endTime.Substring(6, 2));
            int sHour = int.Parse(startTime.Substring(0, 2));
            int sMin = int.Parse(startTime.Substring(3, 2));
            int sSec = int.Parse(startTime.Substring(6, 2));

            TimeSpan etime = new TimeSpan(eHour, eMin, eSec);
            TimeSpan stime = new TimeSpan(sHour, sMin, sSec);
            // This mirrors GetStartDateTime. The end takes the start's date and moves forward one
            // day when the start time of day is later than the end time.
            DateTime set_enddatetime = new DateTime(year, month, day, eHour, eMin, eSec);
            if (stime > etime) { set_enddatetime = set_enddatetime.AddDays(1); }    // データ取得可能時分秒以前から計測開始の場合

            return set_enddatetime.ToString(CommonConst.DateFormatDay);
        }

        /// <summary>
        /// Rebuilds move's display data in two passes, appending groups to move.DataDisp and
        /// setting the peak-level, warning-count and mileage fields. Existing DataDisp entries are
        /// kept, and new Ids continue from the current count, so a second call appends another full
        /// set of groups.
        /// </summary>
        public static void SetShowData(ref Data707 move)
        {
            // 前後30秒以内に、アラームが含まれている場合表示対象とする
            Definition.CommonEnum.AlarmKinds[,] flag_arm = new Definition.CommonEnum.AlarmKinds[move.DataRecords.Count, 2];
            // In flag_arm, column 0 holds each record's own flag, and column 1 holds the flag used
            // for display. befor_arm carries the previous record's display flag from one loop step
            // to the next.
            Definition.CommonEnum.AlarmKinds befor_arm = Definition.CommonEnum.AlarmKinds.Monitoring;
            int loop_cnt = 0;
            int arm_sec = 0;
            string beforTime = string.Empty;

            for (int i = 0; i < move.DataRecords.Count; i++)
            {
                flag_arm[i, 0] = (Definition.CommonEnum.AlarmKinds)move.DataRecords[i].AlarmFlag;
                flag_arm[i, 1] = (Definition.CommonEnum.AlarmKinds)move.DataRecords[i].AlarmFlag;

                // A genuine alarm resets the gap counter, so the 30-second window is counted from
                // the most recent alarm record.
                if (flag_arm[i, 0] == Definition.CommonEnum.AlarmKinds.Alarm)
                {
                    loop_cnt = 0;
                }
                else if (flag_arm[i, 0] == Definition.CommonEnum.AlarmKinds.Monitoring)
                {
                    if (befor_arm == Definition.CommonEnum.AlarmKinds.Alarm)
                    {
                        // Seconds since the previous record; when beforTime is still empty,
                        // GetDiffSec returns 0.
                        arm_sec = GetDiffSec(move.DataRecords[i].AlertTime, beforTime);

                        // Monitoring records are shown as alarm while the summed gaps since the
                        // last alarm stay within 30 seconds. For example, take an alarm at 0 s and
                        // monitoring at 10 s and 25 s. If the next alarm comes at 28 s, both
                        // monitoring records stay as alarm. If monitoring comes at 40 s instead,
                        // the total reaches 40, and the loop below reverts all of them.
                        if (loop_cnt + arm_sec <= 30)
                        {
                            loop_cnt += arm_sec;
                            flag_arm[i, 1] = Definition.CommonEnum.AlarmKinds.Alarm;
                        }
                        else
                        {
                            loop_cnt = 0;

                            // The walk goes back from the current record to the last genuine
                            // alarm, returning every record it passes to monitoring. That cancels
                            // the whole widened tail, not only its end.
                            for (int j = i; j >= 0; j--)
                            {
                                if (flag_arm[j, 0] == Definition.CommonEnum.AlarmKinds.Alarm) break;
                                flag_arm[j, 1] = Definition.CommonEnum.AlarmKinds.Monitoring;
                            }
                        }
                    }
                }

                // The display flag, not the raw flag, feeds the next step. Once a tail is
                // cancelled, later monitoring records are therefore not widened again.
                befor_arm = flag_arm[i, 1];
                beforTime = move.DataRecords[i].AlertTime;
            }

            // データテーブル作成
            Data707Disp dispData = new Data707Disp();
            dispData.DataDispRecords = new List<Data707DetailDisp>();
            Data707DetailDisp dispDataDetail = null;
            string strpeekAlertDateTime = string.Empty;
            double peekLongitude = 0;
            double peekLatitude = 0;
            int peekconcentrationLevel = 0;
            int peekRange = 0;
            int peekADValue1 = 0;
            int peekADValue2 = 0;
            double cnvg_longitude = 0;
            double cnvg_latitude = 0;
            int maxconcentrationLevelS = 0;
            int maxconcentrationLevelL = 0;
            int maxconcentrationLevelH = 0;
            int warningCount = 0;

            int distance = 0;
            arm_sec = 0;
            befor_arm = Definition.CommonEnum.AlarmKinds.Monitoring;
            string before_alertTime = string.Empty;


            // A new display group starts at each record whose display flag differs from the
            // previous record's. Peak values and the last position reset per group, but the
            // per-range maxima and warningCount run over the whole list.
            for (int i = 0; i < move.DataRecords.Count; i++)
            {
                // At a group boundary, the current record is also added as the closing group's
                // last point, so the two groups share that point on the map.
                if (i > 0 && flag_arm[i, 1] != befor_arm)
                {
                    dispDataDetail = new Data707DetailDisp();
                    dispDataDetail.Id = move.DataRecords[i].Id;
                    // Elapsed seconds are measured from the last point added, and the value is 0
                    // for the first point of a group, because before_alertTime is empty then.
                    dispDataDetail.ElapsedTime = GetDiffSec(move.DataRecords[i].AlertTime, before_alertTime);
                    dispDataDetail.Longitude = move.DataRecords[i].Longitude;
                    dispDataDetail.Latitude = move.DataRecords[i].Latitude;
                    dispDataDetail.AccuracyHorizon = move.DataRecords[i].AccuracyHorizon;
                    dispDataDetail.SpeedWheel = move.DataRecords[i].SpeedWheel;
                    dispData.DataDispRecords.Add(dispDataDetail);

                    dispData.Id = move.DataDisp.Count + 1;
                    dispData.DispPeekAlertDateTime = strpeekAlertDateTime;
                    dispData.DispPeekLongitude = peekLongitude;
                    dispData.DispPeekLatitude = peekLatitude;
                    dispData.DispPeekConcentrationLevel = peekconcentrationLevel;
                    dispData.DispPeekLevel = peekRange;
                    move.DataDisp.Add(dispData);

                    dispData = new Data707Disp();
                    dispData.DataDispRecords = new List<Data707DetailDisp>();

                    strpeekAlertDateTime = string.Empty;
                    peekLongitude = 0;
                    peekLatitude = 0;
                    peekconcentrationLevel = 0;
                    peekRange = 0;
                    peekADValue1 = 0;
                    peekADValue2 = 0;
                    cnvg_longitude = 0;
                    cnvg_latitude = 0;
                    before_alertTime = string.Empty;
                }

                // A point is added only when its longitude or latitude differs from the last added
                // point, so runs of identical positions collapse into one point. After a reset,
                // the comparison is against 0,0.
                if (cnvg_longitude != move.DataRecords[i].Longitude
                    || cnvg_latitude != move.DataRecords[i].Latitude)
                {
                    dispDataDetail = new Data707DetailDisp();
                    dispDataDetail.Id = move.DataRecords[i].Id;
                    dispDataDetail.ElapsedTime = GetDiffSec(move.DataRecords[i].AlertTime, before_alertTime);
                    dispDataDetail.Longitude = move.DataRecords[i].Longitude;
                    dispDataDetail.Latitude = move.DataRecords[i].Latitude;
                    dispDataDetail.AccuracyHorizon = move.DataRecords[i].AccuracyHorizon;
                    dispDataDetail.SpeedWheel = move.DataRecords[i].SpeedWheel;
                    cnvg_longitude = move.DataRecords[i].Longitude;
                    cnvg_latitude = move.DataRecords[i].Latitude;
                    before_alertTime = move.DataRecords[i].AlertTime;
                    dispData.DataDispRecords.Add(dispDataDetail);
                }

                // Peaks use only genuine alarm records (column 0). Records that are only shown as
                // alarm through the 30-second widening never set a peak.
                if (flag_arm[i,0] == Definition.CommonEnum.AlarmKinds.Alarm)
                {
                    // The <= comparison lets a later record with an equal AD1 replace an earlier
                    // one, so the peak is the last record that reaches the highest value.
                    // peekADValue1 starts at 0, so the first alarm record of a group always
                    // qualifies.
                    if (peekADValue1 <= move.DataRecords[i].ConcentrationAD1)
                    {
                        peekADValue1 = move.DataRecords[i].ConcentrationAD1;

                        // While AD1 is below 255, AD1 alone chooses the peak record. An AD1 above
                        // 255 raises peekADValue1 without moving any peak field.
                        if (peekADValue1 < 255)
                        {
                            strpeekAlertDateTime = GetPeekAlertDateTime(move.StartDateTime, move.DataRecords[i].AlertTime);
                            peekLongitude = move.DataRecords[i].Longitude;
                            peekLatitude = move.DataRecords[i].Latitude;
                            peekconcentrationLevel = move.DataRecords[i].ConcentrationLevel;
                            peekRange = move.DataRecords[i].Range;
                        }

                        // Once AD1 equals 255, ConcentrationAD2 decides among those records, again
                        // taking the last one that reaches the highest value.
                        if (peekADValue1 == 255 && peekADValue2 <= move.DataRecords[i].ConcentrationAD2)
                        {
                            peekADValue2 = move.DataRecords[i].ConcentrationAD2;

                            strpeekAlertDateTime = GetPeekAlertDateTime(move.StartDateTime, move.DataRecords[i].AlertTime);
                            peekLongitude = move.DataRecords[i].Longitude;
                            peekLatitude = move.DataRecords[i].Latitude;
                            peekconcentrationLevel = move.DataRecords[i].ConcentrationLevel;
                            peekRange = move.DataRecords[i].Range;
                        }
                    }

                    // The maxima start at 0 and use a strict comparison, so the first record to
                    // reach a level is the one kept, and negative levels never register.
                    if (move.DataRecords[i].Range == (int)CommonEnum.Range707.S && maxconcentrationLevelS < move.DataRecords[i].ConcentrationLevel)
                    {
                        maxconcentrationLevelS = move.DataRecords[i].ConcentrationLevel;
                    }

                    if (move.DataRecords[i].Range == (int)CommonEnum.Range707.L && maxconcentrationLevelL < move.DataRecords[i].ConcentrationLevel)
                    {
                        maxconcentrationLevelL = move.DataRecords[i].ConcentrationLevel;
                    }

                    if (move.DataRecords[i].Range == (int)CommonEnum.Range707.H && maxconcentrationLevelH < move.DataRecords[i].ConcentrationLevel)
                    {
                        maxconcentrationLevelH = move.DataRecords[i].ConcentrationLevel;
                    }
                }

                // Warnings are summed over every record, whatever its flag.
                warningCount += move.DataRecords[i].WarningCount;

                befor_arm = flag_arm[i, 1];
            }
            // The last open group is always appended, even when DataRecords is empty. In that case
            // DataDisp gains one group with no points and zero peaks.
            dispData.Id = move.DataDisp.Count + 1;
            dispData.DispPeekAlertDateTime = strpeekAlertDateTime;
            dispData.DispPeekLongitude = peekLongitude;
            dispData.DispPeekLatitude = peekLatitude;
            dispData.DispPeekConcentrationLevel = peekconcentrationLevel;
            dispData.DispPeekLevel = peekRange;
            move.DataDisp.Add(dispData);
            move.PeekLevelS = maxconcentrationLevelS;
            move.PeekLevelL = maxconcentrationLevelL;
            move.PeekLevelH = maxconcentrationLevelH;
            move.WarningCount = warningCount;

            // Distance積算
            distance = 0;

            // Distance runs over all records, not only displayed ones, and starts from the first
            // record's position. Each hop to a new position adds CalcDistance, already truncated
            // to whole metres, so the fractions of many small hops are lost.
            if (move.DataRecords.Count > 1)
            {
                cnvg_longitude = move.DataRecords[0].Longitude;
                cnvg_latitude = move.DataRecords[0].Latitude;

                for (int i = 1; i < move.DataRecords.Count; i++)
                {
                    if (cnvg_longitude != move.DataRecords[i].Longitude
                        || cnvg_latitude != move.DataRecords[i].Latitude)
                    {
                        distance = distance + CalcDistance(cnvg_longitude, cnvg_latitude,
                            move.DataRecords[i].Longitude, move.DataRecords[i].Latitude);
                        cnvg_longitude = move.DataRecords[i].Longitude;
                        cnvg_latitude = move.DataRecords[i].Latitude;
                    }
                }
            }

            move.CumulativeMileageGps = distance;
        }

        /// <summary>
        /// 図面再表示画面で使う、緯度、経度変換計算
        /// </summary>
        /// <param name="lon1"></param>
        /// <param name="lat1"></param>
        /// <param name="lon2"></param>
        /// <param name="lat2"></param>
        /// <returns></returns>
        public static int CalcDistance(double lon1, double lat1, double lon2, double lat2)
        {
            // The formula is a flat-earth approximation using the WGS84 equatorial radius in
            // metres. The longitude difference is scaled by the cosine of the first latitude, and
            // the inputs are degrees in the order lon, lat, lon, lat. For example, a latitude step
            // of 0.001 degrees gives y = 6378137 * 0.0000174533 ≈ 111.3, which returns 111.
            const double deg2rad = Math.PI / 180;
            lon1 = lon1 * deg2rad;
            lat1 = lat1 * deg2rad;
            lon2 = lon2 * deg2rad;
            lat2 = lat2 * deg2rad;
            const double eq_rad = 6378137.0;

            double x;
            double y;

            // X方向の距離を求める
            x = eq_rad * (lon2 - lon1) * Math.Cos(lat1);
            // Y方向の距離を求める
            y = eq_rad * (lat2 - lat1);
            // ２点間の距離を求める
            return (int)Math.Sqrt(x * x + y * y);
        }

        private static int GetDiffSec(string dataTime, string beforeTime)
        {
            // A null or empty previous time is replaced by the current one, so the first
            // measurement gives 0 seconds.
            if (string.IsNullOrEmpty(beforeTime))
            {
                beforeTime = dataTime;
            }

            // Both strings must hold hh at index 0, mm at 3 and ss at 6. Parsing the first 8
            // characters is enough, and anything after them is ignored.
            int dHour = int.Parse(dataTime.Substring(0, 2));
            int dMin = int.Parse(dataTime.Substring(3, 2));
            int dSec = int.Parse(dataTime.Substring(6, 2));
            int bHour = int.Parse(beforeTime.Substring(0, 2));
            int bMin = int.Parse(beforeTime.Substring(3, 2));
            int bSec = int.Parse(beforeTime.Substring(6, 2));

            // Only the hours are compared to detect a midnight crossing. For example, 00:00:10
            // after 23:59:50 becomes 24:00:10 - 23:59:50 = 20 seconds. Within the same hour, an
            // earlier time gives a negative result.
            if (dHour < bHour) dHour += 24;
            TimeSpan dTime = new TimeSpan(dHour, dMin, dSec);
            TimeSpan bTime = new TimeSpan(bHour, bMin, bSec);

            TimeSpan diffTimeSpan = dTime - bTime;

            return (int)diffTimeSpan.TotalSeconds;
        }

        private static string GetPeekAlertDateTime(string startDate, string alertTime)
        {
            // startDate must hold at least 19 characters, with the date at 0, 5 and 8 and the time
            // at 11, 14 and 17. The alert string gives only the time of day.
            int year = int.Parse(startDate.Substring(0, 4));
            int month = int.Parse(startDate.Substring(5, 2));
            int day = int.Parse(startDate.Substring(8, 2));
            int dHour = int.Parse(startDate.Substring(11, 2));
            int dMin = int.Parse(startDate.Substring(14, 2));
            int dSec = int.Parse(startDate.Substring(17, 2));
            int bHour = int.Parse(alertTime.Substring(0, 2));
            int bMin = int.Parse(alertTime.Substring(3, 2));
            int bSec = int.Parse(alertTime.Substring(6, 2));

            TimeSpan dTime = new TimeSpan(dHour, dMin, dSec);
            TimeSpan bTime = new TimeSpan(bHour, bMin, bSec);
            DateTime strDate = new DateTime(year, month, day, bHour, bMin, bSec);

            // The result takes the date of the start and the time of the alert. If the alert time
            // of day is earlier than the start time, the alert belongs to the next day. For
            // example, a start at 23:58:00 and an alert at 00:01:00 give 00:01:00 on the following
            // day.
            if (dTime > bTime)
            {
                strDate = strDate.AddDays(1);
            }

            // ToString() without a format uses the current culture, unlike the DateFormatDay
            // strings used elsewhere, so this text follows the machine's settings.
            return strDate.ToString();
        }

        /// <summary>
        /// マップJSファイルへの組み込み文字列作成
        /// </summary>
        /// <param name="strData">作成した文字列</param>
        /// <returns></returns>
        public static string GetMapDataString(StringBuilder strData)
        {
            // Empty content yields an empty string with no brackets, so callers can join blocks
            // without producing empty arrays.
            if (strData.Length != 0)
            {
                StringBuilder sbText = new StringBuilder();
                // The content goes between an indented opening bracket line and a closing line
                // that ends with a comma, with CRLF line endings. Blocks can therefore be written
                // one after another as list elements.
                sbText.Append("        [\r\n");
                sbText.Append(strData.ToString());
                sbText.Append("        ],\r\n");
                return sbText.ToString();
            }
            return string.Empty;
        }

        public static string TrimRight(string target, int rightLength)
        {
            // Drops the last rightLength characters; for example, "abcdef" with 2 gives "abcd". A
            // length greater than the string, or a negative one, throws
            // ArgumentOutOfRangeException.
            return target.Substring(0, target.Length - rightLength);
        }

        public static string SubstringRight(string target, int length)
        {
            // Keeps the last length characters; for example, "abcdef" with 2 gives "ef". The same
            // range rules as TrimRight apply.
            return target.Substring(target.Length - length, length);
        }

        // Xceed.Wpf.Toolkit.CheckComboBox.Items と SelectedItem が合致しない不具合問題に対応
        public static List<string> GetSelectedItemsOverride(CheckComboBox cboCtrl, List<string> aftrList)
        {
            // When either list on the control is null, aftrList is returned as is, with no
            // filtering.
            if (cboCtrl.ItemsSource == null || cboCtrl.SelectedItemsOverride == null) return aftrList;

            // Both casts require the control to hold List<string> instances, or they throw
            // InvalidCastException.
            List<string> itemList = (List<string>)cboCtrl.ItemsSource;
            List<string> selItemList = (List<string>)cboCtrl.SelectedItemsOverride;
            List<string> selItemList_after = new List<string>();

            // The output keeps aftrList's order and duplicates. An item is dropped only when it
            // exists in ItemsSource but is not selected. For example, items {A,B}, selection {A}
            // and aftrList {A,B,C} give {A,C}.
            foreach (var selItem in aftrList)
            {
                if (itemList.Contains(selItem) && selItemList.Contains(selItem))
                {
                    selItemList_after.Add(selItem);
                }
                else if (!itemList.Contains(selItem))
                {
                    selItemList_after.Add(selItem);
                }
            }

            return selItemList_after;
        }

        public static string GetFinalBumpTestDate(MeasureInfo mInfo)
        {
            // The data block for the detector type wins when it exists and carries a non-empty
            // date. Otherwise, the date comes from the profile, as it does for unlisted types.
            switch ((CommonEnum.DataTypes)mInfo.Profile.DetectorType) {
                case CommonEnum.DataTypes.Type702:
                    if (mInfo.MData702 == null || string.IsNullOrEmpty(mInfo.MData702.FinalBumpTestDate)) {
                        return mInfo.Profile.FinalBumpTestDate;
                    } else {
                        return mInfo.MData702.FinalBumpTestDate;
                    }
                case CommonEnum.DataTypes.Type707:
                    if (mInfo.MData707 == null || string.IsNullOrEmpty(mInfo.MData707.FinalBumpTestDate)) {
                        return mInfo.Profile.FinalBumpTestDate;
                    } else {
                        return mInfo.MData707.FinalBumpTestDate;
                    }
                case CommonEnum.DataTypes.Type333:
                    if (mInfo.MData333 == null || string.IsNullOrEmpty(mInfo.MData333.FinalBumpTestDate)) {
                        return mInfo.Profile.FinalBumpTestDate;
                    } else {
                        return mInfo.MData333.FinalBumpTestDate;
                    }
                case CommonEnum.DataTypes.Type304:
                    if (mInfo.MData304 == null || string.IsNullOrEmpty(mInfo.MData304.FinalBumpTestDate)) {
                        return mInfo.Profile.FinalBumpTestDate;
                    } else {
                        return mInfo.MData304.FinalBumpTestDate;
                    }
                default:
                    return mInfo.Profile.FinalBumpTestDate;
            }
        }

        public static int GetFinalBumpTestResult(MeasureInfo mInfo)
        {
            // The source is chosen by the same date test as GetFinalBumpTestDate, so the date and
            // the result always come from the same object. A result in a data block whose date is
            // empty is ignored in favour of the profile's.
            switch ((CommonEnum.DataTypes)mInfo.Profile.DetectorType) {
                case CommonEnum.DataTypes.Type702:
                    if (mInfo.MData702 == null || string.IsNullOrEmpty(mInfo.MData702.FinalBumpTestDate)) {
                        return mInfo.Profile.FinalBumpTestResult;
                    } else {
                        return mInfo.MData702.FinalBumpTestResult;
                    }
                case CommonEnum.DataTypes.Type707:
                    if (mInfo.MData707 == null || string.IsNullOrEmpty(mInfo.MData707.FinalBumpTestDate)) {
                        return mInfo.Profile.FinalBumpTestResult;
                    } else {
                        return mInfo.MData707.FinalBumpTestResult;
                    }
                case CommonEnum.DataTypes.Type333:
                    if (mInfo.MData333 == null || string.IsNullOrEmpty(mInfo.MData333.FinalBumpTestDate)) {
                        return mInfo.Profile.FinalBumpTestResult;
                    } else {
                        return mInfo.MData333.FinalBumpTestResult;
                    }
                case CommonEnum.DataTypes.Type304:
                    if (mInfo.MData304 == null || string.IsNullOrEmpty(mInfo.MData304.FinalBumpTestDate)) {
                        return mInfo.Profile.FinalBumpTestResult;
                    } else {
                        return mInfo.MData304.FinalBumpTestResult;
                    }
                default:
                    return mInfo.Profile.FinalBumpTestResult;
            }
        }

        /// <summary>
        /// サーバーXML情報取得
        /// </summary>
        /// <param name="appInfo">アプリケーション情報</param>
        public static ApplicationInfo.ServerInfo GetServerInfo(AppInfo appInfo)
        {
            //リトライがある程度必要なためトライで
            WebClient wc = new WebClient();
            try
            {
                // The encoding must be set before DownloadString, so that the body is decoded as
                // UTF-8 before it is deserialized.
                wc.Encoding =Encoding.UTF8;
                var streamData = wc.DownloadString(appInfo.AppConfigInfo.ServerUrl);

                // The XML must deserialize into ServerInfo; a shape mismatch throws, and the catch
                // below turns that into a null return.
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(
                    typeof(ApplicationInfo.ServerInfo));
                var Xml =
                    (ApplicationInfo.ServerInfo)
                        serializer.Deserialize(new StringReader(streamData));

                // Any failure, whether network, HTTP or XML, returns null, so callers must treat
                // null as "server info unavailable".
                return Xml;
            }
            catch
            {
                // 接続できない場合は何もしない
                return null;
            }

        }

        /// <summary>
        /// [GPSError]航走の分割
        /// </summary>
        /// <param name="appInfo">アプリケーション情報</param>
        /// <param name="data">計測レコードリスト</param>
        public static void RepairGpsErrorData(AppInfo appInfo, ref List<MeasureInfo> data)
        {
            // Debug lines for this run go to the repair log named by RepairGpsData.
            var outLib = new OutputLogLibrary( appInfo, CommonConst.RepairGpsData);
            var importKeylist = new List<MeasureInfo>();
            var xmlLib = new XmlOperatorLibrary(appInfo);
            var measureInfoList = new List<MeasureInfo>();
            // Measures from both the current and the archived lists are searched, so that a record
            // can be matched to an earlier import of the same file even after archiving.
            measureInfoList.AddRange(xmlLib.LoadMeasureInfoList());
            measureInfoList.AddRange(xmlLib.LoadArchiveMeasureInfoList());
            // Only measures with 707 data and a non-empty ImportKey are kept. That lets the later
            // lambda call ImportKey.Equals without a null check.
            foreach (var measureInfo in measureInfoList)
            {
                if (measureInfo.MData707 != null && !string.IsNullOrEmpty(measureInfo.MData707.ImportKey))
                {
                    importKeylist.Add(measureInfo);
                }
            }
            var isDiffTest = false;
            string before_test = null;
            // isDiffTest becomes true when at least two valid final bump dates among the 707
            // records differ. Records with an empty or initial value are skipped, and the first
            // valid date serves as the reference.
            for (var i = 0; i < data.Count; i++)
            {
                var measure = data[i].MData707;
                if (measure == null)
                {
                    continue;
                }

                if (string.IsNullOrEmpty(before_test) && initBumpDate(measure.FinalBumpTestDate))
                {
                    before_test = measure.FinalBumpTestDate;
                }
                if (string.IsNullOrEmpty(before_test))
                {
                    continue;
                }
                if (initBumpDate(measure.FinalBumpTestDate) && !measure.FinalBumpTestDate.Equals(before_test))
                {
                    isDiffTest = true;
                    break;
                }
            }
            // 対象データ取得

            var IsMonthFirstStart = false;
            // befData holds the previous record's start. It is set to a sentinel whenever the
            // start calendar date changes, so that the time-of-day test below affects only records
            // sharing one start date.
            var befData = new DateTime(1900, 1, 1);
            for (var i = 0; i < data.Count; i++)
            {
                var measure = data[i].MData707;
                if (measure == null)
                {
                    continue;
                }

                // DateTime.Parse follows the current culture and throws on text it cannot read.
                var startDateTime = DateTime.Parse(measure.StartDateTime);
                var endDateTime = DateTime.Parse(measure.EndDateTime);
                // startDate and endDate are the first days of their months, so comparing them
                // compares months only.
                var startDate = new DateTime(startDateTime.Year, startDateTime.Month, 1);
                var endDate = new DateTime(endDateTime.Year, endDateTime.Month, 1);

                // The month-start flag carries over only between consecutive records that start on
                // the same calendar date.
                if (befData.Date != startDateTime.Date)
                {
                    IsMonthFirstStart = false;
                    befData = new DateTime(1900, 1, 1);
                }
                if (!IsMonthFirstStart)
                {
                    // The nested tests reduce to this: the start and end months must be equal and
                    // be 12 or 1, and the start must be on day 1 before hour 9. When the months
                    // differ, the two inner conditions would need the years to be both different
                    // and equal.
                    if (startDateTime.Month == 12 || startDateTime.Month == 1 || endDateTime.Month == 12 || endDateTime.Month == 1)
                    {
                        if (startDateTime.Day == 1 && startDateTime.Hour < 9)
                        {
                            if (startDateTime.Year != endDateTime.Year || startDateTime.Month == endDateTime.Month)
                            {
                                if (startDateTime.Year == endDateTime.Year || startDateTime.Month == endDateTime.Month)
                                {
                                    IsMonthFirstStart = true;
                                }
                            }
                        }
                    }
                    // With befData from the same date, a record that starts earlier in the day
                    // than the previous one also raises the flag. After a reset, the sentinel's
                    // midnight time can never be later.
                    if (befData.TimeOfDay > startDateTime.TimeOfDay)
                    {
                        IsMonthFirstStart = true;
                    }
                }

                befData = startDateTime;
                var importKey = data[i].MData707.ImportKey;
                var dbg = new OutputLogInfo();
                // The file name serves only the debug line. The SD card name is preferred, and the
                // upload name is the fallback.
                var fileName = CommonConst.UploadFileName;
                if (!string.IsNullOrEmpty(measure.SdCardFileName))
                {
                    fileName = measure.SdCardFileName;
                }
                dbg.DebugString = CommonConst.DataUpload + fileName + CommonConst.DataUploadEnd;
                outLib.WriteDebugLog(dbg);
                var result = false;


                // S1 applies when the end falls in a later month and the run lasts at least 24
                // hours. The start moves into the end's year and month, and continue skips the
                // remaining cases and the "unchanged" log.
                if (startDate < endDate)
                {
                    if ((endDateTime - startDateTime).TotalHours >= 24)
                    {
                        SetS1_AfterMonth(outLib, startDateTime, endDateTime, data[i]);
                        result = true;
                        continue;
                    }
                }
                // S4 applies when the start is later than the end; the end is moved into the
                // start's year and month.
                if (startDateTime > endDateTime)
                {
                    SetS4_AfterMonthNutDistance(outLib, startDateTime, endDateTime, data[i]);
                    result = true;
                }
                else if (isDiffTest && initBumpDate(measure.FinalBumpTestDate))
                {
                    // S3 by bump date applies only when the records disagree on bump dates and
                    // this record's bump falls in a month after its start month. Setting the flag
                    // then carries into the following records with the same start date.
                    var bumpDateTime = DateTime.Parse(measure.FinalBumpTestDate);
                    var bumpDate = new DateTime(bumpDateTime.Year, bumpDateTime.Month, 1);
                    if (bumpDate > startDate)
                    {
                        SetS3_AfterExceedDate(outLib, startDateTime, endDateTime, startDate, measure, data[i]);
                        result = true;
                        IsMonthFirstStart = true;
                    }
                }
                // Records flagged as month-start that no earlier case handled are either moved
                // relative to the current date or copied from an earlier import with the same key.
                if (!result && IsMonthFirstStart)
                {
                    // 同じGPSエラーデータがないかチェック
                    if (importKeylist.Any(e => e.MData707.ImportKey.Equals(importKey)) == false)
                    {
                        // A null or empty ImportKey never matches, because every key in
                        // importKeylist is non-empty, so such records always take this branch.
                        SetS3_AfterOneDay(outLib, startDateTime, endDateTime, data[i]);
                    }
                    else
                    {
                        var old_info = importKeylist.Find(e => e.MData707.ImportKey.Equals(importKey));
                        SetS2_From_SameFile(outLib, startDateTime, endDateTime, old_info, data[i]);
                    }
                    result = true;
                    IsMonthFirstStart = true;
                }
                // Records left alone still get their start and end logged, so every processed
                // record leaves a trace in the repair log.
                if (!result)
                {
                    dbg.DebugString = CommonConst.DoNotChangeDateTime;
                    outLib.WriteDebugLog(dbg);
                    dbg.DebugString = "　start：" + startDateTime.ToString(CommonConst.DateFormatDay);
                    outLib.WriteDebugLog(dbg);
                    dbg.DebugString = "　 endt：" + endDateTime.ToString(CommonConst.DateFormatDay);
                    outLib.WriteDebugLog(dbg);
                }
            }
        }

        /// <summary>
        ///   S1
        /// </summary>
        /// <param name="outLib"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="info"></param>
        private static void SetS1_AfterMonth(OutputLogLibrary outLib,DateTime start,DateTime end,MeasureInfo info)
        {
            // The start keeps its day and time but takes the end's year and month. For example, a
            // start on day 5 of one month at 10:00 and an end on day 20 of the next month make the
            // start day 5 of the end's month at 10:00. EndDateTime is unchanged.
            var check_dateTime = ChangeDateTime(end, start);
            info.MData707.StartDateTime = check_dateTime.ToString(CommonConst.DateFormatDay);
            // Key再設定
            info.MData707.Key = check_dateTime.ToString(CommonConst.DateNutTime);
            // The key and MeasureKey are rebuilt from the new start, so the record's identity
            // follows its start time. MeasureKey is the measure prefix, then DetectorSN, then
            // UpperC, then the key.
            info.MeasureKey = CommonConst.LowerMeasure + info.Profile.DetectorSN + CommonConst.UpperC + info.MData707.Key;
            var dbg = new OutputLogInfo();
            dbg.DebugString = CommonConst.GpsErrorStartChange;
            outLib.WriteDebugLog(dbg);
            dbg.DebugString = CommonConst.DateTimeChangeFinalCalibDate + start.ToString(CommonConst.DateFormatDay)
                              + CommonConst.NewBySlash + check_dateTime.ToString(CommonConst.DateFormatDay);
            outLib.WriteDebugLog(dbg);
            dbg.DebugString = CommonConst.SetFinalBumpDate + end.ToString(CommonConst.DateFormatDay);
            outLib.WriteDebugLog(dbg);
        }

        private static void SetS4_AfterMonthNutDistance(OutputLogLibrary outLib, DateTime start, DateTime end, MeasureInfo info)
        {
            // The end keeps its day and time but takes the start's year and month. For example, a
            // start on day 10 of month 6 at 08:00 and an end on day 10 of month 5 at 09:00 give an
            // end on day 10 of month 6 at 09:00. The start and keys stay as they were.
            var check_dateTime = ChangeDateTime(start, end);
            info.MData707.EndDateTime = check_dateTime.ToString(CommonConst.DateFormatDay);
            var dbg = new OutputLogInfo();
            dbg.DebugString = CommonConst.GpsErrorEndChange;
            outLib.WriteDebugLog(dbg);
            dbg.DebugString = CommonConst.OnetimeOutOfStart + start.ToString(CommonConst.DateFormatDay);
            outLib.WriteDebugLog(dbg);
            dbg.DebugString = CommonConst.DateTimeChangeEnd + end.ToString(CommonConst.DateFormatDay)
                              + CommonConst.NewBySlash + check_dateTime.ToString(CommonConst.DateFormatDay);
            outLib.WriteDebugLog(dbg);
        }

        private static void SetS3_AfterExceedDate(OutputLogLibrary outLib, DateTime start, DateTime end, DateTime next_start, Data707 last_bump, MeasureInfo info)
        {
            // The bump date comes from the same record's 707 data, and only its year and month
            // feed the new start.
            var Bump_date = DateTime.Parse(last_bump.FinalBumpTestDate);
            var new_start = new DateTime();
            var newend = new DateTime();

            // 終了日が最終校正日の前日以前の場合 
            if (Bump_date.Day <= start.Day)
            {
                // When the bump's day is no later than the start's day, the start moves into the
                // bump's month. Otherwise, it moves into the following month. For example, a bump
                // on day 12 and a start on day 15 at 10:00 give day 15 of the bump's month, while
                // a start on day 3 gives day 3 of the next month.
                new_start = ChangeDateTime(Bump_date, start);
                // The end keeps its day and time but takes the new start's month, which keeps the
                // run within that month.
                newend = ChangeDateTime(new_start, end);
            }
            else
            {
                new_start = ChangeDateTime(Bump_date.AddMonths(1), start);
                newend = ChangeDateTime(new_start, end);
            }

            info.MData707.StartDateTime = new_start.ToString(CommonConst.DateFormatDay);
            // Key再設定
            info.MData707.Key = new_start.ToString(CommonConst.DateNutTime);
            info.MeasureKey = CommonConst.LowerMeasure + info.Profile.DetectorSN + CommonConst.UpperC + info.MData707.Key;

            info.MData707.EndDateTime = newend.ToString(CommonConst.DateFormatDay);
            var dbg = new OutputLogInfo();
            dbg.DebugString = CommonConst.GpsErrorStartMonthAfter;
            outLib.WriteDebugLog(dbg);
            dbg.DebugString = CommonConst.DateTimeChangeFinalCalibDate + start.ToString(CommonConst.DateFormatDay)
                              + CommonConst.NewBySlash + new_start.ToString(CommonConst.DateFormatDay);
            outLib.WriteDebugLog(dbg);
            dbg.DebugString = CommonConst.DateTimeChangeEnd + end.ToString(CommonConst.DateFormatDay)
                              + CommonConst.NewBySlash + newend.ToString(CommonConst.DateFormatDay);
            outLib.WriteDebugLog(dbg);
        }

        private static void SetS3_AfterOneDay(OutputLogLibrary outLib, DateTime start, DateTime end, MeasureInfo info)
        {
            // The local current time fixes the year and month. The start keeps its day and time,
            // and the end is then placed in that same month.
            var now = DateTime.Now;
            var new_start = ChangeDateTime(now, start);

            info.MData707.StartDateTime = new_start.ToString(CommonConst.DateFormatDay);
            // Key再設定
            info.MData707.Key = new_start.ToString(CommonConst.DateNutTime);
            info.MeasureKey = CommonConst.LowerMeasure + info.Profile.DetectorSN + CommonConst.UpperC + info.MData707.Key;

            var new_end = ChangeDateTime(new_start, end);
            info.MData707.EndDateTime = new_end.ToString(CommonConst.DateFormatDay);
            var dbg = new OutputLogInfo();
            dbg.DebugString = CommonConst.GpsErrorExceedYesterday;
            outLib.WriteDebugLog(dbg);
            dbg.DebugString = CommonConst.DateTimeChangeFinalCalibDate + start.ToString(CommonConst.DateFormatDay)
                              + CommonConst.NewBySlash + new_start.ToString(CommonConst.DateFormatDay);
            outLib.WriteDebugLog(dbg);
            dbg.DebugString = CommonConst.DateTimeChangeEnd + end.ToString(CommonConst.DateFormatDay)
                              + CommonConst.NewBySlash + new_end.ToString(CommonConst.DateFormatDay);
            outLib.WriteDebugLog(dbg);
        }

        /// <summary>
        /// 一つ前のファイル取込を行う行に合わせる
        /// </summary>
        /// <param name="outLib"></param>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="last_info"></param>
        /// <param name="info"></param>
        private static void SetS2_From_SameFile(OutputLogLibrary outLib, DateTime start, DateTime end, MeasureInfo last_info, MeasureInfo info)
        {
            var check_dateTime = ChangeDateTime(DateTime.Now, start);
            // The start, key and end are copied as text from the earlier import of the same file,
            // so both records share one key. MeasureKey is still rebuilt with this record's own
            // DetectorSN.
            info.MData707.StartDateTime = last_info.MData707.StartDateTime;
            // Key再設定
            info.MData707.Key = last_info.MData707.Key;
            info.MeasureKey = CommonConst.LowerMeasure + info.Profile.DetectorSN + CommonConst.UpperC + info.MData707.Key;

            info.MData707.EndDateTime = last_info.MData707.EndDateTime;

            var dbg = new OutputLogInfo();
            dbg.DebugString = CommonConst.GpsErrorSameFile;
            outLib.WriteDebugLog(dbg);
            dbg.DebugString = CommonConst.DateTimeChangeFinalCalibDate + start.ToString(CommonConst.DateFormatDay)
                              + CommonConst.NewBySlash + last_info.MData707.StartDateTime;
            outLib.WriteDebugLog(dbg);
            dbg.DebugString = CommonConst.DateTimeChangeEnd + end.ToString(CommonConst.DateFormatDay)
                              + CommonConst.NewBySlash + last_info.MData707.EndDateTime;
            outLib.WriteDebugLog(dbg);
        }


        /// <summary>
        /// 日付変更
        /// </summary>
        /// <param name="change"></param>
        /// <param name="standard"></param>
        /// <returns></returns>
        private static DateTime ChangeDateTime(DateTime change, DateTime standard)
        {
            // The year and month come from change, and the day and time come from standard. A day
            // that the target month lacks, such as the 31st, becomes that month's last day.
            return new DateTime(change.Year, change.Month, Math.Min(standard.Day, DateTime.DaysInMonth(change.Year, change.Month)), standard.Hour, standard.Minute, standard.Second);
        }

        /// <summary>
        /// 最終校正の値チェック
        /// </summary>
        /// <param name="BumpDate"></param>
        private static bool initBumpDate(string BumpDate)
        {
            // Returns false for null, empty or the initial placeholder value, and true for any
            // other text. It does not check that the text parses as a date.
            if (string.IsNullOrEmpty(BumpDate) || BumpDate.Equals(CommonConst.BumpDateDate_Init))
            {
                return false;
            }
            return true;
        }
    }

    
}
