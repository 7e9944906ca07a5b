/*
 * Reads and writes the application's XML-serialized data through FileUtil: settings files in the
 * system folder, measure, report and profile records in per-key folders, PDF templates, and upload
 * files in the temp folder. The AppInfo constructor fixes every data folder path once from
 * TerminalConfigInfo.UseDataFolderPath; the parameterless one leaves AppInfo null, so members that
 * read AppInfo throw on such an instance. Record saves go through SaveDataXml, which writes a .xml
 * or a .zip by AppConfigInfo.XmlZipMode and deletes the other, and loads go through LoadDataXml,
 * which prefers the .zip. Settings loads create a default file on first use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Format;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class
{
    /// <summary>
    /// XML操作ライブラリ
    /// </summary>
    /// <remarks>
    /// 計測・レポート・プロファイルは、データフォルダの measure / report / profile（アーカイブは archive 配下の同名フォルダ）に
    /// キー名のフォルダを作り、その中の「キー.xml」（XmlZipMode が Zip のときは「キー.zip」）に保存する。
    /// FileOperatorLibrary はこのキーフォルダを移動・削除する。
    /// </remarks>
    public class XmlOperatorLibrary
    {
        #region 定数

        /// <summary>
        /// XMLファイル拡張子
        /// </summary>
        private const string XML_FILE_EXTENTION = ".xml";

        /// <summary>
        /// ZIPファイル拡張子
        /// </summary>
        private const string ZIP_FILE_EXTENTION = ".zip";

        /// <summary>
        /// 送信ファイル拡張子（CommonXaiConnectUtil.UploadFtp が送る一時ファイル）
        /// </summary>
        private const string LOG_FILE_EXTENTION = ".log";

        /// <summary>
        /// プロファイルファイル名の頭（RequestReport が「Profile_」＋キーで読む）
        /// </summary>
        private const string PROFILE_FILENAME_HEAD = "Profile_";

        #endregion

        #region 変数

        /// <summary>
        /// アプリケーション情報
        /// </summary>
        private AppInfo AppInfo = null;

        /// <summary>
        /// 現在の計測保存フォルダパス
        /// </summary>
        private string measureFolderPath = string.Empty;

        /// <summary>
        /// 現在のレポート保存フォルダパス
        /// </summary>
        private string reportFolderPath = string.Empty;

        /// <summary>
        /// アーカイブの計測保存フォルダパス
        /// </summary>
        private string measureFolderPathUseArchive = string.Empty;

        /// <summary>
        /// アーカイブのレポート保存フォルダパス
        /// </summary>
        private string reportFolderPathUseArchive = string.Empty;

        /// <summary>
        /// プロファイル保存フォルダパス
        /// </summary>
        private string profileFolderPath = string.Empty;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ（アプリケーション構成の読込用）
        /// </summary>
        public XmlOperatorLibrary()
        {
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="app">アプリケーション情報</param>
        public XmlOperatorLibrary(AppInfo app)
        {
            // Every path below comes from app, so a null is rejected here rather than surfacing
            // later as a NullReferenceException.
            if (app == null)
            {
                throw new System.ArgumentNullException("app");
            }

            this.AppInfo = app;

            // The paths are computed once, so an instance keeps the data folder current when it
            // was built; for data folder D, measures go to D\measureFolderName and archived
            // measures to D\archiveFolderName\measureFolderName (CommonConst names).
            string dataFolderPath = this.AppInfo.TerminalConfigInfo.UseDataFolderPath;
            string archiveFolderPath = dataFolderPath + "\\" + CommonConst.archiveFolderName;
            this.measureFolderPath = dataFolderPath + "\\" + CommonConst.measureFolderName;
            this.reportFolderPath = dataFolderPath + "\\" + CommonConst.reportFolderName;
            this.measureFolderPathUseArchive = archiveFolderPath + "\\" + CommonConst.measureFolderName;
            this.reportFolderPathUseArchive = archiveFolderPath + "\\" + CommonConst.reportFolderName;
            this.profileFolderPath = dataFolderPath + "\\" + CommonConst.profileFolderName;
        }

        #endregion

        #region 設定情報

        /// <summary>
        /// アプリケーション構成情報読込
        /// </summary>
        /// <param name="systemFolder">システムフォルダパス</param>
        /// <returns>アプリケーション構成情報</returns>
        public AppConfigInfo LoadAppConfigInfo(string systemFolder)
        {
            // The system folder is passed in because this runs without AppInfo; only this setting
            // name gets XML_FILE_EXTENTION appended here, while the other setting loads pass their
            // CommonConst file names unchanged.
            return (AppConfigInfo)this.LoadSettingXml(systemFolder, CommonConst.appConfigFileName + XML_FILE_EXTENTION, typeof(AppConfigInfo));
        }

        /// <summary>
        /// 前回時情報読込
        /// </summary>
        /// <returns>前回時情報</returns>
        public PreviousInfo LoadPreviousInfo()
        {
            // On a new system folder the first call writes a default PreviousInfo and reads it
            // back, so a missing file yields defaults rather than an error.
            return (PreviousInfo)this.LoadSettingXml(this.AppInfo.TerminalConfigInfo.SystemFolderPath, CommonConst.previousInfoFileName, typeof(PreviousInfo));
        }

        /// <summary>
        /// 前回時情報保存
        /// </summary>
        /// <param name="info">前回時情報</param>
        public void SavePreviousInfo(PreviousInfo info)
        {
            FileUtil.SaveXml(this.AppInfo.TerminalConfigInfo.SystemFolderPath + "\\" + CommonConst.previousInfoFileName, typeof(PreviousInfo), info);
        }

        /// <summary>
        /// 端末環境設定情報読込
        /// </summary>
        /// <returns>端末環境設定情報</returns>
        public EnvSettingInfo LoadEnvSettingInfo()
        {
            return (EnvSettingInfo)this.LoadSettingXml(this.AppInfo.TerminalConfigInfo.SystemFolderPath, CommonConst.envSettingInfoFileName, typeof(EnvSettingInfo));
        }

        /// <summary>
        /// 端末環境設定情報保存
        /// </summary>
        /// <param name="info">端末環境設定情報</param>
        public void SaveEnvSettingInfo(EnvSettingInfo info)
        {
            FileUtil.SaveXml(this.AppInfo.TerminalConfigInfo.SystemFolderPath + "\\" + CommonConst.envSettingInfoFileName, typeof(EnvSettingInfo), info);
        }

        /// <summary>
        /// 登録COM情報読込
        /// </summary>
        /// <returns>登録COM情報</returns>
        public RegistComPortInfo LoadRegistComPortInfo()
        {
            return (RegistComPortInfo)this.LoadSettingXml(this.AppInfo.TerminalConfigInfo.SystemFolderPath, CommonConst.registComPortFileName, typeof(RegistComPortInfo));
        }

        /// <summary>
        /// 登録COM情報保存
        /// </summary>
        /// <param name="info">登録COM情報</param>
        public void SaveRegistComPortInfo(RegistComPortInfo info)
        {
            FileUtil.SaveXml(this.AppInfo.TerminalConfigInfo.SystemFolderPath + "\\" + CommonConst.registComPortFileName, typeof(RegistComPortInfo), info);
        }

        /// <summary>
        /// PDFテンプレート初期値保存（ないファイルだけ作る）
        /// </summary>
        public void SavePdfTemplateDefault()
        {
            // The template folder is created first because SavePdfTemplate writes into it without
            // checking for it.
            string folder = this.AppInfo.TerminalConfigInfo.SystemFolderPath + "\\" + CommonConst.pdfTemplateFolderName;
            FileUtil.CreateFolder(folder);

            // Each template is written only when its file is missing, so changes made to an
            // existing template survive every call.
            this.SavePdfTemplate(folder, CommonConst.pdfTemplateBase, new PdfBase());
            this.SavePdfTemplate(folder, CommonConst.pdfTemplateMain, new PdfMain());
            this.SavePdfTemplate(folder, CommonConst.pdfTemplate702, new Pdf702());
            this.SavePdfTemplate(folder, CommonConst.pdfTemplate707, new Pdf707());
            this.SavePdfTemplate(folder, CommonConst.pdfTemplate333, new Pdf333());
            this.SavePdfTemplate(folder, CommonConst.pdfTemplate304, new Pdf304());
            this.SavePdfTemplate(folder, CommonConst.pdfTemplateComment, new PdfComment());

            // 白紙・背景PDFはプログラムと共に配布されたものを写す
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, CommonConst.appSystemFolder, CommonConst.pdfTemplateFolderName);
            // The shipped folder is found beside the program through the application base
            // directory; when it is absent no PDFs are copied and no error is raised.
            if (Directory.Exists(shipped))
            {
                foreach (string pdf in Directory.GetFiles(shipped, "*.pdf"))
                {
                    string path = folder + "\\" + Path.GetFileName(pdf);
                    // Existing PDFs are never overwritten, so a replaced blank or background PDF
                    // in the system folder stays; only *.pdf files at the top of the shipped
                    // folder are copied.
                    if (false == File.Exists(path))
                    {
                        File.Copy(pdf, path);
                    }
                }
            }
        }

        #endregion

        #region 計測

        /// <summary>
        /// 計測情報読込
        /// </summary>
        /// <param name="measureKey">計測キー</param>
        /// <returns>計測情報（ないときはnull）</returns>
        public MeasureInfo LoadMeasureInfo(string measureKey)
        {
            // The key names both the folder and the file: key K reads measureFolderPath\K\K.zip,
            // or K.xml when there is no zip.
            return (MeasureInfo)this.LoadDataXml(this.measureFolderPath + "\\" + measureKey, measureKey, typeof(MeasureInfo));
        }

        /// <summary>
        /// 計測情報一覧読込
        /// </summary>
        /// <param name="exceptKey">除く計測の計測データキー（結合先の検索で対象自身を除く）</param>
        /// <returns>計測情報一覧</returns>
        public List<MeasureInfo> LoadMeasureInfoList(string exceptKey = null)
        {
            List<MeasureInfo> list = this.LoadDataXmlList<MeasureInfo>(this.measureFolderPath);
            // A null or empty exceptKey leaves the list as loaded; otherwise every measure whose
            // key ends with exceptKey is removed, so exceptKey AB also drops XAB, while measures
            // with a null key stay.
            if (!string.IsNullOrEmpty(exceptKey))
            {
                list.RemoveAll(m => m.MeasureKey != null && m.MeasureKey.EndsWith(exceptKey));
            }
            return list;
        }

        /// <summary>
        /// 計測情報保存
        /// </summary>
        /// <param name="info">計測情報</param>
        public void SaveMeasureInfo(MeasureInfo info)
        {
            // The save path mirrors LoadMeasureInfo, so a measure saved here is found again by its
            // MeasureKey.
            this.SaveDataXml(this.measureFolderPath + "\\" + info.MeasureKey, info.MeasureKey, typeof(MeasureInfo), info);
        }

        /// <summary>
        /// アーカイブ計測情報読込
        /// </summary>
        /// <param name="measureKey">計測キー</param>
        /// <returns>計測情報（ないときはnull）</returns>
        public MeasureInfo LoadArchiveMeasureInfo(string measureKey)
        {
            // Same layout as LoadMeasureInfo, but under the archive measure folder.
            return (MeasureInfo)this.LoadDataXml(this.measureFolderPathUseArchive + "\\" + measureKey, measureKey, typeof(MeasureInfo));
        }

        /// <summary>
        /// アーカイブ計測情報一覧読込
        /// </summary>
        /// <returns>計測情報一覧</returns>
        public List<MeasureInfo> LoadArchiveMeasureInfoList()
        {
            return this.LoadDataXmlList<MeasureInfo>(this.measureFolderPathUseArchive);
        }

        /// <summary>
        /// アーカイブ計測情報保存
        /// </summary>
        /// <param name="info">計測情報</param>
        public void SaveArchiveMeasureInfo(MeasureInfo info)
        {
            // Writes only under the archive measure folder; any copy under the current measure
            // folder is left as it is.
            this.SaveDataXml(this.measureFolderPathUseArchive + "\\" + info.MeasureKey, info.MeasureKey, typeof(MeasureInfo), info);
        }

        #endregion

        #region レポート

        /// <summary>
        /// レポート情報読込
        /// </summary>
        /// <param name="reportKey">レポートキー</param>
        /// <returns>レポート情報（ないときはnull）</returns>
        public ReportInfo LoadReportInfo(string reportKey)
        {
            return (ReportInfo)this.LoadDataXml(this.reportFolderPath + "\\" + reportKey, reportKey, typeof(ReportInfo));
        }

        /// <summary>
        /// レポート情報一覧読込
        /// </summary>
        /// <returns>レポート情報一覧</returns>
        public List<ReportInfo> LoadReportInfoList()
        {
            return this.LoadDataXmlList<ReportInfo>(this.reportFolderPath);
        }

        /// <summary>
        /// レポート情報保存
        /// </summary>
        /// <param name="info">レポート情報</param>
        public void SaveReportInfo(ReportInfo info)
        {
            this.SaveDataXml(this.reportFolderPath + "\\" + info.ReportKey, info.ReportKey, typeof(ReportInfo), info);
        }

        /// <summary>
        /// アーカイブレポート情報一覧読込
        /// </summary>
        /// <returns>レポート情報一覧</returns>
        public List<ReportInfo> LoadArchiveReportInfoList()
        {
            return this.LoadDataXmlList<ReportInfo>(this.reportFolderPathUseArchive);
        }

        #endregion

        #region プロファイル

        /// <summary>
        /// プロファイル情報読込
        /// </summary>
        /// <param name="profileName">プロファイル名（「Profile_」＋プロファイルキー）</param>
        /// <returns>プロファイル情報（ないときはnull）</returns>
        public ProfileInfo LoadProfileInfo(string profileName)
        {
            // The name is used as given for both folder and file, so callers pass the prefixed
            // name: a profile saved with ProfileKey P is read with Profile_P.
            return (ProfileInfo)this.LoadDataXml(this.profileFolderPath + "\\" + profileName, profileName, typeof(ProfileInfo));
        }

        /// <summary>
        /// プロファイル情報一覧読込
        /// </summary>
        /// <returns>プロファイル情報一覧</returns>
        public List<ProfileInfo> LoadProfileInfoList()
        {
            // LoadDataXmlList uses each folder name as the key, so every profile on disk is read
            // through its prefixed name.
            return this.LoadDataXmlList<ProfileInfo>(this.profileFolderPath);
        }

        /// <summary>
        /// プロファイル情報保存
        /// </summary>
        /// <param name="info">プロファイル情報</param>
        public void SaveProfileInfo(ProfileInfo info)
        {
            // Adding PROFILE_FILENAME_HEAD here keeps folder, file and key in step: ProfileKey P
            // is stored as Profile_P\Profile_P.xml, or .zip in zip mode.
            string profileName = PROFILE_FILENAME_HEAD + info.ProfileKey;
            this.SaveDataXml(this.profileFolderPath + "\\" + profileName, profileName, typeof(ProfileInfo), info);
        }

        #endregion

        #region 送信ファイル

        /// <summary>
        /// 台帳情報保存（Tempに送信ファイルを作る）
        /// </summary>
        /// <param name="info">台帳情報</param>
        /// <param name="fileName">ファイル名（拡張子なし）</param>
        public void SaveLedgerInfo(LedgerInfo info, string fileName)
        {
            // Ledger, report request and ledger request files all go through SaveUploadXml, so
            // each lands in the temp folder as fileName.log, and saving twice with the same
            // fileName targets the same path.
            this.SaveUploadXml(fileName, typeof(LedgerInfo), info);
        }

        /// <summary>
        /// 点検報告書要求情報保存（Tempに送信ファイルを作る）
        /// </summary>
        /// <param name="info">点検報告書要求情報</param>
        /// <param name="fileName">ファイル名（拡張子なし）</param>
        public void SaveRequestReportInfo(RequestReportInfo info, string fileName)
        {
            this.SaveUploadXml(fileName, typeof(RequestReportInfo), info);
        }

        /// <summary>
        /// 台帳要求情報保存（Tempに送信ファイルを作る）
        /// </summary>
        /// <param name="info">台帳要求情報</param>
        /// <param name="fileName">ファイル名（拡張子なし）</param>
        public void SaveRequestLedgerInfo(RequestLedgerInfo info, string fileName)
        {
            this.SaveUploadXml(fileName, typeof(RequestLedgerInfo), info);
        }

        #endregion

        #region 共通処理

        /// <summary>
        /// 設定XML読込（初回はフォルダと初期値のファイルを作る）
        /// </summary>
        /// <param name="folder">フォルダパス</param>
        /// <param name="fileName">ファイル名</param>
        /// <param name="t">型</param>
        /// <returns>読み込んだ情報</returns>
        private object LoadSettingXml(string folder, string fileName, Type t)
        {
            // The default comes from Activator.CreateInstance, so t needs a public parameterless
            // constructor; the folder is created only on this first-use branch, and the result is
            // always read back from disk, even right after writing the default.
            string path = folder + "\\" + fileName;
            if (false == File.Exists(path))
            {
                FileUtil.CreateFolder(folder);
                FileUtil.SaveXml(path, t, Activator.CreateInstance(t));
            }
            return FileUtil.LoadXml(path, t);
        }

        /// <summary>
        /// PDFテンプレート保存（既にあれば何もしない）
        /// </summary>
        /// <param name="folder">テンプレートフォルダ</param>
        /// <param name="name">テンプレート名</param>
        /// <param name="template">初期値のテンプレート</param>
        private void SavePdfTemplate(string folder, string name, object template)
        {
            // Only the presence of the file is checked, not its content, so an outdated template
            // file is left as it is.
            string path = folder + "\\" + name + XML_FILE_EXTENTION;
            if (false == File.Exists(path))
            {
                // The runtime type of template is used for serializing, so each template class is
                // written as its own type.
                FileUtil.SaveXml(path, template.GetType(), template);
            }
        }

        /// <summary>
        /// データXML保存（XmlZipMode に従いXMLかZIPで保存）
        /// </summary>
        /// <param name="folder">キーフォルダパス</param>
        /// <param name="name">キー</param>
        /// <param name="t">型</param>
        /// <param name="obj">保存する情報</param>
        private void SaveDataXml(string folder, string name, Type t, object obj)
        {
            // The key folder is created before either branch so both writes have a folder to go
            // into.
            FileUtil.CreateFolder(folder);
            string xmlPath = folder + "\\" + name + XML_FILE_EXTENTION;
            string zipPath = folder + "\\" + name + ZIP_FILE_EXTENTION;

            // Zip mode stores one entry named key.xml, the entry name LoadDataXml asks for; both
            // calls pass null as the third argument.
            if (this.AppInfo.AppConfigInfo.XmlZipMode == (int)CommonEnum.XmlZipModes.Zip)
            {
                FileUtil.SaveXmlAndZip(zipPath, name + XML_FILE_EXTENTION, null, t, obj);
                // The new file is written before the other format is deleted, so a throwing write
                // leaves the earlier file; the delete keeps one file per key, which matters
                // because LoadDataXml would otherwise read an older zip first.
                FileUtil.DeleteFile(xmlPath);
            }
            else
            {
                FileUtil.SaveXml(xmlPath, t, obj);
                FileUtil.DeleteFile(zipPath);
            }
        }

        /// <summary>
        /// データXML読込（ZIPがあればZIPから）
        /// </summary>
        /// <param name="folder">キーフォルダパス</param>
        /// <param name="name">キー</param>
        /// <param name="t">型</param>
        /// <returns>読み込んだ情報（ファイルがないときはnull）</returns>
        private object LoadDataXml(string folder, string name, Type t)
        {
            // The zip is checked first, so it wins when both exist; records saved in either mode
            // stay readable after XmlZipMode changes.
            string zipPath = folder + "\\" + name + ZIP_FILE_EXTENTION;
            if (File.Exists(zipPath))
            {
                return FileUtil.LoadXmlInZip(zipPath, name + XML_FILE_EXTENTION, null, t);
            }

            string xmlPath = folder + "\\" + name + XML_FILE_EXTENTION;
            if (File.Exists(xmlPath))
            {
                return FileUtil.LoadXml(xmlPath, t);
            }
            // No file gives null rather than an exception, which LoadDataXmlList uses to skip key
            // folders without a record.
            return null;
        }

        /// <summary>
        /// データXML一覧読込（フォルダ内のキーフォルダごとに読む）
        /// </summary>
        /// <param name="folder">計測・レポート・プロファイルのフォルダパス</param>
        /// <returns>情報一覧</returns>
        private List<T> LoadDataXmlList<T>(string folder) where T : class
        {
            List<T> list = new List<T>();
            // A missing root folder gives an empty list, so callers can load before anything has
            // been saved.
            if (false == Directory.Exists(folder))
            {
                return list;
            }

            // Only direct subfolders are read and each folder name is taken as the key; loose
            // files in the root are ignored, and the order is whatever Directory.GetDirectories
            // returns.
            foreach (string keyFolder in Directory.GetDirectories(folder))
            {
                T info = (T)this.LoadDataXml(keyFolder, Path.GetFileName(keyFolder), typeof(T));
                if (info != null)
                {
                    list.Add(info);
                }
            }
            return list;
        }

        /// <summary>
        /// 送信XML保存（Temp\ファイル名.log）
        /// </summary>
        /// <param name="fileName">ファイル名（拡張子なし）</param>
        /// <param name="t">型</param>
        /// <param name="obj">保存する情報</param>
        private void SaveUploadXml(string fileName, Type t, object obj)
        {
            // The temp folder is created on each call, so uploads work on a fresh terminal; the
            // .log extension is added here, so callers pass the name without one.
            FileUtil.CreateFolder(this.AppInfo.TerminalConfigInfo.TempFolderPath);
            FileUtil.SaveXml(this.AppInfo.TerminalConfigInfo.TempFolderPath + "\\" + fileName + LOG_FILE_EXTENTION, t, obj);
        }

        #endregion
    }
}
