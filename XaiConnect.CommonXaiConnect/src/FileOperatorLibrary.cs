/*
 * Maps report, measurement, archive, temp and read-log locations under the data folder and does
 * the file work on them: CSV export to temp, moving key folders between the current lists and the
 * archive, loading images into WPF BitmapImages, swapping temp photos into key folders, resizing,
 * and writing and reading the read log. The report, measurement, archive and read-log paths are
 * built once in the constructor from UseDataFolderPath, so that value must be set first. Photos
 * pass through numbered JPEG slots in the temp folder: CopyPictureToTemp fills a slot and the
 * Copy...FromTemp methods later move it into a key folder and delete the slot.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Media.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.Common.Class.Csv;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class
{
    /// <summary>
    /// ファイル操作ライブラリ
    /// </summary>
    public class FileOperatorLibrary
    {
        #region 変数

        /// <summary>
        /// アプリケーション情報
        /// </summary>
        private AppInfo AppInfo = null;

        /// <summary>
        /// ログ出力ライブラリ
        /// </summary>
        private OutputLogLibrary OutputLogLib = null;

        /// <summary>
        /// リードレベルロック用オブジェクト
        /// </summary>
        private readonly object readLogLock = new object();

        /// <summary>
        /// 現在のレポート保存フォルダパス
        /// </summary>
        private string reportFolderPath = string.Empty;

        /// <summary>
        /// 現在の計測保存フォルダパス
        /// </summary>
        private string measureFolderPath = string.Empty;

        /// <summary>
        /// アーカイブ保存フォルダパス
        /// </summary>
        private string archiveFolderPath = string.Empty;

        /// <summary>
        /// アーカイブのレポート保存フォルダパス
        /// </summary>
        private string reportFolderPathUseArchive = string.Empty;

        /// <summary>
        /// アーカイブの計測保存フォルダパス
        /// </summary>
        private string measureFolderPathUseArchive = string.Empty;

        /// <summary>
        /// 通信ログ保存先(リード単位の長時間的なログ保存)
        /// </summary>
        private string readLogFolderPath = string.Empty;
        #endregion



        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FileOperatorLibrary(AppInfo app)
        {
            // A null AppInfo is rejected before any path is built.
            if (app == null)
            {
                throw new System.ArgumentNullException("app");
            }

            this.AppInfo = app;

            // Paths are fixed here; a later change to UseDataFolderPath is not seen by this
            // instance. Each is the data folder plus one Define folder name, joined with a
            // backslash.
            this.reportFolderPath = this.AppInfo.TerminalConfigInfo.UseDataFolderPath + "\\" + Define.REPORT_LIST_FOLDER_NAME;
            this.measureFolderPath = this.AppInfo.TerminalConfigInfo.UseDataFolderPath + "\\" + Define.MEASURE_LIST_FOLDER_NAME;
            this.archiveFolderPath = this.AppInfo.TerminalConfigInfo.UseDataFolderPath + "\\" + Define.ARCHIVE_FOLDER_NAME;
            // The archive holds its own report and measurement folders one level deeper, so the
            // same key can be looked up in either tree by swapping the base path.
            this.reportFolderPathUseArchive = this.archiveFolderPath + "\\" + Define.REPORT_LIST_FOLDER_NAME;
            this.measureFolderPathUseArchive = this.archiveFolderPath + "\\" + Define.MEASURE_LIST_FOLDER_NAME;
            // Read logs sit directly under the data folder, beside the report and measurement
            // folders.
            this.readLogFolderPath = this.AppInfo.TerminalConfigInfo.UseDataFolderPath + "\\" + Define.READLOG_FOLDER_NAME;

            // The log library is tagged with the name "FileLib".
            this.OutputLogLib = new OutputLogLibrary(this.AppInfo, "FileLib");
        }
        #endregion



        #region 一時フォルダ操作
        /// <summary>
        /// Temp配下の一時ファイル全削除
        /// </summary>
        public void deleteAllTemp()
        {
            //対象フォルダについて
            if (false == Directory.Exists(this.AppInfo.TerminalConfigInfo.TempFolderPath))
            {
                // 一時フォルダ作成
                FileUtil.CreateFolder(this.AppInfo.TerminalConfigInfo.TempFolderPath);
                // A newly created temp folder is empty, so there is nothing left to delete.
                return;
            }

            //対象フォルダが存在すること
            string[] filePath = System.IO.Directory.GetFiles(this.AppInfo.TerminalConfigInfo.TempFolderPath);

            // Only top-level files are removed; subfolders and their contents stay.
            foreach (string f in filePath)
            {
                // 該当ファイル削除
                FileUtil.DeleteFile(f);
            }
        }


        #endregion

        #region Temp写真


        /// <summary>
        /// Tempから写真削除
        /// </summary>
        public void DeleteAllTempPicture()
        {
            //テンポラリの3ファイルがある場合
            FileUtil.DeleteFile(this.AppInfo.TerminalConfigInfo.TempFolderPath + "\\" + 1 + Define.JPEG_FILE_EXTENTION);
            // Temporary photos are the fixed slots 1 to 3 (for example "2" plus the JPEG
            // extension).
            FileUtil.DeleteFile(this.AppInfo.TerminalConfigInfo.TempFolderPath + "\\" + 2 + Define.JPEG_FILE_EXTENTION);
            // Slots other than 1 to 3 are not touched by this method.
            FileUtil.DeleteFile(this.AppInfo.TerminalConfigInfo.TempFolderPath + "\\" + 3 + Define.JPEG_FILE_EXTENTION);
        }


        /// <summary>
        /// Tempから写真コピー
        /// </summary>
        /// <param name="fileName">保存ファイル名</param>
        /// <param name="imageNumber">TEMPの画像番号</param>
        public void CopyPictureFromTemp(string fileName, int imageNumber)
        {

            //対象ファイルが存在すること
            string sourcePicturePath = this.AppInfo.TerminalConfigInfo.TempFolderPath + "\\" + imageNumber + Define.JPEG_FILE_EXTENTION;
            // The source is slot imageNumber in temp, e.g. 2 gives the temp folder plus "\2" and
            // the JPEG extension; a missing slot throws before the target is touched.
            if (false == File.Exists(sourcePicturePath))
            {
                throw new System.Exception("フォルダが見つかりません");
            }


            // An existing target is deleted first because File.Copy without overwrite throws when
            // the target exists.
            if (File.Exists(fileName))
            {
                // 該当ファイル削除
                FileUtil.DeleteFile(fileName);
            }

            // The temp slot is kept here, unlike the Copy...FromTemp methods, which delete it
            // after use.
            File.Copy(sourcePicturePath, fileName);

        }

        #endregion

        #region 計測一覧・計測CSV

        /// <summary>
        /// 計測一覧用CSV書き出し
        /// </summary>
        /// <param name="csvFileName"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public string WriteMeasureListCsv(string csvFileName, object[] data)
        {
            // 一時フォルダ作成
            FileUtil.CreateFolder(this.AppInfo.TerminalConfigInfo.TempFolderPath);

            string fileName = "";
            // An empty name uses a timestamped measurement-list name; either way the name is
            // appended to the temp folder path, so the CSV always lands in temp.
            if (string.IsNullOrEmpty(csvFileName))
            {
                fileName = this.AppInfo.TerminalConfigInfo.TempFolderPath + "\\" + this.GetMeasureListCsvFileName();
            }
            else
            {
                fileName = this.AppInfo.TerminalConfigInfo.TempFolderPath + "\\" + csvFileName;
            }

            CsvWriter csvWriter = new CsvWriter();
            // AppStartingMode is cast straight to the CSV output mode, so the two enums must share
            // numeric values for the mode to mean the same thing.
            CsvInfoAttribute.OutputModes outputMode = (CsvInfoAttribute.OutputModes)this.AppInfo.AppConfigInfo.AppStartingMode;
            csvWriter.Write(fileName, data, true, outputMode);

            // The full path is returned so the caller can copy or open the file written.
            return fileName;
        }
        /// <summary>
        /// 計測一覧用CSV書き出し(ファイル名は現在日時から作成)
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public string WriteMeasureListCsv(object[] data)
        {
            // Passing an empty name selects the timestamped default in the overload above.
            return WriteMeasureListCsv(string.Empty, data);
        }

        /// <summary>
        /// 計測一覧CSVファイル名取得(現在の日時のみ)
        /// </summary>
        /// <returns>ファイル名</returns>
        public string GetMeasureListCsvFileName()
        {
            // Built from local time with Define.DATETIME_FORMAT, so two calls within the same
            // formatted time give the same name.
            return Define.MEASURE_LIST_FILENAME_HEAD + System.DateTime.Now.ToString(Define.DATETIME_FORMAT) + Define.CSV_FILE_EXTENTION;
        }

        /// <summary>
        /// 計測情報CSV書き出し
        /// </summary>
        /// <param name="csvFileName"></param>
        /// <param name="datas"></param>
        /// <returns></returns>
        public string WriteMeasureCsv(string csvFileName, params object[] datas)
        {
            // 一時フォルダ作成
            FileUtil.CreateFolder(this.AppInfo.TerminalConfigInfo.TempFolderPath);

            // There is no default name here, unlike WriteMeasureListCsv; an empty csvFileName
            // leaves just the temp folder path and a trailing backslash.
            string fileName = this.AppInfo.TerminalConfigInfo.TempFolderPath + "\\" + csvFileName;

            CsvWriter csvWriter = new CsvWriter();
            CsvInfoAttribute.OutputModes outputMode = (CsvInfoAttribute.OutputModes)this.AppInfo.AppConfigInfo.AppStartingMode;
            // Each object in datas is passed as a separate item to WriteParams.
            csvWriter.WriteParams(fileName, outputMode, datas);

            return fileName;
        }

        /// <summary>
        /// 計測CSVファイル名取得
        /// </summary>
        /// <param name="measureKey">計測キー</param>
        /// <returns>ファイル名</returns>
        public string GetMeasureCsvFileName(string measureKey)
        {
            // Current time is the fallback for keys shorter than 14 characters; a null key throws
            // at the Length check.
            string measureDate = System.DateTime.Now.ToString(Define.DATETIME_FORMAT);
            // Keys of 14 or more characters supply the date from their last 14 characters, e.g. a
            // 20-character key uses its characters 7 to 20.
            if(measureKey.Length >= 14)
            {
                measureDate = CommonXaiConnectUtil.SubstringRight(measureKey, 14);
            }
            return Define.MEASURE_FILENAME_HEAD + measureDate + Define.CSV_FILE_EXTENTION;
        }

        #endregion

        #region 3次元データファイル
        /// <summary>
        /// Kml出力ファイル名取得
        /// </summary>
        /// <param name="serialNo"></param>
        /// <param name="startDate"></param>
        /// <returns></returns>
        public string GetMeasureKmlFileName(string serialNo, string startDate)
        {
            // The name is the head constant, the serial number, the middle constant, the start
            // date and the KML extension, with no separator added.
            return Define.KML_OUTPUT_FILE_HEAD + serialNo + Define.KML_OUTPUT_FILE_MID + startDate + Define.KML_OUTPUT_FILE_EXT;

        }

        /// <summary>
        /// GPX出力ファイル名取得
        /// </summary>
        /// <param name="serialNo"></param>
        /// <param name="startDate"></param>
        /// <returns></returns>
        public string GetMeasureGpxFileName(string serialNo, string startDate)
        {
            // Shares the KML head and middle parts, so for the same serial number and start date
            // the KML and GPX files differ only by extension.
            return Define.KML_OUTPUT_FILE_HEAD + serialNo + Define.KML_OUTPUT_FILE_MID + startDate + Define.GPX_OUTPUT_FILE_EXT;

        }
        #endregion

        #region 一時ファイル

        /// <summary>
        /// 一時PDFファイル名取得
        /// </summary>
        /// <param name="fileFullName">フルパスファイル名</param>
        public string GetTmpFileName(string fileFullName)
        {
            // 一時フォルダ作成
            FileUtil.CreateFolder(this.AppInfo.TerminalConfigInfo.TempFolderPath);

            // Only the file name part is kept, so any folder in fileFullName is replaced by the
            // temp folder; no file is copied.
            string fileName = Path.GetFileName(fileFullName);

            return this.AppInfo.TerminalConfigInfo.TempFolderPath + "\\" + fileName;

        }
        #endregion

        #region レポートの削除/移動

        /// <summary>
        /// 現在のレポートを削除する
        /// </summary>
        /// <param name="reportKey">レポートキー</param>
        public void DeleteReport(string reportKey)
        {
            // The whole key folder is removed, including the report PDF and map image stored
            // inside it.
            string reportFolder = this.reportFolderPath + "\\" + reportKey;

            // 現在のレポートフォルダがない場合
            if (false == Directory.Exists(reportFolder))
            {
                throw new System.Exception("フォルダが見つかりません");
            }

            FileUtil.DeleteFolder(reportFolder);

        }

        /// <summary>
        /// アーカイブのレポートを削除する
        /// </summary>
        /// <param name="reportKey">レポートキー</param>
        public void DeleteArchiveReport(string reportKey)
        {
            // Same as DeleteReport but in the archive tree; a report in the current list is not
            // touched.
            string reportFolder = this.reportFolderPathUseArchive + "\\" + reportKey;

            // アーカイブのレポートフォルダがない場合
            if (false == Directory.Exists(reportFolder))
            {
                throw new System.Exception("フォルダが見つかりません");
            }

            FileUtil.DeleteFolder(reportFolder);

        }

        #endregion

        #region 計測の削除/移動

        /// <summary>
        /// 保存データが上書きであるかチェックする
        /// </summary>
        /// <param name="measureKey">計測キー</param>
        public bool IsOverlapMeasure(string measureKey)
        {
            // 現在の計測が存在
            string measureListFolder = this.measureFolderPath + "\\" + measureKey;
            // The current list is checked first; true from either tree means a save with this key
            // would meet existing data.
            if (Directory.Exists(measureListFolder))
            {
                return true;
            }

            // アーカイブの計測が存在
            string measureArchiveFolder = this.measureFolderPathUseArchive + "\\" + measureKey;
            // Only folders are checked, so a file named like the key does not count as a clash.
            if (Directory.Exists(measureArchiveFolder))
            {
                return true;
            }

            return false;
        }

        
        /// <summary>
        /// 現在の計測を削除する
        /// </summary>
        /// <param name="measureKey">計測キー</param>
        public void DeleteMeasure(string measureKey)
        {
            // The whole measurement key folder is removed with everything inside it.
            string measureFolder = this.measureFolderPath + "\\" + measureKey;

            // 現在の計測フォルダがない場合
            if (false == Directory.Exists(measureFolder))
            {
                throw new System.Exception("フォルダが見つかりません");
            }

            FileUtil.DeleteFolder(measureFolder);

        }

        /// <summary>
        /// アーカイブの計測を削除する
        /// </summary>
        /// <param name="measureKey">計測キー</param>
        public void DeleteArchiveMeasure(string measureKey)
        {
            // Same as DeleteMeasure but in the archive tree.
            string measureFolder = this.measureFolderPathUseArchive + "\\" + measureKey;

            // アーカイブの計測フォルダがない場合
            if (false == Directory.Exists(measureFolder))
            {
                throw new System.Exception("フォルダが見つかりません");
            }

            FileUtil.DeleteFolder(measureFolder);

        }

        /// <summary>
        /// レポートをアーカイブに移動する
        /// </summary>
        /// <param name="reportKey">レポートキー</param>
        public void MoveReportToArchive(string reportKey)
        {
            // Steps run in order: the source must exist, then the archive and its report folder
            // are created as needed, then the clash check, then the move.
            string reportFolder = this.reportFolderPath + "\\" + reportKey;
            string reportFolderArv = this.reportFolderPathUseArchive + "\\" + reportKey;

            // 現在のレポートフォルダがない場合
            if (false == Directory.Exists(reportFolder))
            {
                throw new System.Exception("フォルダが見つかりません");
            }

            // アーカイブフォルダがない場合は作る
            if (false == Directory.Exists(this.archiveFolderPath))
            {
                // The archive root is created first because its report folder is created inside
                // it.
                System.IO.Directory.CreateDirectory(this.archiveFolderPath);
            }

            // アーカイブのレポートフォルダがない場合は作る
            if (false == Directory.Exists(this.reportFolderPathUseArchive))
            {
                System.IO.Directory.CreateDirectory(this.reportFolderPathUseArchive);
            }
            else
            {
                // アーカイブのレポートフォルダがある場合はエラー(既存データがある)
                if (Directory.Exists(reportFolderArv))
                {
                    // The clash check only runs when the archive report folder already existed,
                    // since a newly created one cannot hold the key; the Define message lets
                    // callers tell a clash from a missing source.
                    throw new System.Exception(Define.FILE_EXISTS_EXCEPTION);
                }
            }

            // The key folder keeps its name, so the PDF and map image inside keep their paths
            // relative to the key.
            FileUtil.MoveFolder(reportFolder, reportFolderArv);

        }

        /// <summary>
        /// レポートをリストに移動する
        /// </summary>
        /// <param name="reportKey">レポートキー</param>
        public void MoveReportToList(string reportKey)
        {
            // The reverse of MoveReportToArchive: the archive copy must exist, and the current
            // report folder is created or checked for a clash. The archive root needs no creation
            // because the source is inside it.
            string reportFolder = this.reportFolderPath + "\\" + reportKey;
            string reportFolderArv = this.reportFolderPathUseArchive + "\\" + reportKey;

            // アーカイブのレポートフォルダがない場合
            if (false == Directory.Exists(reportFolderArv))
            {
                throw new System.Exception("フォルダが見つかりません");
            }

            // 作業用レポートフォルダがない場合は作る
            if (false == Directory.Exists(this.reportFolderPath))
            {
                System.IO.Directory.CreateDirectory(this.reportFolderPath);
            }
            else
            {
                // 作業用レポートフォルダがある場合はエラー(既存データがある)
                if (Directory.Exists(reportFolder))
                {
                    throw new System.Exception(Define.FILE_EXISTS_EXCEPTION);
                }
            }

            // After this the key exists only in the current list, so the archive path helpers no
            // longer find it.
            FileUtil.MoveFolder(reportFolderArv, reportFolder);

        }

        /// <summary>
        /// 計測をアーカイブに移動する
        /// </summary>
        /// <param name="measureKey">計測キー</param>
        public void MoveMeasureToArchive(string measureKey)
        {
            // Same steps as MoveReportToArchive, applied to the measurement folders.
            string measureFolder = this.measureFolderPath + "\\" + measureKey;
            string measureFolderArv = this.measureFolderPathUseArchive + "\\" + measureKey;

            // 現在の計測フォルダがない場合
            if (false == Directory.Exists(measureFolder))
            {
                throw new System.Exception("フォルダが見つかりません");
            }

            // アーカイブフォルダがない場合は作る
            if (false == Directory.Exists(this.archiveFolderPath))
            {
                System.IO.Directory.CreateDirectory(this.archiveFolderPath);
            }

            // アーカイブの計測フォルダがない場合は作る
            if (false == Directory.Exists(this.measureFolderPathUseArchive))
            {
                System.IO.Directory.CreateDirectory(this.measureFolderPathUseArchive);
            }
            else
            {
                // アーカイブのの計測フォルダがある場合はエラー(既存データがある)
                if (Directory.Exists(measureFolderArv))
                {
                    // A key already in the archive stops the move, so neither copy is changed.
                    throw new System.Exception(Define.FILE_EXISTS_EXCEPTION);
                }
            }

            FileUtil.MoveFolder(measureFolder, measureFolderArv);

        }

        /// <summary>
        /// 計測をリストに移動する
        /// </summary>
        /// <param name="measureKey">計測キー</param>
        public void MoveMeasureToList(string measureKey)
        {
            // Same steps as MoveReportToList, applied to the measurement folders.
            string measureFolder = this.measureFolderPath + "\\" + measureKey;
            string measureFolderArv = this.measureFolderPathUseArchive + "\\" + measureKey;

            // アーカイブの計測フォルダがない場合
            if (false == Directory.Exists(measureFolderArv))
            {
                throw new System.Exception("フォルダが見つかりません");
            }

            // 作業用計測フォルダがない場合は作る
            if (false == Directory.Exists(this.measureFolderPath))
            {
                System.IO.Directory.CreateDirectory(this.measureFolderPath);
            }
            else
            {
                // 作業用計測フォルダがある場合はエラー(既存データがある)
                if (Directory.Exists(measureFolder))
                {
                    throw new System.Exception(Define.FILE_EXISTS_EXCEPTION);
                }
            }

            // Moves the archive key folder back under the current measurement list.
            FileUtil.MoveFolder(measureFolderArv, measureFolder);

        }

        #endregion

        #region レポート地図
        /// <summary>
        /// レポートPDFの場所
        /// </summary>
        /// <param name="reportKey"></param>
        /// <returns></returns>
        public string getReportPdfFilePath(string reportKey)
        {
            // The PDF sits inside the key folder and is named after the key, e.g. key K gives the
            // report folder plus "\K\K" and the PDF extension.
            return this.reportFolderPath + "\\" + reportKey + "\\" + reportKey + Define.PDF_FILE_EXTENTION;
        }

        /// <summary>
        /// 現在のレポート地図パスを返す
        /// </summary>
        /// <param name="reportKey"></param>
        /// <returns></returns>
        public string getReportMapImageFilePath(string reportKey)
        {
            // The map image sits inside the key folder, so it moves to and from the archive with it.
            return this.reportFolderPath + "\\" + reportKey + "\\" + CommonConst.reportMapImageFileName;
        }
        /// <summary>
        /// アーカイブのレポート地図パスを返す
        /// </summary>
        /// <param name="reportKey"></param>
        /// <returns></returns>
        public string getArchiveReportMapImageFilePath(string reportKey)
        {
            // Same file name as the current map, under the archive report folder.
            return this.reportFolderPathUseArchive + "\\" + reportKey + "\\" + CommonConst.reportMapImageFileName;
        }

        /// <summary>
        /// Tempのレポート地図パスを返す
        /// </summary>
        /// <returns></returns>
        public string getReportMapImageTempFilePath()
        {
            // The map has its own work file, so it does not replace a new photo waiting in slot 1.
            return this.AppInfo.TerminalConfigInfo.TempFolderPath + "\\" + CommonConst.reportTempMapImageFileName;
        }

        /// <summary>
        /// レポート地図を表示用で取得する
        /// </summary>
        /// <returns></returns>
        public BitmapImage getReportMapPicture(string reportKey)
        {
            // Reads the archive map path, not the current one, so a report only in the current
            // list returns null here.
            string physicalPath = getArchiveReportMapImageFilePath(reportKey);

            //ファイルが存在していた場合はImageオブジェクトを生成して返却する
            if (File.Exists(physicalPath))
            {
                BitmapImage Image = new BitmapImage();
                FileStream fs = File.OpenRead(physicalPath);

                Image.BeginInit();
                // OnLoad decodes the whole image during EndInit, which is why the stream can be
                // closed right after and the file is not held open.
                Image.CacheOption = BitmapCacheOption.OnLoad;
                Image.StreamSource = fs;
                Image.EndInit();
                // The stream is closed only on the normal path after EndInit.
                fs.Close();

                return Image;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// レポート地図をコピーする(Temp⇒フォルダ)
        /// </summary>
        /// <param name="reportKey"></param>
        public void CopyMapPictureFromTemp(string reportKey)
        {
            // The target folder is the current report key folder; an archived report is not found
            // here.
            string folderPath = this.reportFolderPath + "\\" + reportKey;
            string fileName = getReportMapImageFilePath(reportKey);

            string tempFilePath = getReportMapImageTempFilePath();
            // The map is only moved when both the temporary map file and the report folder
            // exist; otherwise an exception is thrown and nothing is changed.
            if (File.Exists(tempFilePath) && Directory.Exists(folderPath))
            {

                // After the copy, the old map is deleted before the rename because File.Move
                // throws when the target exists.
                string tempTargetFile = Path.GetFileName(tempFilePath);
                // The copy first keeps the temporary map's name in the target folder; File.Copy
                // throws if a file of that name is already there.
                string dstFile = folderPath + "\\" + tempTargetFile;

                // テンポラリからレポートフォルダにコピー
                File.Copy(tempFilePath, dstFile);

                // コピー先のJPEGを削除
                FileUtil.DeleteFile(fileName);

                // 名前変更
                File.Move(dstFile, fileName);

                // The temp map is removed only after the rename, so a failure midway leaves it in
                // place for another try.
                FileUtil.DeleteFile(tempFilePath);

            }
            else
            {
                // 指定されたフォルダまたはファイルが存在しないため、移動失敗
                throw new System.Exception("フォルダが見つかりません");
            }
        }

        #endregion

        #region レポート画像
        /// <summary>
        /// 現在のレポート写真パスを返す
        /// </summary>
        /// <returns></returns>
        public string getReportPictureFilePath(string reportKey, string fileName)
        {
            // An empty key or name gives an empty path, which File.Exists treats as missing, so
            // getReportPicture returns null.
            if (string.IsNullOrEmpty(reportKey) || string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }
            return this.reportFolderPath + "\\" + reportKey + "\\" + fileName;
        }

        /// <summary>
        /// レポート写真を表示用で取得する
        /// </summary>
        /// <returns></returns>
        public BitmapImage getReportPicture(string reportKey, string fileName)
        {
            string physicalPath = getReportPictureFilePath(reportKey, fileName);

            //ファイルが存在していた場合はImageオブジェクトを生成して返却する
            if (File.Exists(physicalPath))
            {
                BitmapImage Image = new BitmapImage();
                FileStream fs = File.OpenRead(physicalPath);

                Image.BeginInit();
                Image.CacheOption = BitmapCacheOption.OnLoad;
                Image.StreamSource = fs;
                Image.EndInit();
                fs.Close();

                return Image;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// レポート写真をコピーする
        /// </summary>
        /// <param name="reportKey"></param>
        public void CopyReportPictureFromTemp(string reportKey, string fileName, int imageNumber)
        {
            // Unlike the map copy, only the temp slot is checked. Example: slot 2 and name P: temp
            // "2" plus the JPEG extension is copied into the key folder under that name, the old P
            // is deleted, then the copy is renamed to P.
            string folderPath = this.reportFolderPath + "\\" + reportKey;
            string sourceFile = getReportPictureFilePath(reportKey, fileName);
            string tempFilePath = this.AppInfo.TerminalConfigInfo.TempFolderPath + "\\" + imageNumber + Define.JPEG_FILE_EXTENTION;

            // If the key folder does not exist, File.Copy throws instead of the method's own
            // exception.
            if (File.Exists(tempFilePath))
            {

                string tempTargetFile = Path.GetFileName(tempFilePath);
                string dstFile = folderPath + "\\" + tempTargetFile;

                // テンポラリからレポートフォルダにコピー
                File.Copy(tempFilePath, dstFile);

                // コピー先のJPEGを削除
                FileUtil.DeleteFile(sourceFile);

                // 名前変更
                File.Move(dstFile, sourceFile);

                // The slot is deleted last, so a failed copy or rename leaves the photo in temp.
                FileUtil.DeleteFile(tempFilePath);
            }
            else
            {
                // The message says folder, but this path is reached when the temp slot file is
                // missing.
                throw new System.Exception("フォルダが見つかりません");
            }
        }

        /// <summary>
        /// レポート写真を削除する
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public void DeleteReportPicture(string reportKey, string fileName)
        {
            // An empty key or name passes an empty path on to FileUtil.DeleteFile.
            FileUtil.DeleteFile(getReportPictureFilePath(reportKey, fileName));
        }

        #endregion

        #region 計測画像

        /// <summary>
        /// 現在の計測写真パスを返す
        /// </summary>
        /// <returns></returns>
        public string getMeasurePictureFilePath(string measureKey, string fileName)
        {
            // Same empty check as the report helper; empty input gives an empty path.
            if (string.IsNullOrEmpty(measureKey) || string.IsNullOrEmpty(fileName))
            {
                return string.Empty;
            }
            return this.measureFolderPath + "\\" + measureKey + "\\" + fileName;
        }


        /// <summary>
        /// 計測写真を表示用に取得する
        /// </summary>
        /// <returns></returns>
        public BitmapImage getMeasurePicture(string measureKey, string fileName)
        {
            // Returns null when the file is missing or the key or name is empty.
            string physicalPath = getMeasurePictureFilePath(measureKey, fileName);

            //ファイルが存在していた場合はImageオブジェクトを生成して返却する
            if (File.Exists(physicalPath))
            {
                BitmapImage Image = new BitmapImage();
                FileStream fs = File.OpenRead(physicalPath);

                Image.BeginInit();
                Image.CacheOption = BitmapCacheOption.OnLoad;
                Image.StreamSource = fs;
                Image.EndInit();
                fs.Close();

                return Image;
            }
            else
            {
                return null;
            }
        }



        /// <summary>
        /// 計測写真をコピーする
        /// </summary>
        /// <param name="measureKey"></param>
        public void CopyMeasurePictureFromTemp(string measureKey, string fileName, int imageNumber)
        {
            // Same copy, delete, rename and slot cleanup as CopyReportPictureFromTemp, in the
            // current measurement folder.
            string folderPath = this.measureFolderPath + "\\" + measureKey;
            string sourceFile = getMeasurePictureFilePath(measureKey, fileName);
            string tempFilePath = this.AppInfo.TerminalConfigInfo.TempFolderPath + "\\" + imageNumber + Define.JPEG_FILE_EXTENTION;

            if (File.Exists(tempFilePath))
            {

                string tempTargetFile = Path.GetFileName(tempFilePath);
                string dstFile = folderPath + "\\" + tempTargetFile;

                // テンポラリから計測フォルダにコピー
                File.Copy(tempFilePath, dstFile);

                // コピー先のJPEGを削除
                FileUtil.DeleteFile(sourceFile);

                // 名前変更
                File.Move(dstFile, sourceFile);

                FileUtil.DeleteFile(tempFilePath);
            }
            else
            {
                throw new System.Exception("フォルダが見つかりません");
            }
        }

        /// <summary>
        /// 計測写真を削除する
        /// </summary>
        /// <param name="measureKey"></param>
        /// <param name="fileName"></param>
        public void DeleteMeasurePicture(string measureKey, string fileName)
        {
            FileUtil.DeleteFile(getMeasurePictureFilePath(measureKey, fileName));
        }

        #endregion

        #region アーカイブ画像

        /// <summary>
        /// アーカイブ計測写真パスを返す
        /// </summary>
        /// <returns></returns>
        public string getArchiveMeasurePictureFilePath(string measureKey, string fileName)
        {
            // Unlike the current-folder helpers there is no empty check, so empty input still
            // yields a path inside the archive tree.
            return this.measureFolderPathUseArchive + "\\" + measureKey + "\\" + fileName;
        }


        /// <summary>
        /// アーカイブ計測写真を表示用に取得する
        /// </summary>
        /// <returns></returns>
        public BitmapImage getArchiveMeasurePicture(string measureKey, string fileName)
        {
            // Loaded with OnLoad like the other readers, so the file is not held open after
            // return.
            string physicalPath = getArchiveMeasurePictureFilePath(measureKey, fileName);

            //ファイルが存在していた場合はImageオブジェクトを生成して返却する
            if (File.Exists(physicalPath))
            {
                BitmapImage Image = new BitmapImage();
                FileStream fs = File.OpenRead(physicalPath);

                Image.BeginInit();
                Image.CacheOption = BitmapCacheOption.OnLoad;
                Image.StreamSource = fs;
                Image.EndInit();
                fs.Close();

                return Image;
            }
            else
            {
                return null;
            }
        }


        #endregion

        #region 写真共通処理

        /// <summary>
        /// Tempに写真をコピーする
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public string CopyPictureToTemp(string filePath, int imageNumber)
        {
            //ファイルが存在した場合
            if (File.Exists(filePath))
            {
                //写真番号のファイルパスを作成
                string tempFile = this.AppInfo.TerminalConfigInfo.TempFolderPath + "\\" + imageNumber + Define.JPEG_FILE_EXTENTION;

                // The source is first copied to temp under its own name with the JPEG extension
                // added, then renamed over the slot, e.g. source photo.png and slot 1 end as temp
                // "1" plus the extension.
                string fileName = Path.GetFileName(filePath);
                // 一時ファイルパス作成
                string tempWorkFile = this.AppInfo.TerminalConfigInfo.TempFolderPath + "\\" + fileName + Define.JPEG_FILE_EXTENTION;

                //選択していた写真をコピー
                File.Copy(filePath, tempWorkFile);

                //写真番号のファイルが存在した場合は削除
                FileUtil.DeleteFile(tempFile);

                //コピーしたファイルのファイル名を写真番号のファイル名に変更
                File.Move(tempWorkFile, tempFile);
                // Returns the slot path for later use by the Copy...FromTemp methods.
                return tempFile;

            }

            // A missing source gives an empty string and leaves the slot unchanged.
            return string.Empty;
        }

        /// <summary>
        /// 共通写真を表示用に取得する
        /// </summary>
        /// <returns></returns>
        public BitmapImage getPicture(string filePath)
        {
            //ファイルが存在していた場合はImageオブジェクトを生成して返却する
            if (File.Exists(filePath))
            {
                // Same OnLoad pattern as the other readers, for any full path.
                BitmapImage Image = new BitmapImage();
                FileStream fs = File.OpenRead(filePath);

                Image.BeginInit();
                Image.CacheOption = BitmapCacheOption.OnLoad;
                Image.StreamSource = fs;
                Image.EndInit();
                fs.Close();

                return Image;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 保存時に写真を比率あわせ＋リサイズする
        /// </summary>
        /// <param name="filePath"></param>
        public void savePicture(string filePath)
        {
            //ファイルが存在していた場合はリサイズして保存し直す
            if (File.Exists(filePath))
            {
                // Image.FromFile keeps the file open, so the source is disposed before the file is
                // deleted.
                System.Drawing.Bitmap baseImage = (System.Drawing.Bitmap)System.Drawing.Image.FromFile(filePath);

                // Resize
                System.Drawing.Bitmap image = ResizeImage(baseImage, 400, 300);
                // Disposal comes after the resize because the resize still reads the source.
                baseImage.Dispose();

                // Save
                FileUtil.DeleteFile(filePath);
                // Saved as JPEG whatever the original format, with the aspect ratio kept and
                // neither side over 400 by 300.
                image.Save(filePath, ImageFormat.Jpeg);

            }

        }

        /// <summary>
        /// 指定された大きさに収まるように縦横比を保って画像をリサイズする
        /// </summary>
        /// <param name="image">リサイズする元になる画像</param>
        /// <param name="dw">作成時に使用する画像の大きさ(幅)</param>
        /// <param name="dh">作成時に使用する画像の大きさ(高さ)</param>
        /// <returns>指定した大きさに調整された画像を返します</returns>
        public static System.Drawing.Bitmap ResizeImage(System.Drawing.Bitmap image, double dw, double dh)
        {
            // rwPerRh is the single scale applied to both width and height, so the aspect ratio is
            // kept.
            double rwPerRh;

            double iw = image.Width;
            double ih = image.Height;

            // The tighter side sets the scale. Example: 1600×900 into 400×300: 300/400=0.75 >
            // 900/1600=0.5625, so scale = 400/1600 = 0.25, giving 400×225. Small images are scaled
            // up as well: 200×150 gets scale 2 and becomes 400×300.
            if ((dh / dw) <= (ih / iw))
            {
                rwPerRh = dh / ih;
            }
            else
            {
                rwPerRh = dw / iw;
            }

            // The cast truncates, so a computed 333.9 becomes 333 and the result can be a pixel
            // short of the box.
            int drawW = (int)(iw * rwPerRh);
            int drawH = (int)(ih * rwPerRh);

            System.Drawing.Bitmap newImg = new System.Drawing.Bitmap(drawW, drawH);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(newImg);

            // HighQualityBicubic affects only how the pixels are sampled, not the output size.
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            // 座標・サイズ・幅・高さ
            g.DrawImage(image, 0, 0, newImg.Width, newImg.Height);

            // The caller owns the returned bitmap; the source image is not disposed here.
            return newImg;
        }


        #endregion


        #region 通信のログ取得＆調整

        /// <summary>
        /// 通信のログを取得する
        /// </summary>
        /// <param name="readLogInfo">出力記録</param>
        public string GetReadLog(ReadLogInfo readLogInfo)
        {
            // Builds one space-separated line: a success or failure prefix, then the detector
            // serial for device reads or the file name for file reads, then read and overwrite
            // counts on success or the error text on failure.
            string school = string.Empty;
            switch (readLogInfo.ReadType)
            {
                // Device read, identified by the detector serial number.
                case ReadLogInfo.ReadTypes.Comu:
                    // 通信
                    if (readLogInfo.Result)
                    {
                        // 成功
                        school = Define.READ_LOG_SUCCESS;
                        school = school + " " + "機器番号:" + readLogInfo.DetectorSN;
                        school = school + " " + "読込件数:" + readLogInfo.ReadCount.ToString() + "件";
                        school = school + " " + "上書件数:" + readLogInfo.OverlapCount.ToString() + "件";
                    }
                    else
                    {
                        // 失敗
                        school = Define.READ_LOG_FAILED;
                        school = school + " " + "機器番号:" + readLogInfo.DetectorSN;
                        school = school + " " + "エラー内容:" + readLogInfo.FailureError;
                    }
                    break;
                // Local file read, identified by the file name instead of a serial number.
                case ReadLogInfo.ReadTypes.File:
                    // ローカルファイル
                    if (readLogInfo.Result)
                    {
                        // 成功
                        school = Define.READ_LOG_SUCCESS;
                        school = school + " " + "ファイル名:" + readLogInfo.FileName;
                        school = school + " " + "読込件数:" + readLogInfo.ReadCount.ToString() + "件";
                        school = school + " " + "上書件数:" + readLogInfo.OverlapCount.ToString() + "件";
                    }
                    else
                    {
                        // 失敗
                        school = Define.READ_LOG_FAILED;
                        school = school + " " + "ファイル名:" + readLogInfo.FileName;
                        school = school + " " + "エラー内容:" + readLogInfo.FailureError;
                    }
                    break;
            }
            // Any other ReadType leaves the string empty.
            return school;
        }

        /// <summary>
        /// リードログ出力
        /// </summary>
        /// <param name="msgString"></param>
        public void WriteReadLog(string msgString)
        {
            // The lock is an instance field, so it only orders writes made through this instance.
            lock (readLogLock)
            {

                // All errors, including folder creation, are caught, so a failed write gives no
                // sign to the caller.
                try
                {
                    // ログ保存先
                    FileUtil.CreateFolder(this.AppInfo.TerminalConfigInfo.UseDataFolderPath);

                    // リードレベル保存先
                    FileUtil.CreateFolder(this.readLogFolderPath);

                    // The name is Define.OUTPUT_LOG_DATETIME joined as text with
                    // OutputLogVariableName, then the log extension.
                    string date = Define.OUTPUT_LOG_DATETIME + this.AppInfo.TerminalConfigInfo.OutputLogVariableName;
                    string logFilePath = this.readLogFolderPath + "\\" + date + Define.LOG_FILE_EXTENTION;

                    // StreamWriter型のwriterを作成、ファイルがなければ作る
                    StreamWriter writer = null;
                    try
                    {
                        // append is false, so each call replaces the file's content with msgString
                        // rather than adding to it.
                        writer = new StreamWriter(logFilePath, false, Encoding.GetEncoding(Define.ENCODING));
                        writer.Write(msgString);
                    }
                    catch
                    {
                    }
                    finally
                    {
                        // The writer is closed in finally so the file is released even when Write
                        // throws.
                        if (writer != null)
                        {
                            writer.Close();
                            writer.Dispose();
                        }
                    }

                    return;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// リードログ読込
        /// </summary>
        public string ReadReadLog()
        {
            // リードレベル保存先
            FileUtil.CreateFolder(this.readLogFolderPath);

            string tgtPath = string.Empty;

            // Among files matching the pattern that pass checkLogfileName, the one whose name
            // without extension sorts highest is read.
            string[] files = Directory.GetFiles(this.readLogFolderPath, "リードログ取得*.csv", SearchOption.TopDirectoryOnly);

            string maxFileNm = null;
            for (int i = 0; i < files.Length; i++)
            {
                string tmpFileNm = Path.GetFileNameWithoutExtension(files[i]);

                // ファイル名をチェック
                if (!CommonXaiConnectUtil.checkLogfileName(tmpFileNm))
                {
                    continue;
                }

                // maxイベントログ検索用
                if (maxFileNm == null)
                {
                    maxFileNm = tmpFileNm;
                }
                else
                {
                    // A name replaces the current maximum only when CompareTo returns 1.
                    if (tmpFileNm.CompareTo(maxFileNm) == 1)
                    {
                        maxFileNm = tmpFileNm;
                    }
                }

            }

            // No matching file gives an empty string instead of an error.
            if (maxFileNm == null)
            {
                return string.Empty;
            }

            // The path is rebuilt from the chosen name and Define.LOG_FILE_EXTENTION rather than
            // taken from the match.
            tgtPath = this.readLogFolderPath + "\\" + maxFileNm + Define.LOG_FILE_EXTENTION;

            string nextLine = string.Empty;
            string logStr = string.Empty;

            // テキストファイルをオープンする
            StreamReader sr = new StreamReader(tgtPath, Encoding.GetEncoding(Define.ENCODING));
            // テキストファイルの全ての行を読み込む
            int rowCnt = 0;
            // 念のための行数制限
            while (rowCnt < 4000)
            {
                // At most 4000 lines are read; each gets Define.CRLF_YEN appended, so the result
                // ends with that separator when any line was read.
                nextLine = sr.ReadLine();
                if (nextLine == null)
                {
                    break;
                }
                else
                {
                    logStr = logStr + nextLine + Define.CRLF_YEN;
                    rowCnt += 1;
                }
            }
            // The reader is closed only on the normal path after the loop.
            sr.Close();

            // An existing but empty file gives an empty string, the same as no file.
            return logStr;
        }

        #endregion

        #region コピー

        /// <summary>
        /// Any copy error, including an existing target when overwrite is false, gives false
        /// instead of an exception.
        /// </summary>
        public bool CopyFile(string srcFile, string dstFile, bool overwrite)
        {
            bool ret = false;

            // ファイルコピー
            try
            {
                File.Copy(srcFile, dstFile, overwrite);
                ret = true;
            }
            catch (Exception)
            {
                ret = false;
            }

            return ret;
        }

        #endregion

    }
}
