/*
 * Lets the user choose a folder of measurement files and turns one file's bytes into MeasureInfo
 * records. GetFileNames shows a folder dialog that opens at the previously saved folder. It
 * collects matching files from all subfolders, saves the choice back and logs it. ReadMeasure
 * reads a file whole, splits it into a leading profile block and the measurement block that
 * follows, parses each with AnalysisComuData, and adds one MeasureInfo per parsed Data707 entry.
 * When parsing fails it returns false and sets LastMsgDispInfo.MessageId, which each ReadMeasure
 * call first clears.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.SubFunc.Class.Info;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace PeltaLio.XaiConnect.SubFunc.Class.Models
{
    //////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// 測定データ入力ファイル処理
    /// </summary>
    public class InputFileMeasure
    {
        private AppInfo applicationInfo;
        private CommonLibrary commonLibrary;
        private AnalysisComuData analysisData;
        /// <summary>
        /// Returns the same instance that the methods below mutate, so a caller sees the message id
        /// of the latest ReadMeasure call, empty after a success.
        /// </summary>
        public MessageDispInfo LastMsgDispInfo { get => lastMsgDispInfo; }
        private MessageDispInfo lastMsgDispInfo = new MessageDispInfo();
        //=====================================================================
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="appInfo">アプリケーション情報</param>
        public InputFileMeasure(AppInfo appInfo, Window owner)
        {
            applicationInfo = appInfo;
            // The owner window and the read-error message id are handed to CommonLibrary, and
            // analysisData below parses and logs through this same instance.
            commonLibrary = new CommonLibrary(applicationInfo, owner, InputFileStrings.ReadErrorMessageId);
            analysisData = new AnalysisComuData(commonLibrary);
        }
        //********************************************************************
        /// <summary>
        /// 測定データ取出し元ファイル取得処理
        /// </summary>
        /// <param name="dirName">測定データ格納フォルダ名</param>
        /// <param name="fileNames">測定データ名一覧</param>
        /// <returns>取得成否(True:成功、False:失敗)</returns>
        public bool GetFileNames(out string dirName, out string[] fileNames)
        {
            // Assigned before the dialog so the out parameter is set even when the user cancels.
            fileNames = null;
            System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog();
            folderDialog.Description = InputFileStrings.FolderDialogDescription;
            folderDialog.ShowNewFolderButton = false;
            // The dialog opens at the folder saved by the last successful call, and only an OK
            // result replaces that saved folder.
            folderDialog.SelectedPath = applicationInfo.PreviousInfo.SdSelectedFolder;
            if (folderDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                dirName = null;
                return false;
            }
            // AllDirectories includes files in nested subfolders, and the result is an empty array
            // when nothing matches the pattern.
            fileNames = Directory.GetFiles(
                                            folderDialog.SelectedPath, InputFileStrings.MeasureFilePattern, SearchOption.AllDirectories);
            applicationInfo.PreviousInfo.SdSelectedFolder = folderDialog.SelectedPath;
            dirName = folderDialog.SelectedPath;
            // This method logs through a separate OutputLogLibrary, while ReadMeasure logs through
            // commonLibrary.
            OutputLogLibrary logLibrary = new OutputLogLibrary(applicationInfo, InputFileStrings.LogSourceName);
            OutputLogInfo logInfo = new OutputLogInfo();
            logInfo.DebugString = InputFileStrings.LogFolderSelectedBefore + dirName + InputFileStrings.LogFolderSelectedAfter;
            logLibrary.WriteDebugLog(logInfo);
            return true;
        }
        //********************************************************************
        /// <summary>
        /// 測定データ読込処理
        /// </summary>
        /// <param name="fileName">測定データファイル名</param>
        /// <param name="measureInfos">測定データ情報</param>
        /// <returns>読込成否(True:成功、False:失敗)</returns>
        public bool ReadMeasure(string fileName, out List<MeasureInfo> measureInfos)
        {
            // A new list is created on every call, so on any false return the caller still gets a
            // non-null list, and it is empty because entries are only added after both parses
            // succeed.
            measureInfos = new List<MeasureInfo>();
            lastMsgDispInfo.MessageId = string.Empty;
            byte[] fileData;
            // One log object is reused, and its DebugString is overwritten before each of the
            // three debug entries.
            OutputLogInfo logInfo = new OutputLogInfo();
            logInfo.DebugString = InputFileStrings.LogFileReading + fileName;
            commonLibrary.OutputDebugLog(logInfo);
            if (!ReadFileData(fileName, out fileData))
            {
                return false;
            }
            logInfo.DebugString = InputFileStrings.LogFileRead;
            commonLibrary.OutputDebugLog(logInfo);
            if (!AnalyzeData(fileData, ref measureInfos))
            {
                return false;
            }
            logInfo.DebugString = InputFileStrings.LogFileAnalyzed;
            commonLibrary.OutputDebugLog(logInfo);
            return true;
        }
        /////////////////////////////////////////////////////////////////////
        /// <summary>
        /// 測定データ取得処理
        /// </summary>
        /// <param name="filename">測定データ名</param>
        /// <param name="stream">データ格納</param>
        /// <returns>取得成否(True:成功、False:失敗)</returns>
        private bool ReadFileData(string filename, out byte[] stream)
        {
            // Nothing is caught here, so a missing or unreadable file raises an exception to the
            // caller instead of a false return.
            stream = File.ReadAllBytes(filename);
            return true;
        }
        //********************************************************************
        /// <summary>
        /// データ解析
        /// </summary>
        /// <param name="stream">データ</param>
        /// <param name="measureInfos">測定データ情報</param>
        /// <returns>解析成否(True:成功、False:失敗)</returns>
        private bool AnalyzeData(byte[] stream, ref List<MeasureInfo> measureInfos)
        {
            ProfileInfo profileInfo;
            // The profile block sits at the front of the file, and its length comes from the data
            // itself.
            int profileSize = analysisData.GetSizeProfileInfo(stream);
            // For example, a 1000-byte file with a 120-byte profile gives profileData as bytes
            // 0–119 and measureData as the 880 bytes starting at offset 120.
            int measureSize = stream.Length - profileSize;
            byte[] profileData = new byte[profileSize];
            byte[] measureData = new byte[measureSize];
            System.Array.Copy(stream, 0, profileData, 0, profileSize);
            System.Array.Copy(stream, profileSize, measureData, 0, measureSize);
            // The profile is parsed first because every measurement record built later carries it.
            if (!GetProfileInfo(profileData, out profileInfo))
            {
                return false;
            }
            if (!AnalyzeMeasureData(measureData, profileInfo, ref measureInfos))
            {
                return false;
            }
            return true;
        }
        /////////////////////////////////////////////////////////////////////
        /// <summary>
        /// プロファイル情報取得処理
        /// </summary>
        /// <param name="stream">データ</param>
        /// <param name="profileInfo">プロファイル情報</param>
        /// <returns>取得成否(True:成功、False:失敗)</returns>
        private bool GetProfileInfo(byte[] stream, out ProfileInfo profileInfo)
        {
            // The bytes are parsed as the Profile response kind, and a parse failure is reported
            // through the read-error message id.
            if(!analysisData.GetDataProfileInfo(AnalysisDefine.ResponseKinds.Profile, stream, out profileInfo))
            {
                lastMsgDispInfo.MessageId = InputFileStrings.ReadErrorMessageId;
                return false;
            }
            return true;
        }
        //********************************************************************
        /// <summary>
        /// データ解析処理
        /// </summary>
        /// <param name="stream">データ</param>
        /// <param name="profileInfo">プロファイル情報</param>
        /// <param name="measureInfos">データ情報</param>
        /// <returns>解析成否(True:成功、False:失敗)</returns>
        private bool AnalyzeMeasureData(byte[] stream, ProfileInfo profileInfo, ref List<MeasureInfo> measureInfos)
        {
            List<Data707> dataList = null;
            MeasureInfo measureInfo = null;
            if (!analysisData.GetDataMeasure707(
                                        stream, out dataList))
            {
                lastMsgDispInfo.MessageId = InputFileStrings.ReadErrorMessageId;
                return false;
            }
            // A successful parse that returns no list yields zero records and still returns true.
            if (dataList != null)
            {
                for (int i = 0; i < dataList.Count; i++)
                {
                    measureInfo = new MeasureInfo();
                    // MeasureKey joins LowerMeasure, the detector serial, UpperC and the entry
                    // key, in that order.
                    measureInfo.MeasureKey = CommonConst.LowerMeasure + profileInfo.DetectorSN + CommonConst.UpperC + dataList[i].Key;
                    measureInfo.DataKind = 2;
                    // Every record from this file points to the same profile instance.
                    measureInfo.Profile = profileInfo;
                    // ImportKey is written onto the Data707 object itself, joining serial, start
                    // time and end time with UpperC, so MData707 already carries it.
                    dataList[i].ImportKey = profileInfo.DetectorSN + CommonConst.UpperC +
                        dataList[i].StartDateTime + CommonConst.UpperC + dataList[i].EndDateTime;
                    measureInfo.MData707 = dataList[i];
                    measureInfos.Add(measureInfo);
                }
            }
            return true;
        }
    }
}
