/*
 * Reads the PDF customization text and font file paths from appSettings into one shared instance;
 * a missing key falls back to a built-in text or a file in the Windows fonts folder.
 */
using System;
using System.Configuration;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Service.Utility
{
    /// <summary>
    /// PDF出力のカスタマイズ情報です。
    /// </summary>
    /// <remarks>
    /// 値はアプリケーション構成ファイル（appSettings）の同名のキーから読み、
    /// キーがなければWindowsの既定値を使います。
    /// </remarks>
    public class CustomizeAgent
    {
        #region private member

        /// <summary>
        /// Created once per application domain, so the configuration is read a single time; the
        /// public setters are the only later way to change the values.
        /// </summary>
        private static readonly CustomizeAgent instance = new CustomizeAgent();

        #endregion

        #region property

        /// <summary>
        /// 唯一のインスタンス
        /// </summary>
        public static CustomizeAgent Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// コメントページがあることを示すmainページの文言
        /// </summary>
        public string AddCommentText { get; set; }

        /// <summary>
        /// 見出し・項目のフォントファイルパス
        /// </summary>
        public string FontLabelGothicW5Filepath { get; set; }

        /// <summary>
        /// 位置指定の項目のフォントファイルパス
        /// </summary>
        public string FontServiceDotMatrix { get; set; }

        #endregion

        #region constructor

        private CustomizeAgent()
        {
            string fonts = Environment.GetFolderPath(Environment.SpecialFolder.Fonts);
            this.AddCommentText = ConfigurationManager.AppSettings["AddCommentText"] ?? "※コメントは別紙に記載";
            // Both font keys fall back to the same collection file and ,0 suffix, joined by plain
            // concatenation onto the fonts folder path.
            this.FontLabelGothicW5Filepath = ConfigurationManager.AppSettings["FontLabelGothicW5Filepath"] ?? fonts + "\\msgothic.ttc,0";
            this.FontServiceDotMatrix = ConfigurationManager.AppSettings["FontServiceDotMatrix"] ?? fonts + "\\msgothic.ttc,0";
        }

        #endregion
    }
}
