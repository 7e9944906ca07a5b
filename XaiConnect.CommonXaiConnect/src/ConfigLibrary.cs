/*
 * Builds the AppInfo object at startup from the terminal settings. It loads the app config from
 * the system folder, decides the data folder and creates it, then loads saved state and
 * environment settings, writes the PDF template default, clears the temp folder and creates fresh
 * key and string objects. The order matters because the later XmlOperatorLibrary and the
 * FileOperatorLibrary are built from the partly filled AppInfo, and FileOperatorLibrary builds its
 * paths from UseDataFolderPath, which is set only after the app config is loaded.
 */
using System;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class
{
    /// <summary>
    /// コンフィグライブラリ
    /// </summary>
    public class ConfigLibrary
    {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ConfigLibrary()
        {
        }
        #endregion

        #region パブリックメソッド

        /// <summary>
        /// アプリケーション情報設定
        /// </summary>
        /// <param name="terminalConfigInfo">アプリケーション端末情報</param>
        public AppInfo LoadApplicationConfig(TerminalConfigInfo terminalConfigInfo)
        {
            // Null input stops loading before any object is created.
            if (terminalConfigInfo == null)
            {
                throw new System.Exception("見つかりません");
            }
            AppInfo appInfo = new AppInfo();

            // TerminalConfig
            appInfo.TerminalConfigInfo = terminalConfigInfo;

            // AppConfig
            XmlOperatorLibrary xmlLib = new XmlOperatorLibrary();
            // This first XmlOperatorLibrary has no AppInfo, so only the system folder path drives
            // the app config load.
            appInfo.AppConfigInfo = xmlLib.LoadAppConfigInfo(appInfo.TerminalConfigInfo.SystemFolderPath);

            // 作業フォルダのパスを作成
            if (string.IsNullOrEmpty(appInfo.AppConfigInfo.DataFolder))
            {
                // An empty DataFolder keeps the terminal's own data folder; otherwise it is joined
                // under RootPath, e.g. RootPath C:\App and DataFolder Work give C:\App\Work.
                appInfo.TerminalConfigInfo.UseDataFolderPath = appInfo.TerminalConfigInfo.DataFolderPath;
            }
            else
            {
                appInfo.TerminalConfigInfo.UseDataFolderPath = terminalConfigInfo.RootPath + "\\" + appInfo.AppConfigInfo.DataFolder;
            }

            // ユーザーデータフォルダがなければ作る
            FileUtil.CreateFolder(appInfo.TerminalConfigInfo.UseDataFolderPath);

            // Created only after UseDataFolderPath is set, from the same AppInfo instance that the
            // following loads fill in.
            XmlOperatorLibrary xmlAppLib = new XmlOperatorLibrary(appInfo);

            // 保持情報
            appInfo.PreviousInfo = xmlAppLib.LoadPreviousInfo();

            // 端末環境設定
            appInfo.EnvSettingInfo = xmlAppLib.LoadEnvSettingInfo();

            // pdfのテンプレートを設定する
            xmlAppLib.SavePdfTemplateDefault();

            // 一時ファイル削除
            FileOperatorLibrary fileLib = new FileOperatorLibrary(appInfo);
            // The temp folder is emptied on every load, or created if missing, so no photo slot or
            // CSV from an earlier run is left.
            fileLib.deleteAllTemp();

            // CommandID初期化
            appInfo.AppKeyInfo = new AppKeyInfo();

            // 画面で使うメッセージID・文字列
            appInfo.CommonStrings = new CommonResources.CommonStrings();

            // The returned AppInfo is the single object later libraries are built from.
            return appInfo;
        }

        #endregion

    }
}
