/*
 * Builds PDF inspection reports with iTextSharp by laying blank template pages down and then
 * drawing text, images and stamp frames at coordinates read from layout definition files. The
 * constructor loads every layout once from the common system folder. CreatePdf reads the first
 * measurement's archive record, picks one of four detector-type paths, and each path writes a main
 * page, log sheets holding one or two measurements each, and an optional comment page, all sharing
 * a page total computed before any page is written. CreateReportMonthlyPdf instead rewrites an
 * existing PDF through a temporary file, overlaying header text on every page and a stamp row on
 * the first. Text and lines are drawn on the writer's DirectContent, and images are added to the
 * document, so each item's position depends only on its layout entry and an optional vertical
 * offset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.Common.Class.EnumExtention;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Format;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class
{
    /// <summary>
    /// PDFファイルの操作を行うクラスライブラリです
    /// </summary>
    /// <remarks>
    /// PDFファイルの操作を行うクラスライブラリです。
    /// 必要に応じて、お使いのアプリケーションで、拡張してください。
    /// </remarks>
    public class PdfOperatorLibrary
    {
        #region private member

        /// <summary>
        /// Common system folder path, set once in the constructor; every template PDF and layout
        /// definition path in this class is this value with a resource file name appended by plain
        /// concatenation.
        /// </summary>
        private string folder = string.Empty;

        /// <summary>
        /// Kept for later calls: the temp folder path used for monthly reports and chart images,
        /// and the stamp list that printStamp searches by name.
        /// </summary>
        private AppInfo appInfo;

        /// <summary>
        /// Resolves report, picture and map file paths from report or measure keys;
        /// xmlOperatorLibrary loads archived measurement records by key and is protected, so a
        /// derived class can use it as well.
        /// </summary>
        private FileOperatorLibrary fileOperatorLibrary;
        protected XmlOperatorLibrary xmlOperatorLibrary;

        /// <summary>
        /// Layout definitions loaded in the constructor and read by the print helpers; each entry
        /// supplies position, font and size, so moving a field on a page is done in the definition
        /// file rather than in the drawing calls.
        /// </summary>
        private PdfBase pdfBase;
        private PdfMain pdfMain;

        /// <summary>
        /// One layout per detector type, each read only by that type's log-page printer.
        /// </summary>
        private Pdf702 pdf702;
        private Pdf707 pdf707;
        private Pdf333 pdf333;
        private Pdf304 pdf304;

        /// <summary>
        /// Layout for the optional comment page, read only by printPdfComment.
        /// </summary>
        private PdfComment pdfComment;

        #endregion

        #region public method

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        /// <remarks>
        /// コンストラクタです。
        /// </remarks>
        /// <param name="appInfo">応用情報クラス</param>
        public PdfOperatorLibrary(AppInfo appInfo)
        {
            // A null AppInfo is rejected before anything else, because the folder path, both
            // helper libraries and the temp folder all come from it.
            if (appInfo == null)
            {
                throw new ArgumentNullException(Resource.IDS_ERR_021);
            }
            

            this.appInfo = appInfo;

            this.fileOperatorLibrary = new FileOperatorLibrary(appInfo);
            this.xmlOperatorLibrary = new XmlOperatorLibrary(appInfo);

            // The resource names appended here and in every CreatePdf path are joined by plain
            // string concatenation, so the folder resource has to supply any path separator that
            // is needed.
            folder = appInfo.TerminalConfigInfo.SystemFolderPath + Resource.IDS_SYSTEM_FOLDERCOMMOM;

            string fileFilePath1 = folder + Resource.IDS_PDF_BASE_JSON;
            string fileFilePath2 = folder + Resource.IDS_PDF_MAIN_JSON;
            string fileFilePath3 = folder + Resource.IDS_PDF_702_JSON;
            string fileFilePath4 = folder + Resource.IDS_PDF_707_JSON;
            string fileFilePath5 = folder + Resource.IDS_PDF_333_JSON;
            string fileFilePath6 = folder + Resource.IDS_PDF_304_JSON;
            string fileFilePath7 = folder + Resource.IDS_PDF_COMMENT_JSON;

            // All seven definitions are loaded here, once per instance, and reused for every
            // report this object creates; each result is cast to its definition type.
            pdfBase = (Format.PdfBase)FileUtil.LoadXml(fileFilePath1, typeof(Format.PdfBase));//ページ情報定義ファイルパス
            pdfMain = (Format.PdfMain)FileUtil.LoadXml(fileFilePath2, typeof(Format.PdfMain));

            pdf702 = (Format.Pdf702)FileUtil.LoadXml(fileFilePath3, typeof(Format.Pdf702));
            pdf707 = (Format.Pdf707)FileUtil.LoadXml(fileFilePath4, typeof(Format.Pdf707));
            pdf333 = (Format.Pdf333)FileUtil.LoadXml(fileFilePath5, typeof(Format.Pdf333));
            pdf304 = (Format.Pdf304)FileUtil.LoadXml(fileFilePath6, typeof(Format.Pdf304));

            pdfComment = (Format.PdfComment)FileUtil.LoadXml(fileFilePath7, typeof(Format.PdfComment));
        }

        /// <summary>
        /// PDF文書を作成します
        /// </summary>
        /// <remarks>
        /// PDF文書を作成します
        /// </remarks>
        public void CreatePdf(ReportInfo reportInfo)
        {
            // Only the first key decides the detector type for the whole report; every later
            // measurement is then printed with that type's background, layout and data fields.
            KeyInfo keyInfo = reportInfo.MeasureKeyInfo.Keys[0];
            MeasureInfo measureInfo = xmlOperatorLibrary.LoadArchiveMeasureInfo(keyInfo.Key);//archiveフォルダにあるXMLファイル

            // DetectorType is cast to DataTypes; a value that matches none of the four cases falls
            // through the switch, and then no report file is written.
            switch ((CommonEnum.DataTypes)measureInfo.Profile.DetectorType)
            {
                case CommonEnum.DataTypes.Type702:
                    {
                        CreatePdf702(reportInfo);
                        break;
                    }
                case CommonEnum.DataTypes.Type707:
                    {
                        CreatePdf707(reportInfo);
                        break;
                    }
                case CommonEnum.DataTypes.Type333:
                    {
                        CreatePdf333(reportInfo);
                        break;
                    }
                case CommonEnum.DataTypes.Type304:
                    {
                        CreatePdf304(reportInfo);
                        break;
                    }
            }
        }

        /// <summary>
        /// PDF文書を作成します(月間報告書専用)
        /// </summary>
        /// <remarks>
        /// PDF文書を作成します(月間報告書専用)
        /// </remarks>
        public void CreateReportMonthlyPdf(ReportMonthlyInfo info, string pdfFilePath, string templateFilePath)
        {
            // The document starts without a writer; the try block attaches one on the temp path,
            // and the finally block closes the document if an exception leaves it open.
            Document document = new Document();

            try
            {
                //コピー・これが元ファイルになる
                string fileName = Path.GetFileName(pdfFilePath);
                // Output goes to a temp path named after the target file so the source PDF can
                // still be read while the new one is written; the writer's FileMode.Create below
                // replaces the bytes copied here.
                string tempFolderPath = appInfo.TerminalConfigInfo.TempFolderPath + Resource.IDS_PDF_MAIN_JSON_TEMP + fileName;
                File.Copy(pdfFilePath, tempFolderPath, true);

                //印影情報などを追加
                PdfReportMonthly pdfReportMonthly = (Format.PdfReportMonthly)FileUtil.LoadXml(templateFilePath, typeof(Format.PdfReportMonthly));
                // GetInstance has to be called before Open so that the writer receives everything
                // added to the document.
                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(tempFolderPath, FileMode.Create));
                document.Open();

                //PDFファイルを取り込みます
                PdfReader pdfRader1 = new PdfReader(pdfFilePath);
                // Each page of the source file is imported one for one, so the result has the same
                // page count as the input.
                int n = pdfRader1.NumberOfPages;

                for (int i = 1; i <= n; i++)
                {
                    // Open already supplies the first page, so NewPage is needed only before the
                    // second and later source pages.
                    if (i > 1)
                    {
                        document.NewPage();
                    }
                    PdfImportedPage importedPage = writer.GetImportedPage(pdfRader1, i);
                    // The imported page is drawn at the origin as a background; the text and stamp
                    // drawn afterwards appear on top of it because they are added later.
                    writer.DirectContent.AddTemplate(importedPage, 0, 0);

                    // Header labels and values are drawn again on every page, at the positions
                    // given by the monthly layout.
                    PutTextMonthly(ref writer, pdfReportMonthly, info);

                    // The stamp row is drawn without its frame, and only on the first page.
                    if (i == 1)
                    {
                        PutImageMonthly(ref writer, info);
                    }
                }

                //閉じる
                document.Close();

                //元ファイル削除と一時フォルダのファイルを元ファイルの場所に移動
                File.Delete(pdfFilePath);
                // Close has to come before these file moves so that the writer has finished the
                // temp file; the original is deleted first because File.Move fails when the
                // destination already exists.
                File.Move(tempFolderPath, pdfFilePath);

                //一時フォルダのファイルを削除
                File.Delete(tempFolderPath);

                // The layout file passed in is deleted after a successful merge, so the same
                // template path cannot be used for a second call.
                File.Delete(templateFilePath);
            }
            finally
            {
                // Reached after an exception as well as on success; on success the document is
                // already closed, and IsOpen prevents a second Close.
                if (document.IsOpen())
                {
                    document.Close();
                }
            }
        }

        #endregion

        #region private method

        /// <summary>
        /// PDF文書を作成します(702専用)
        /// </summary>
        /// <remarks>
        /// PDF文書を作成します(702専用)
        /// </remarks>
        private void CreatePdf702(ReportInfo reportInfo)
        {
            // Target path for this report's file; FileMode.Create below overwrites any earlier
            // report written for the same key.
            string srcFilePath = fileOperatorLibrary.getReportPdfFilePath(reportInfo.ReportKey);

            // The first template is the blank main page; the second is laid under the optional
            // comment page, and the other three detector types use the same one.
            string pdfFilePath1 = folder + Resource.IDS_PDF_BLANK_PDF;
            string pdfFilePath2 = folder + Resource.IDS_PDF_702_BLANK_PDF;

            // With charts each measurement takes a whole sheet, otherwise two share one: 5 keys
            // give 5 log sheets with charts and 3 without.
            int logsPerSheet = 2;
            if (reportInfo.IsChartFlag)
            {
                logsPerSheet = 1;
            }

            Document document = new Document(PageSize.A4);
            try
            {
                // The total is computed before any page is written because the main page and every
                // log page print it.
                int printingPageSum = getPrintingPageSum(reportInfo, logsPerSheet);

                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(srcFilePath, FileMode.Create));
                document.Open();

                //mainページの印字---------------------------------------------------------------
                PdfReader sorcePdfPageFormat1 = new PdfReader(pdfFilePath1);
                // Page 1 of the blank template goes on the first page before any main text, so the
                // text is drawn over it.
                PdfImportedPage importedPage1 = writer.GetImportedPage(sorcePdfPageFormat1, 1);
                writer.DirectContent.AddTemplate(importedPage1, 0, 0);

                // Order matters: the main page has to be complete before the background loop calls
                // NewPage, because everything drawn after that lands on the current log sheet.
                printPdfMain(ref document, ref writer, reportInfo, printingPageSum, CommonEnum.DataTypes.Type702);
                Append702Background(ref document, ref writer, reportInfo, printingPageSum, logsPerSheet);

                // This is the same test getPrintingPageSum uses, so the comment page is written
                // exactly when it was counted in the total.
                if (!string.IsNullOrEmpty(reportInfo.ReportComment2))
                {
                    document.NewPage();

                    //コメントページの印字------------------------------------------------------------
                    PdfReader sorcePdfPageFormat2 = new PdfReader(pdfFilePath2);
                    PdfImportedPage importedPage2 = writer.GetImportedPage(sorcePdfPageFormat2, 1);
                    writer.DirectContent.AddTemplate(importedPage2, 0, 0);

                    printPdfComment(ref writer, reportInfo, printingPageSum);
                }
                
            }
            finally
            {
                // Closing the document also finishes the writer and the file it writes to, on
                // success and on an exception alike.
                document.Close();
            }
        }

        /// <summary>
        /// PDF文書を作成します(707専用)
        /// </summary>
        /// <remarks>
        /// PDF文書を作成します(707専用)
        /// </remarks>
        private void CreatePdf707(ReportInfo reportInfo)
        {
            //707は１枚に2測定データ印字
            int logsPerSheet = 2;

            // Target path for this report's file; FileMode.Create below overwrites any earlier
            // report written for the same key.
            string srcFilePath = fileOperatorLibrary.getReportPdfFilePath(reportInfo.ReportKey);

            string pdfFilePath1 = folder + Resource.IDS_PDF_BLANK_PDF;
            string pdfFilePath2 = folder + Resource.IDS_PDF_702_BLANK_PDF;

            Document document = new Document(PageSize.A4);
            try
            {
                // Unlike the other three types, 707 ignores IsChartFlag and always puts two logs
                // on a sheet: 3 keys with a comment give 1 + 2 + 1 = 4 pages.
                int printingPageSum = getPrintingPageSum(reportInfo, logsPerSheet);

                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(srcFilePath, FileMode.Create));
                document.Open();

                //mainページの印字---------------------------------------------------------------
                PdfReader sorcePdfPageFormat1 = new PdfReader(pdfFilePath1);
                PdfImportedPage importedPage1 = writer.GetImportedPage(sorcePdfPageFormat1, 1);
                writer.DirectContent.AddTemplate(importedPage1, 0, 0);

                printPdfMain(ref document, ref writer, reportInfo, printingPageSum, CommonEnum.DataTypes.Type707);
                // The background loop's default of two logs per sheet equals the value passed
                // here.
                printPdf707Background(ref document, ref writer, reportInfo, printingPageSum, logsPerSheet);

                if (!string.IsNullOrEmpty(reportInfo.ReportComment2))
                {
                    document.NewPage();

                    //コメントページの印字------------------------------------------------------------
                    PdfReader sorcePdfPageFormat2 = new PdfReader(pdfFilePath2);
                    PdfImportedPage importedPage2 = writer.GetImportedPage(sorcePdfPageFormat2, 1);
                    writer.DirectContent.AddTemplate(importedPage2, 0, 0);

                    printPdfComment(ref writer, reportInfo, printingPageSum);
                }

            }
            finally
            {
                document.Close();
            }
        }

        /// <summary>
        /// PDF文書を作成します(333専用)
        /// </summary>
        /// <remarks>
        /// PDF文書を作成します(333専用)
        /// </remarks>
        private void CreatePdf333(ReportInfo reportInfo)
        {
            string srcFilePath = fileOperatorLibrary.getReportPdfFilePath(reportInfo.ReportKey);

            string pdfFilePath1 = folder + Resource.IDS_PDF_BLANK_PDF;
            string pdfFilePath2 = folder + Resource.IDS_PDF_702_BLANK_PDF;

            // Same rule as the 702 path: one log per sheet with charts, two without.
            int logsPerSheet = 2;
            if (reportInfo.IsChartFlag)
            {
                logsPerSheet = 1;
            }

            Document document = new Document(PageSize.A4);

            try
            {
                // The total is computed before any page is written because the main page and every
                // log page print it.
                int printingPageSum = getPrintingPageSum(reportInfo, logsPerSheet);

                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(srcFilePath, FileMode.Create));
                document.Open();

                //mainページの印字-------------------------------------------------------------------
                PdfReader sorcePdfPageFormat1 = new PdfReader(pdfFilePath1);
                PdfImportedPage importedPage1 = writer.GetImportedPage(sorcePdfPageFormat1, 1);
                writer.DirectContent.AddTemplate(importedPage1, 0, 0);

                printPdfMain(ref document, ref writer, reportInfo, printingPageSum, CommonEnum.DataTypes.Type333);
                // The 333 and 304 background loops also pass IsResultFlag, so their log pages can
                // leave out the bump test fields.
                printPdf333Background(ref document, ref writer, reportInfo, printingPageSum, logsPerSheet);

                if (!string.IsNullOrEmpty(reportInfo.ReportComment2))
                {
                    document.NewPage();

                    //コメントページの印字------------------------------------------------------------
                    PdfReader sorcePdfPageFormat2 = new PdfReader(pdfFilePath2);
                    PdfImportedPage importedPage2 = writer.GetImportedPage(sorcePdfPageFormat2, 1);
                    writer.DirectContent.AddTemplate(importedPage2, 0, 0);

                    printPdfComment(ref writer, reportInfo, printingPageSum);
                }

            }
            finally
            {
                document.Close();
            }
        }

        /// <summary>
        /// PDF文書を作成します(304専用)
        /// </summary>
        /// <remarks>
        /// PDF文書を作成します(304専用)
        /// </remarks>
        private void CreatePdf304(ReportInfo reportInfo)
        {
            string srcFilePath = fileOperatorLibrary.getReportPdfFilePath(reportInfo.ReportKey);

            string pdfFilePath1 = folder + Resource.IDS_PDF_BLANK_PDF;
            string pdfFilePath2 = folder + Resource.IDS_PDF_702_BLANK_PDF;

            // Same rule as the 702 path: one log per sheet with charts, two without.
            int logsPerSheet = 2;
            if (reportInfo.IsChartFlag)
            {
                logsPerSheet = 1;
            }

            Document document = new Document(PageSize.A4);
            try
            {
                // The total is computed before any page is written because the main page and every
                // log page print it.
                int printingPageSum = getPrintingPageSum(reportInfo, logsPerSheet);

                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(srcFilePath, FileMode.Create));
                document.Open();

                //mainページの印字-------------------------------------------------------------------
                PdfReader sorcePdfPageFormat1 = new PdfReader(pdfFilePath1);
                PdfImportedPage importedPage1 = writer.GetImportedPage(sorcePdfPageFormat1, 1);
                writer.DirectContent.AddTemplate(importedPage1, 0, 0);

                printPdfMain(ref document, ref writer, reportInfo, printingPageSum, CommonEnum.DataTypes.Type304);
                // Log sheets follow the main page; the comment page, if any, is added only after
                // all of them.
                printPdf304Background(ref document, ref writer, reportInfo, printingPageSum, logsPerSheet);

                if (!string.IsNullOrEmpty(reportInfo.ReportComment2))
                {
                    document.NewPage();

                    //コメントページの印字------------------------------------------------------------
                    PdfReader sorcePdfPageFormat2 = new PdfReader(pdfFilePath2);
                    PdfImportedPage importedPage2 = writer.GetImportedPage(sorcePdfPageFormat2, 1);
                    writer.DirectContent.AddTemplate(importedPage2, 0, 0);

                    printPdfComment(ref writer, reportInfo, printingPageSum);
                }

            }
            finally
            {
                document.Close();
            }
        }

        /// <summary>
        /// 印字ページ数を取得します
        /// </summary>
        /// <remarks>
        /// 印字ページ数を取得します
        /// </remarks>
        private int getPrintingPageSum(ReportInfo reportInfo, int logsPerSheet)
        {
            //1.まず印字ページからMainはフォーマットを印字
            //2.次はページ数に応じログを印字する。1枚に印字したいデータ数が1の時と2の単数・複数時の可変にする。
            //3.コメントがある場合のみ特殊点検記載届を追加する

            //PDFファイルの印字ページ数を定義する
            int printingPageSum = 1;

            //ログ記録印字ページ数計算
            //ログを印字するページの計算
            int plusMeasure = (reportInfo.MeasureKeyInfo.Keys.Count + (logsPerSheet - 1)) / logsPerSheet;
            // This is the ceiling of keys / logsPerSheet done by integer division: 3 keys at 2 per
            // sheet give (3 + 1) / 2 = 2, at 1 per sheet (3 + 0) / 1 = 3, and an empty key list
            // adds 0.
            printingPageSum += plusMeasure;

            // A comment page adds one more: 3 keys, 2 per sheet and a comment give 1 + 2 + 1 = 4.
            if (!string.IsNullOrEmpty(reportInfo.ReportComment2))
            {
                printingPageSum += 1;
            }

            return printingPageSum;
        }

        /// <summary>
        /// mainページの印字処理
        /// </summary>
        /// <remarks>
        /// mainページの印字処理
        /// </remarks>
        private void printPdfMain(ref Document document, ref PdfWriter writer, ReportInfo reportInfo, int printingPageSum, CommonEnum.DataTypes dataTypes)
        {
            //基本情報の印字
            printString(ref writer, pdfMain.ReportDate, reportInfo.ReportDate);

            // Start and end dates are joined with the separator resource and printed as one field.
            string measurementDate = reportInfo.MeasurementStartDate + Resource.IDS_DISPLAY_BETWEEN + reportInfo.MeasurementEndDate;
            printString(ref writer, pdfMain.MeasurementDate, measurementDate);

            printString(ref writer, pdfMain.CompanyName, reportInfo.CompanyName);
            printString(ref writer, pdfMain.DivisionName, reportInfo.DivisionName);
            printString(ref writer, pdfMain.RapporteurName, reportInfo.RapporteurName);
            printString(ref writer, pdfMain.EmployeeCode, reportInfo.EmployeeCode);

            // The mileage label and value appear only on 707 reports; the value is formatted with
            // the shared double format resource.
            if (dataTypes == CommonEnum.DataTypes.Type707)
            {
                printString(ref writer, pdfMain.TotalMileageLabel, Resource.IDS_DISPLAY_TOTAL_MILEAGE);
                printString(ref writer, pdfMain.TotalMileage, reportInfo.TotalMileage.ToString(Resource.IDS_DOUBLE_FORMAT));
            }

            // Each of the three report pictures is resolved by report key and file name and drawn
            // only if the file exists, because printImage skips missing files.
            string fileFilePath;
            fileFilePath = fileOperatorLibrary.getReportPictureFilePath(reportInfo.ReportKey, reportInfo.ImageName1);
            printImage(ref document, pdfMain.Image1, fileFilePath);

            fileFilePath = fileOperatorLibrary.getReportPictureFilePath(reportInfo.ReportKey, reportInfo.ImageName2);
            printImage(ref document, pdfMain.Image2, fileFilePath);

            fileFilePath = fileOperatorLibrary.getReportPictureFilePath(reportInfo.ReportKey, reportInfo.ImageName3);
            printImage(ref document, pdfMain.Image3, fileFilePath);

            // ReportComment1 is wrapped into the comment box of the main page. Only ReportComment2
            // gets its own page.
            printMultiString(ref writer, pdfMain.Comment, reportInfo.ReportComment1);
            // The add-comment marker uses text held in the layout itself and appears only when the
            // comment page will be written.
            if (!string.IsNullOrEmpty(reportInfo.ReportComment2))
            {
                printString(ref writer, pdfMain.AddComment, pdfMain.AddCommentText);
            }

            // The map label and map image are printed on 707 reports only; the map path comes from
            // the report key alone.
            if (dataTypes == CommonEnum.DataTypes.Type707)
            {
                printString(ref writer, pdfMain.MapLabel, Resource.IDS_DISPLAY_MAP);
                fileFilePath = fileOperatorLibrary.getReportMapImageFilePath(reportInfo.ReportKey);
                printImage(ref document, pdfMain.MapImage, fileFilePath);
            }

            // The stamp row is drawn with its frame, at fixed coordinates inside printStamp rather
            // than from the layout.
            printStamp(ref writer, reportInfo.SelectedStamp, true);
            //ページ数印字
            string page = Resource.IDS_DISPLAY_PAGE + printingPageSum.ToString();
            // The main page prints the total page count after the page resource, not its own page
            // number.
            printString(ref writer, pdfMain.Page, page);
        }

        /// <summary>
        /// コメントページの印字処理
        /// </summary>
        /// <remarks>
        /// コメントページの印字処理
        /// </remarks>
        private void printPdfComment(ref PdfWriter writer, ReportInfo reportInfo, int printingPageSum)
        {
            //コメント
            printMultiString(ref writer, pdfComment.Comment, reportInfo.ReportComment2);

            //ページ数印字
            string page = printingPageSum.ToString() + Resource.IDS_DISPLAY_SLASH + printingPageSum.ToString();
            // The comment page is always the last page, so both numbers equal the total: with a
            // total of 4 it prints 4, the slash resource, then 4.
            printString(ref writer, pdfComment.Page, page);
        }

        /// <summary>
        /// リポート月間の印字処理
        /// </summary>
        /// <remarks>
        /// リポート月間の印字処理
        /// </remarks>
        /// <param name="writer">PDF文書データ</param>
        /// <param name="pdfReportMonthly">PDF月間報告書定義情報</param>
        /// <param name="info">月間報告書情報</param>
        private void PutTextMonthly(ref PdfWriter writer, PdfReportMonthly pdfReportMonthly, ReportMonthlyInfo info)
        {
            //会社名
            printString(ref writer, pdfReportMonthly.CompanyNameLabel, info.CompanyNameLabel);
            // Each label and value has its own layout entry; printString skips null or empty text,
            // so a missing value leaves only its label.
            printString(ref writer, pdfReportMonthly.CompanyName, info.CompanyName);
            //部署名
            printString(ref writer, pdfReportMonthly.DivisionNameLabel, info.DivisionNameLabel);
            printString(ref writer, pdfReportMonthly.DivisionName, info.DivisionName);
            //報告者
            printString(ref writer, pdfReportMonthly.EmployeeNameLabel, info.EmployeeNameLabel);
            printString(ref writer, pdfReportMonthly.EmployeeName, info.EmployeeName);
            // The employee code is printed next to the name and has no label entry of its own.
            printString(ref writer, pdfReportMonthly.EmployeeCode, info.EmployeeCode);
            //メール
            printString(ref writer, pdfReportMonthly.MailAddressLabel, info.MailAddressLabel);
            printString(ref writer, pdfReportMonthly.MailAddress, info.MailAddress);
        }

        /// <summary>
        /// リポート月間の印字処理
        /// </summary>
        /// <remarks>
        /// リポート月間の印字処理
        /// </remarks>
        /// <param name="writer">PDF文書データ</param>
        /// <param name="info">月間報告書情報</param>
        private void PutImageMonthly(ref PdfWriter writer, ReportMonthlyInfo info)
        {
            //スタンプを印字
            printStamp(ref writer, info.SelectedStamp, false);
        }
        /// <summary>
        /// 文字列の印字処理
        /// </summary>
        /// <remarks>
        /// 文字列の印字処理
        /// </remarks>
        /// <param name="writer">PDF文書情報</param>
        /// <param name="pdfPageInfo">PDF出力ページ情報</param>
        /// <param name="results">判定結果</param>
        /// <param name="offset">ページ下部からのオフセット</param>
        private void printString(ref PdfWriter writer, PdfTypeText pdfPageInfo, int results, int offset = 0)
        {
            //判定結果の文言表示
            string display = Resource.IDS_DISPLAY_BLANK;
            // Casting an int to an enum does not throw, so the catch handles a failure inside
            // ToText; in that case the ERROR text is printed.
            try
            {
                display = EnumExtention.ToText((CommonEnum.Results)results);
            }
            catch
            {
                display = EnumExtention.ToText(CommonEnum.Results.ERROR);
            }

            // The font is created on every call with embedding enabled; the same encoding resource
            // is used by all the text helpers.
            BaseFont baseFont = BaseFont.CreateFont(pdfPageInfo.Font, Resource.IDS_ENCODING_934, true);//ひらがなが表示可能な設定
            // Only the six listed result codes stay black; every other value turns red, including
            // one that fell back to the ERROR text.
            BaseColor fontColor = BaseColor.Black;
            //判定結果の文字色（赤）
            if (results != -1 && results != 0 && results != 6 && results != 20 && results != 30 && results != 40)
            {
                fontColor = BaseColor.Red;
            }
            // Unlike the string overload, this one does not check FontBold, set a rendering mode
            // or stroke width, or skip empty text.
            PdfContentByte cb = writer.DirectContent;

            cb.BeginText();
            cb.SetColorFill(fontColor);
            cb.SetFontAndSize(baseFont, pdfPageInfo.FontSize);
            // The baseline sits at Bottom + offset, so the second log on a two-per-sheet page
            // moves down with its background.
            cb.SetTextMatrix(pdfPageInfo.Left, pdfPageInfo.Bottom + offset);
            cb.ShowText(display);
            cb.EndText();
        }

        /// <summary>
        /// 印影の印字処理
        /// </summary>
        /// <remarks>
        /// 印影の印字処理
        /// </remarks>
        /// <param name="writer">PDF文書データ</param>
        /// <param name="stampName">スタンプ名</param>
        /// <param name="necessityStyle">枠表示の有無（月間報告書に必要）</param>
        private void printStamp(ref PdfWriter writer, string stampName, bool necessityStyle)
        {
            //1ｍｍ＝２．８３ポイント
            const double pt = 2.83;

            // At 2.83 points per millimetre a cell is 20 mm wide (56.6 pt) and 25 mm tall (70.75
            // pt), and the interval matches the width; eight cells make the row 452.8 pt wide.
            float stampWidth = (float)(pt * 20); //１文字分の幅
            float stampHight = (float)(pt * 25); //１文字分の高さ
            float stampInterval = (float)(pt * 20); //文字同士の間隔
            float stampTotalWidth = stampWidth * 8; //印影判定結果の表示横幅

            // The frame origin in points is fixed and comes from no layout file: with the sizes
            // above the frame spans x 123 to 575.8 and y 30 to 100.75.
            float imageLeft = 123;
            float imageBottom = 30;

            //印影の枠囲い高さ
            float stampFrameOffsetTop = 2;
            // Both values are added to the text position in the loop below, the first to x and the
            // second to y, whatever their names suggest.
            float stampFrameOffsetBottom = 4;

            //判定結果の表示位置を制御しています。数値を微妙に調整してます。
            double adjust = 0.46;

            // Only callers passing true get the frame; monthly reports pass false and receive the
            // stamp text alone.
            if (necessityStyle)
            {
                //枠線の作成フラグ
                printLineRect(ref writer, imageLeft, imageBottom, imageLeft + stampTotalWidth, imageBottom + stampHight);
                // The horizontal divider runs 56.6 pt above the bottom edge, at y 86.6, leaving an
                // upper band where the stamp text is placed.
                printLine(ref writer, imageLeft, imageBottom + stampInterval, imageLeft + stampTotalWidth, imageBottom + stampInterval);
                //印影１枠の分割線
                for (int i = 1; i < 8; i++)
                {
                    // Seven vertical lines for i = 1 to 7 split the row into eight 56.6 pt cells;
                    // printLineRect runs first and leaves the line width at 1, which these lines
                    // use.
                    printLine(ref writer, imageLeft + stampWidth * i, imageBottom + stampHight, imageLeft + stampWidth * i, imageBottom);
                }
            }

            //スタンプ情報からスタンプ名称が一致しているものを探す
            List<StampInfo> stampInfo = appInfo.EnvSettingInfo.Stamps.FindAll(value =>
                (value.StampName == stampName));
            // Only the first stamp whose name matches is used; with no match nothing is printed
            // apart from the frame, if it was requested.
            if (stampInfo.Count > 0)
            {
                //表示する判定結果をstrに入れる
                string[] str = new string[8] { stampInfo[0].Stamp01, stampInfo[0].Stamp02, stampInfo[0].Stamp03, stampInfo[0].Stamp04, stampInfo[0].Stamp05, stampInfo[0].Stamp06, stampInfo[0].Stamp07, stampInfo[0].Stamp08 };

                //表示する判定結果を８個表示する
                for (int i = 0; i < 8; i++)
                {
                    PdfTypeText pptt = new PdfTypeText();
                    // Cell i's text x is the cell origin plus 0.46 of a cell plus 2, truncated:
                    // for i = 0, 123 + 26.036 + 2 = 151.036 becomes 151, just left of the 151.3
                    // cell centre; y is (int)(30 + 56.6 + 4) = 90 for every cell.
                    pptt.Left = (int)(imageLeft + stampWidth * adjust + stampWidth * i + stampFrameOffsetTop);
                    pptt.Bottom = (int)(imageBottom + stampInterval + stampFrameOffsetBottom);
                    //センタリングしている為
                    pptt.alignment = PdfContentByte.ALIGN_CENTER;
                    // Centre alignment puts that x at the middle of the text, so entries of
                    // different length stay centred in their cell; empty slots are skipped by
                    // printAlignedString.
                    printAlignedString(ref writer, pptt, str[i]);
                }
            }
        }

        /// <summary>
        /// 線の作成（四角）
        /// </summary>
        /// <remarks>
        /// 線の作成（四角）
        /// </remarks>
        /// <param name="writer">PDF文書情報</param>
        /// <param name="X1">左下点X</param>
        /// <param name="Y1">右下点Y</param>
        /// <param name="X2">左上点X</param>
        /// <param name="Y2">右上点Y</param>
        private void printLineRect(ref PdfWriter writer, float X1, float Y1, float X2, float Y2)
        {
            // Callers pass the bottom-left corner first and the top-right second; the path goes
            // up, across and down, and ClosePathStroke adds the bottom edge and strokes all four
            // sides. Stroke and fill use all four CMYK components at their maximum.
            PdfContentByte cb = writer.DirectContent;
            //線の太さ
            cb.SetLineWidth(1);
            //ペンカラー
            cb.SetColorStroke(new CmykColor(255, 255, 255, 255));
            //ブラシ表示
            cb.SetColorFill(new CmykColor(255, 255, 255, 255));

            cb.MoveTo(X1, Y1);
            cb.LineTo(X1, Y2);
            cb.LineTo(X2, Y2);
            cb.LineTo(X2, Y1);
            cb.ClosePathStroke();
        }

        /// <summary>
        /// 線の作成（直線）
        /// </summary>
        /// <remarks>
        /// 線の作成（直線）
        /// </remarks>
        /// <param name="writer">PDF文書情報</param>
        /// <param name="X1">左下点X</param>
        /// <param name="Y1">右下点Y</param>
        /// <param name="X2">左上点X</param>
        /// <param name="Y2">右上点Y</param>
        private void printLine(ref PdfWriter writer, float X1, float Y1, float X2, float Y2)
        {
            // Only the stroke colour is set; the line width is whatever was set before, which in
            // printStamp is the 1 left by printLineRect. Closing a two-point path returns along
            // the same segment, so a single line is stroked.
            PdfContentByte cb = writer.DirectContent;
            //ペンカラー
            cb.SetColorStroke(new CmykColor(255, 255, 255, 255));

            cb.MoveTo(X1, Y1);
            cb.LineTo(X2, Y2);
            cb.ClosePathStroke();
        }

        /// <summary>
        /// 文字列の印字処理（配置指定）
        /// </summary>
        /// <remarks>
        /// 文字列の印字処理（配置指定）
        /// </remarks>
        /// <param name="writer">PDF文書情報</param>
        /// <param name="pdfPageInfo">PDF出力ページ情報</param>
        /// <param name="str">印字する文字列</param>
        /// <param name="offset">ページ下部からのオフセット</param>
        private void printAlignedString(ref PdfWriter writer, PdfTypeText pdfPageInfo, string str, int offset = 0)
        {
            // Null or empty strings draw nothing, so a blank stamp slot leaves its cell empty.
            if (string.IsNullOrEmpty(str))
            {
                return;
            }

            BaseFont baseFont = BaseFont.CreateFont(pdfPageInfo.Font, Resource.IDS_ENCODING_934, true);//ひらがなが表示可能な設定
            BaseColor fontColor = BaseColor.Black;
            PdfContentByte cb = writer.DirectContent;
            cb.BeginText();
            cb.SetColorFill(fontColor);
            // Text is both filled and outlined; a 0.3 pt outline thickens bold entries, and the
            // 0.1 pt outline keeps regular text close to its fill width.
            if (pdfPageInfo.FontBold)
            {
                cb.SetLineWidth(0.3f);
                cb.SetTextRenderingMode(PdfContentByte.TEXT_RENDER_MODE_FILL_STROKE);
            }
            else
            {
                cb.SetLineWidth(0.1f);
                cb.SetTextRenderingMode(PdfContentByte.TEXT_RENDER_MODE_FILL_STROKE);
            }
            cb.SetFontAndSize(baseFont, pdfPageInfo.FontSize);
            // ShowTextAligned anchors the text at Left, Bottom + offset according to the
            // alignment, with no rotation.
            cb.ShowTextAligned(pdfPageInfo.alignment, str, pdfPageInfo.Left, pdfPageInfo.Bottom + offset, 0);
            cb.EndText();
        }

        /// <summary>
        /// 文字列の印字処理（左揃え）
        /// </summary>
        /// <remarks>
        /// 文字列の印字処理（左揃え）
        /// </remarks>
        /// <param name="writer">PDF文書情報</param>
        /// <param name="pdfPageInfo">PDF出力ページ情報</param>
        /// <param name="str">印字する文字列</param>
        /// <param name="offset">ページ下部からのオフセット</param>
        private void printString(ref PdfWriter writer, PdfTypeText pdfPageInfo, string str, int offset = 0)
        {
            // Null or empty strings are skipped, so a field without data leaves its template area
            // untouched.
            if (string.IsNullOrEmpty(str))
            {
                return;
            }

            BaseFont baseFont = BaseFont.CreateFont(pdfPageInfo.Font, Resource.IDS_ENCODING_934, true);//ひらがなが表示可能な設定
            BaseColor fontColor = BaseColor.Black;
            PdfContentByte cb = writer.DirectContent;
            cb.BeginText();
            cb.SetColorFill(fontColor);
            // Bold and regular text differ only in outline width; both use fill plus stroke
            // rendering.
            if (pdfPageInfo.FontBold)
            {
                cb.SetLineWidth(0.3f);
                cb.SetTextRenderingMode(PdfContentByte.TEXT_RENDER_MODE_FILL_STROKE);
            }
            else
            {
                cb.SetLineWidth(0.1f);
                cb.SetTextRenderingMode(PdfContentByte.TEXT_RENDER_MODE_FILL_STROKE);
            }
            cb.SetFontAndSize(baseFont, pdfPageInfo.FontSize);
            // Left-aligned: the text starts at Left and its baseline is Bottom + offset, so for
            // the second log on a two-per-sheet page it sits 390 points lower.
            cb.SetTextMatrix(pdfPageInfo.Left, pdfPageInfo.Bottom + offset);
            cb.ShowText(str);
            cb.EndText();
        }

        /// <summary>
        /// 文字列の印字処理（左揃え複数行）
        /// </summary>
        /// <remarks>
        /// 文字列の印字処理（左揃え複数行）
        /// </remarks>
        /// <param name="writer">PDF文書情報</param>
        /// <param name="pdfPageInfo">PDF出力ページ情報</param>
        /// <param name="str">印字する文字列</param>
        /// <param name="offset">ページ下部からのオフセット</param>
        private void printMultiString(ref PdfWriter writer, PdfTypeMultiText pdfPageInfo, string str, int offset = 0)
        {
            if (string.IsNullOrEmpty(str))
            {
                return;
            }

            BaseFont baseFont = BaseFont.CreateFont(pdfPageInfo.Font, Resource.IDS_ENCODING_934, true);//ひらがなが表示可能な設定

            // Line breaks are first inserted by encoded byte width, so mixed full- and half-width
            // text is wrapped before it is cut into rows.
            str = simplyKijunB(str);

            string[] stringArrayList;
            //送信用コメント記載欄記載文字列の取得
            stringArrayList = str.Replace(Resource.IDS_DISPLAY_SPACE, Resource.IDS_DISPLAY_BLANK).Split(new string[] { Resource.IDS_NEW_LINE }, StringSplitOptions.None);

            int actRow = 0;
            int tmpRowStringCount;
            // The row width is twice RowStringCount characters: with RowStringCount 40, each row
            // takes up to 80 characters.
            tmpRowStringCount = (pdfPageInfo.RowStringCount) * 2;//half word

            foreach (string stringTemp in stringArrayList)
            {
                // j walks the row-sized chunks of the current piece, at most RowCount of them.
                for (int j = 0; j < pdfPageInfo.RowCount; j++)
                {
                    string strTemp;
                    // Three cases: a full chunk when the piece reaches the end of chunk j, stop
                    // when chunk j would start at or past the end, otherwise the shorter tail.
                    // With 80-character rows a 170-character piece gives 0 to 79, 80 to 159 and
                    // the tail 160 to 169.
                    if (stringTemp.Length >= (tmpRowStringCount * (j + 1)))
                    {
                        strTemp = stringTemp.Substring(tmpRowStringCount * j, tmpRowStringCount);
                    }
                    else if (stringTemp.Length <= (tmpRowStringCount * j))
                    {
                        // An empty piece breaks at j = 0, so a blank line in the text uses no row.
                        break;
                    }
                    else
                    {
                        strTemp = stringTemp.Substring(tmpRowStringCount * j);
                    }

                    PdfContentByte cb = writer.DirectContent;
                    cb.BeginText();
                    cb.SetFontAndSize(baseFont, pdfPageInfo.FontSize);
                    // Rows go down by RowInterval for each row printed, counted over all pieces,
                    // so a new piece continues below the previous one.
                    cb.SetTextMatrix(pdfPageInfo.Left, pdfPageInfo.Bottom + offset - pdfPageInfo.RowInterval * actRow);
                    cb.ShowText(strTemp);
                    cb.EndText();

                    actRow++;
                    // actRow counts rows over the whole string; once it reaches RowCount the
                    // method returns and the remaining text is not printed.
                    if (actRow >= pdfPageInfo.RowCount)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// 全角混在文字列の１行文字数を簡易的に揃える
        /// </summary>
        /// <remarks>
        /// 全角混在文字列の１行文字数を簡易的に揃える
        /// </remarks>
        /// <param name="str">簡易的に置換する文字列</param>
        private string simplyKijunB(string str)
        {
            //全角混在文字列の簡易的に置換
            Encoding enc = Encoding.GetEncoding(Resource.IDS_ENCODING_SJIS);

            // The result is built by appending characters, and newlines where needed, to this
            // starting string.
            string tmpReplaceStr = Resource.IDS_DISPLAY_BLANK;

            // byteCountTmp is the encoded width of the current line so far; it is reset at every
            // inserted or existing newline.
            int byteCountTmp = 0;
            for (int i = 0; i < str.Length; i++)
            {
                // The current character and the following one are taken as one-character strings;
                // after the last character the blank resource stands in as the following one.
                string strTmp = str.Substring(i, 1);
                string nextStrTmp;
                if (i + 1 < str.Length)
                {
                    nextStrTmp = str.Substring(i + 1, 1);
                }
                else
                {
                    nextStrTmp = Resource.IDS_DISPLAY_BLANK;
                }

                // Byte counts come from the encoding named by the SJIS resource, and the tests
                // below treat counts of 1 and 2 as the two character widths.
                int cntTmp = enc.GetByteCount(strTmp);
                int cntNextTmp = enc.GetByteCount(nextStrTmp);

                // No break is forced when the next character is already a newline, because the
                // line ends there anyway.
                if (!nextStrTmp.Equals(Resource.IDS_NEW_LINE))
                {
                    // A newline is inserted after the current character when the line reaches 80
                    // bytes, or when a following 2-byte character would pass 80: 1 byte at 79
                    // makes 80; 1 byte at 78 before a 2-byte one stops at 79; 2 bytes at 78 make
                    // 80; 2 bytes at 77 before a 2-byte one stop at 79.
                    if (((cntTmp == 1) && (byteCountTmp == 79)) ||
                        ((cntTmp == 1) && (cntNextTmp == 2) && (byteCountTmp == 78)) ||
                        ((cntTmp == 2) && (byteCountTmp == 78)) ||
                        ((cntTmp == 2) && (cntNextTmp == 2) && (byteCountTmp == 77)))
                    {
                        tmpReplaceStr += strTmp + Resource.IDS_NEW_LINE;
                        byteCountTmp = 0;
                        continue;
                    }
                }
                // An existing newline is copied as it is and resets the count, so the text's own
                // line breaks restart the 80-byte budget.
                if (strTmp.Equals(Resource.IDS_NEW_LINE))
                {
                    tmpReplaceStr += strTmp;
                    byteCountTmp = 0;
                    continue;
                }
                // Any other character is appended and its byte count is added to the current line
                // width.
                tmpReplaceStr += strTmp;
                byteCountTmp += cntTmp;
            }
            str = tmpReplaceStr;
            return str;
        }

        /// <summary>
        /// 画像の印字処理
        /// </summary>
        /// <remarks>
        /// 画像の印字処理
        /// </remarks>
        /// <param name="document">PDF文書情報</param>
        /// <param name="pdfPageInfo">PDF出力ページ情報</param>
        /// <param name="pic_url">画像ファイルのパス</param>
        /// <param name="offset">ページ下部からのオフセット</param>
        private void printImage(ref Document document, PdfTypeImage pdfPageInfo, string pic_url, int offset = 0)
        {
            // A missing file draws nothing and raises no error, so absent pictures simply leave
            // their box empty.
            if (File.Exists(pic_url))
            {
                iTextSharp.text.Image img = iTextSharp.text.Image.GetInstance(new Uri(pic_url));

                //画像のスケール（画面に合うように調整）
                float persent1 = pdfPageInfo.Width / img.Width * 100;
                // persent1 and persent2 are the scale percentages that make the image exactly as
                // wide or exactly as tall as the box; the smaller one makes both sides fit, and
                // images smaller than the box are enlarged because both can exceed 100.
                float persent2 = pdfPageInfo.Height / img.Height * 100;

                // Width limits here: a 200 x 100 box and a 400 x 100 image give 50 and 100, so the
                // image becomes 200 x 50 and is raised (100 - 50) / 2 = 25 to centre it
                // vertically.
                if ((persent1 < persent2))
                {
                    //縦に合わせる
                    img.ScalePercent(persent1);

                    //表示するための座標を指定
                    float x1 = pdfPageInfo.Left;
                    // img.Height is the unscaled height, so the scaled height is worked out again
                    // from the percentage.
                    float y1 = pdfPageInfo.Bottom + offset + (pdfPageInfo.Height - img.Height * persent1 / 100) / 2;
                    img.SetAbsolutePosition(x1, y1);
                }
                else
                {
                    //横に合わせる
                    img.ScalePercent(persent2);

                    //表示するための座標を指定
                    float x1 = pdfPageInfo.Left + (pdfPageInfo.Width - img.Width * persent2 / 100) / 2;
                    // Height limits here: a 100 x 200 image in a 200 x 100 box gives 200 and 50,
                    // so it scales to 50 x 100 and moves right by (200 - 50) / 2 = 75.
                    float y1 = pdfPageInfo.Bottom + offset;
                    img.SetAbsolutePosition(x1, y1);
                }

                //pdfにはめ込み
                document.Add(img);
            }
        }

        /// <summary>
        /// ログデータページの702専用のPDF背景初期化
        /// </summary>
        /// <remarks>
        /// ログデータページ702専用のPDF背景初期化
        /// </remarks>
        private void Append702Background(ref Document document, ref PdfWriter writer, ReportInfo reportInfo, int printingPageSum, int logsPerSheet)
        {
            // The background template for 702 log slots; it is drawn once for each measurement.
            string sorceCheckFile = folder + Resource.IDS_PDF_702_BACKGROUND_PDF;

            int cnt = 0;

            foreach (KeyInfo keyInfo in reportInfo.MeasureKeyInfo.Keys)
            {
                // offsetY is the measurement's slot on its sheet, and offset moves the template
                // and all of its text down by an equal share of 780: with 2 per sheet the slots
                // get 0 and -390, with 1 per sheet always 0.
                int offsetY = cnt % logsPerSheet;
                int offset = -offsetY * 780 / logsPerSheet;

                //次ページ
                if (offsetY == 0)
                {
                    // A new sheet starts at slot 0; the first one also moves off the main page,
                    // which stays as page 1.
                    document.NewPage();
                }

                // Each measurement's archive record is loaded by its own key, the first one
                // included, although CreatePdf read it already.
                MeasureInfo measureInfo = xmlOperatorLibrary.LoadArchiveMeasureInfo(keyInfo.Key);

                // A new reader and imported page are created for every measurement; the template
                // page is placed at x 0 and shifted by offset.
                PdfReader sorcePdfPageFormat = new PdfReader(sorceCheckFile);
                PdfImportedPage importedPage = writer.GetImportedPage(sorcePdfPageFormat, 1);
                writer.DirectContent.AddTemplate(importedPage, 0, offset);

                // cnt is passed so that the log number and page number follow this measurement's
                // position in the key list.
                printPdf702(ref document, ref writer, measureInfo, offset, cnt, printingPageSum, logsPerSheet, reportInfo.IsChartFlag);

                cnt++;
            }
        }

        /// <summary>
        /// ログデータページの707専用のPDF背景初期化
        /// </summary>
        /// <remarks>
        /// ログデータページ707専用のPDF背景初期化
        /// </remarks>
        private void printPdf707Background(ref Document document, ref PdfWriter writer, ReportInfo reportInfo, int printingPageSum, int logsPerSheet = 2)
        {
            // The background template for 707 log slots; it is drawn once for each measurement.
            string sorceCheckFile = folder + Resource.IDS_PDF_707_BACKGROUND_PDF;

            int cnt = 0;

            foreach (KeyInfo keyInfo in reportInfo.MeasureKeyInfo.Keys)
            {
                // Same slot, offset and new-sheet logic as the 702 loop: with 2 per sheet the
                // slots alternate between 0 and -390.
                int offsetY = cnt % logsPerSheet;
                int offset = -offsetY * 780 / logsPerSheet;

                //次ページ
                if (offsetY == 0)
                {
                    document.NewPage();
                }

                MeasureInfo measureInfo = xmlOperatorLibrary.LoadArchiveMeasureInfo(keyInfo.Key);

                PdfReader sorcePdfPageFormat = new PdfReader(sorceCheckFile);
                PdfImportedPage importedPage = writer.GetImportedPage(sorcePdfPageFormat, 1);
                writer.DirectContent.AddTemplate(importedPage, 0, offset);

                // The 707 log printer takes neither a chart flag nor a result flag.
                printPdf707(ref document, ref writer, measureInfo, offset, cnt, printingPageSum, logsPerSheet);

                cnt++;
            }
        }

        /// <summary>
        /// ログデータページの333専用のPDF背景初期化
        /// </summary>
        /// <remarks>
        /// ログデータページ333専用のPDF背景初期化
        /// </remarks>
        private void printPdf333Background(ref Document document, ref PdfWriter writer, ReportInfo reportInfo, int printingPageSum, int logsPerSheet)
        {
            // The background template for 333 log slots; it is drawn once for each measurement.
            string sorceCheckFile = folder + Resource.IDS_PDF_333_BACKGROUND_PDF;

            int cnt = 0;

            foreach (KeyInfo keyInfo in reportInfo.MeasureKeyInfo.Keys)
            {
                // Same slot, offset and new-sheet logic as the 702 loop: with 2 per sheet the
                // slots alternate between 0 and -390.
                int offsetY = cnt % logsPerSheet;
                int offset = -offsetY * 780 / logsPerSheet;

                //次ページ
                if (offsetY == 0)
                {
                    document.NewPage();
                }

                MeasureInfo measureInfo = xmlOperatorLibrary.LoadArchiveMeasureInfo(keyInfo.Key);

                PdfReader sorcePdfPageFormat = new PdfReader(sorceCheckFile);
                PdfImportedPage importedPage = writer.GetImportedPage(sorcePdfPageFormat, 1);
                writer.DirectContent.AddTemplate(importedPage, 0, offset);

                // Both the chart flag and the result flag reach the 333 printer.
                printPdf333(ref document, ref writer, measureInfo, offset, cnt, printingPageSum, logsPerSheet, reportInfo.IsChartFlag, reportInfo.IsResultFlag);

                cnt++;
            }
        }

        /// <summary>
        /// ログデータページの304専用のPDF背景初期化
        /// </summary>
        /// <remarks>
        /// ログデータページ304専用のPDF背景初期化
        /// </remarks>
        private void printPdf304Background(ref Document document, ref PdfWriter writer, ReportInfo reportInfo, int printingPageSum, int logsPerSheet)
        {
            // The background template for 304 log slots; it is drawn once for each measurement.
            string sorceCheckFile = folder + Resource.IDS_PDF_304_BACKGROUND_PDF;

            int cnt = 0;

            foreach (KeyInfo keyInfo in reportInfo.MeasureKeyInfo.Keys)
            {
                // Same slot, offset and new-sheet logic as the 702 loop: with 2 per sheet the
                // slots alternate between 0 and -390.
                int offsetY = cnt % logsPerSheet;
                int offset = -offsetY * 780 / logsPerSheet;

                //次ページ
                if (offsetY == 0)
                {
                    document.NewPage();
                }

                MeasureInfo measureInfo = xmlOperatorLibrary.LoadArchiveMeasureInfo(keyInfo.Key);

                PdfReader sorcePdfPageFormat = new PdfReader(sorceCheckFile);
                PdfImportedPage importedPage = writer.GetImportedPage(sorcePdfPageFormat, 1);
                writer.DirectContent.AddTemplate(importedPage, 0, offset);

                // Both the chart flag and the result flag reach the 304 printer.
                printPdf304(ref document, ref writer, measureInfo, offset, cnt, printingPageSum, logsPerSheet, reportInfo.IsChartFlag, reportInfo.IsResultFlag);

                cnt++;
            }
        }

        /// <summary>
        /// PDFの702専用のログページの印字処理
        /// </summary>
        /// <remarks>
        /// PDFの702専用のログページの印字処理
        /// </remarks>
        private void printPdf702(ref Document document, ref PdfWriter writer, MeasureInfo measureInfo, int offset, int cnt, int printingPageSum, int logsPerSheet, bool chartFlg)
        {
            //基本情報の印字
            printString(ref writer, pdf702.LogData, (cnt + 1).ToString(), offset);

            // Every field gets the slot offset so it moves with its background; the log number
            // printed just before is the key's position plus one.
            string dateTime = measureInfo.MData702.StartDateTime + Resource.IDS_DISPLAY_BETWEEN + measureInfo.MData702.EndDateTime;
            printString(ref writer, pdf702.DateTime, dateTime, offset);

            //最終点検日・結果が記載されていない場合の仕様----------------------------------------
            if (string.IsNullOrEmpty(measureInfo.MData702.FinalBumpTestDate))
            {
                // When the measurement has no final bump test date, both date and result come from
                // the detector profile; otherwise both come from the measurement, so the two
                // sources are never mixed.
                printString(ref writer, pdf702.FinalBumpTestDate, measureInfo.Profile.FinalBumpTestDate, offset);
                printString(ref writer, pdf702.FinalBumpTestResult, measureInfo.Profile.FinalBumpTestResult, offset);
            }
            else
            {
                printString(ref writer, pdf702.FinalBumpTestDate, measureInfo.MData702.FinalBumpTestDate, offset);
                printString(ref writer, pdf702.FinalBumpTestResult, measureInfo.MData702.FinalBumpTestResult, offset);
            }
            //------------------------------------------------------------------------------------

            printString(ref writer, pdf702.DetectorSN, measureInfo.Profile.DetectorSN, offset);
            printString(ref writer, pdf702.DetectorModelName, measureInfo.Profile.DetectorModelName, offset);
            // Company, division, rapporteur and employee fields are filled from the profile's
            // UserInfo1 to UserInfo4 in that order, not from the report header.
            printString(ref writer, pdf702.CompanyName, measureInfo.Profile.UserInfo1, offset);
            printString(ref writer, pdf702.DivisionName, measureInfo.Profile.UserInfo2, offset);
            printString(ref writer, pdf702.RapporteurName, measureInfo.Profile.UserInfo3, offset);
            printString(ref writer, pdf702.EmployeeCode, measureInfo.Profile.UserInfo4, offset);

            string fileFilePath;

            // Pictures come from this measurement's archive location, resolved by MeasureKey and
            // file name.
            fileFilePath = fileOperatorLibrary.getArchiveMeasurePictureFilePath(measureInfo.MeasureKey, measureInfo.ImageName1);
            printImage(ref document, pdf702.Image1, fileFilePath, offset);

            fileFilePath = fileOperatorLibrary.getArchiveMeasurePictureFilePath(measureInfo.MeasureKey, measureInfo.ImageName2);
            printImage(ref document, pdf702.Image2, fileFilePath, offset);

            fileFilePath = fileOperatorLibrary.getArchiveMeasurePictureFilePath(measureInfo.MeasureKey, measureInfo.ImageName3);
            printImage(ref document, pdf702.Image3, fileFilePath, offset);

            // GasKindId is cast to GasKindIds and turned into text; the cast itself accepts any
            // integer value.
            string gasKindId = ((CommonEnum.GasKindIds)measureInfo.MData702.GasKindId).ToText();
            printString(ref writer, pdf702.GasKindId, gasKindId, offset);

            // SetWarningCountCalc has to run before WarningCountCalc is read; the count is
            // followed by the times resource.
            measureInfo.MData702.SetWarningCountCalc();
            string warningCount = measureInfo.MData702.WarningCountCalc.ToString() + Resource.IDS_TIMES;
            printString(ref writer, pdf702.WarningCount, warningCount, offset);

            printMultiString(ref writer, pdf702.Comment, measureInfo.Comment, offset);

            //チャートイメージの印字---------------------------------------------------
            if (chartFlg)
            {
                // The chart path is built from the temp folder, the monitor name resource, the
                // key, a suffix and the image extension. It is drawn without the slot offset,
                // which is consistent because chartFlg also means one log per sheet, where the
                // offset is always 0.
                string fileChartPath = appInfo.TerminalConfigInfo.TempFolderPath + Resource.IDS_FILENAME_MONITOR + measureInfo.MeasureKey + Resource.IDS_PDF_CHART_SUM + Resource.IDS_PDF_IMAGE_EXTENSION;
                //チャートイメージの縦横変換及び表示位置
                printImage(ref document, pdf702.ChartImage, fileChartPath);
            }

            // Only the slot at offset 0 prints a page number, so a two-log sheet gets one number;
            // adding 2 accounts for the main page being page 1: cnt 3 at 2 per sheet prints 3
            // followed by the total.
            if (offset == 0)
            {
                //ページ数印字
                int page1 = cnt / logsPerSheet + 2;
                string page = page1.ToString() + Resource.IDS_DISPLAY_SLASH + printingPageSum.ToString();
                printString(ref writer, pdf702.Page, page, 0);
            }
        }

        /// <summary>
        /// PDFの707専用のログページの印字処理
        /// </summary>
        /// <remarks>
        /// PDFの707専用のログページの印字処理
        /// </remarks>
        private void printPdf707(ref Document document, ref PdfWriter writer, MeasureInfo measureInfo, int offset, int cnt, int printingPageSum, int logsPerSheet)
        {
            //基本情報の印字
            printString(ref writer, pdf707.LogData, (cnt + 1).ToString(), offset);

            // Same field sequence as the 702 printer, without gas kind or chart image.
            string dateTime = measureInfo.MData707.StartDateTime + Resource.IDS_DISPLAY_BETWEEN + measureInfo.MData707.EndDateTime;
            printString(ref writer, pdf707.DateTime, dateTime, offset);

            //最終点検日・結果が記載されていない場合の仕様----------------------------------------
            if (string.IsNullOrEmpty(measureInfo.MData707.FinalBumpTestDate))
            {
                // The bump test date and result fall back to the profile together when the
                // measurement has no date.
                printString(ref writer, pdf707.FinalBumpTestDate, measureInfo.Profile.FinalBumpTestDate, offset);
                printString(ref writer, pdf707.FinalBumpTestResult, measureInfo.Profile.FinalBumpTestResult, offset);
            }
            else
            {
                printString(ref writer, pdf707.FinalBumpTestDate, measureInfo.MData707.FinalBumpTestDate, offset);
                printString(ref writer, pdf707.FinalBumpTestResult, measureInfo.MData707.FinalBumpTestResult, offset);
            }
            //------------------------------------------------------------------------------------

            printString(ref writer, pdf707.DetectorSN, measureInfo.Profile.DetectorSN, offset);
            printString(ref writer, pdf707.DetectorModelName, measureInfo.Profile.DetectorModelName, offset);
            printString(ref writer, pdf707.CompanyName, measureInfo.Profile.UserInfo1, offset);
            printString(ref writer, pdf707.DivisionName, measureInfo.Profile.UserInfo2, offset);
            printString(ref writer, pdf707.RapporteurName, measureInfo.Profile.UserInfo3, offset);
            printString(ref writer, pdf707.EmployeeCode, measureInfo.Profile.UserInfo4, offset);

            string fileFilePath;

            fileFilePath = fileOperatorLibrary.getArchiveMeasurePictureFilePath(measureInfo.MeasureKey, measureInfo.ImageName1);
            printImage(ref document, pdf707.Image1, fileFilePath, offset);

            fileFilePath = fileOperatorLibrary.getArchiveMeasurePictureFilePath(measureInfo.MeasureKey, measureInfo.ImageName2);
            printImage(ref document, pdf707.Image2, fileFilePath, offset);

            fileFilePath = fileOperatorLibrary.getArchiveMeasurePictureFilePath(measureInfo.MeasureKey, measureInfo.ImageName3);
            printImage(ref document, pdf707.Image3, fileFilePath, offset);

            // 707 reads WarningCount directly, with no calculation step before it.
            string warningCount = measureInfo.MData707.WarningCount.ToString() + Resource.IDS_TIMES;
            printString(ref writer, pdf707.WarningCount, warningCount, offset);

            printMultiString(ref writer, pdf707.Comment, measureInfo.Comment, offset);

            // Page number only on the first slot of a sheet: cnt 2 at 2 per sheet prints 3
            // followed by the total.
            if (offset == 0)
            {
                //ページ数印字
                int page1 = cnt / logsPerSheet + 2;
                string page = page1.ToString() + Resource.IDS_DISPLAY_SLASH + printingPageSum.ToString();
                printString(ref writer, pdf707.Page, page, 0);
            }
        }

        /// <summary>
        /// PDFの333専用のログページの印字処理
        /// </summary>
        /// <remarks>
        /// PDFの333専用のログページの印字処理
        /// </remarks>
        private void printPdf333(ref Document document, ref PdfWriter writer, MeasureInfo measureInfo, int offset, int cnt, int printingPageSum, int logsPerSheet, bool chartFlg, bool resultFlg)
        {
            //基本情報の印字
            printString(ref writer, pdf333.LogData, (cnt + 1).ToString(), offset);

            // Start and end dates of this measurement are joined with the separator resource.
            string dateTime = measureInfo.MData333.StartDateTime + Resource.IDS_DISPLAY_BETWEEN + measureInfo.MData333.EndDateTime;
            printString(ref writer, pdf333.DateTime, dateTime, offset);

            // Without resultFlg neither the bump test labels nor their values are printed on 333
            // log pages.
            if (resultFlg)
            {
                printString(ref writer, pdf333.LabelFinalBumpTestDate, Resource.IDS_DISPLAY_FINAL_BUMP_TEST_DATE, offset);
                printString(ref writer, pdf333.LabelFinalBumpTestResult, Resource.IDS_DISPLAY_FINAL_BUMP_TEST_RESULT, offset);

                //最終点検日・結果が記載されていない場合の仕様----------------------------------------
                if (string.IsNullOrEmpty(measureInfo.MData333.FinalBumpTestDate))
                {
                    // The bump test date and result fall back to the profile together when the
                    // measurement has no date.
                    printString(ref writer, pdf333.FinalBumpTestDate, measureInfo.Profile.FinalBumpTestDate, offset);
                    printString(ref writer, pdf333.FinalBumpTestResult, measureInfo.Profile.FinalBumpTestResult, offset);
                }
                else
                {
                    printString(ref writer, pdf333.FinalBumpTestDate, measureInfo.MData333.FinalBumpTestDate, offset);
                    printString(ref writer, pdf333.FinalBumpTestResult, measureInfo.MData333.FinalBumpTestResult, offset);
                }
                //------------------------------------------------------------------------------------
            }

            printString(ref writer, pdf333.DetectorSN, measureInfo.Profile.DetectorSN, offset);
            printString(ref writer, pdf333.DetectorModelName, measureInfo.Profile.DetectorModelName, offset);
            printString(ref writer, pdf333.CompanyName, measureInfo.Profile.UserInfo1, offset);
            printString(ref writer, pdf333.DivisionName, measureInfo.Profile.UserInfo2, offset);
            printString(ref writer, pdf333.RapporteurName, measureInfo.Profile.UserInfo3, offset);
            printString(ref writer, pdf333.EmployeeCode, measureInfo.Profile.UserInfo4, offset);

            string fileFilePath;

            fileFilePath = fileOperatorLibrary.getArchiveMeasurePictureFilePath(measureInfo.MeasureKey, measureInfo.ImageName1);
            printImage(ref document, pdf333.Image1, fileFilePath, offset);

            fileFilePath = fileOperatorLibrary.getArchiveMeasurePictureFilePath(measureInfo.MeasureKey, measureInfo.ImageName2);
            printImage(ref document, pdf333.Image2, fileFilePath, offset);

            fileFilePath = fileOperatorLibrary.getArchiveMeasurePictureFilePath(measureInfo.MeasureKey, measureInfo.ImageName3);
            printImage(ref document, pdf333.Image3, fileFilePath, offset);

            // GasKindId is cast to GasKindIds and turned into text, as on the 702 log pages.
            string gasKindId = ((CommonEnum.GasKindIds)measureInfo.MData333.GasKindId).ToText();
            printString(ref writer, pdf333.GasKindId, gasKindId, offset);

            // The data mode is always printed as text, and it also decides which of the
            // measurement fields below are printed.
            string dataMode = measureInfo.MData333.DataMode.ToText();
            printString(ref writer, pdf333.DataMode, dataMode, offset);

            // Peak, Average and Decision print the measured value and its label; other modes leave
            // that area empty.
            if (measureInfo.MData333.DataMode == CommonEnum.DataModes333.Peek
             || measureInfo.MData333.DataMode == CommonEnum.DataModes333.Average
             || measureInfo.MData333.DataMode == CommonEnum.DataModes333.Decision)
            {
                printString(ref writer, pdf333.LabelMeasuredValue, Resource.IDS_DISPLAY_MEASURED_VALUE, offset);

                printString(ref writer, pdf333.MeasuredValue, measureInfo.MData333.ShowMeasuredValue, offset);
            }

            // Decision mode adds the result, the time, and the info and legend text of the second
            // decision record.
            if (measureInfo.MData333.DataMode == CommonEnum.DataModes333.Decision)
            {
                printString(ref writer, pdf333.LabelMeasuredResult, Resource.IDS_DISPLAY_MEASURED_RESULT, offset);

                printString(ref writer, pdf333.MeasuredResult, measureInfo.MData333.ShowJudgeInfo, offset);

                printString(ref writer, pdf333.LabelMeasuredTime, Resource.IDS_DISPLAY_MEASURED_TIME, offset);

                printString(ref writer, pdf333.MeasuredTime, measureInfo.MData333.ShowMeasuredTime, offset);

                printString(ref writer, pdf333.ShowInfo, measureInfo.MData333.DataRecordDecision2.ShowInfo, offset);

                printString(ref writer, pdf333.Legend, measureInfo.MData333.DataRecordDecision2.Legend, offset);
            }

            // The measurement comment is wrapped into rows by the same logic used for the report
            // comments.
            printMultiString(ref writer, pdf333.Comment, measureInfo.Comment, offset);

            //チャートイメージの印字---------------------------------------------------
            if ((chartFlg) && (measureInfo.MData333.DataMode == CommonEnum.DataModes333.Monitor))
            {
                // A chart is printed only when charts are on and the mode is Monitor; it is drawn
                // without the slot offset, which is 0 whenever charts are on.
                string fileChartPath = appInfo.TerminalConfigInfo.TempFolderPath + Resource.IDS_FILENAME_MONITOR + measureInfo.MeasureKey + Resource.IDS_PDF_CHART_SUM + Resource.IDS_PDF_IMAGE_EXTENSION;
                //チャートイメージの縦横変換及び表示位置
                printImage(ref document, pdf333.ChartImage, fileChartPath);
            }

            // Page number only on the first slot of a sheet, computed as cnt / logsPerSheet + 2.
            if (offset == 0)
            {
                //ページ数印字
                int page1 = cnt / logsPerSheet + 2;
                string page = page1.ToString() + Resource.IDS_DISPLAY_SLASH + printingPageSum.ToString();
                printString(ref writer, pdf333.Page, page, 0);
            }
        }

        /// <summary>
        /// PDFの304専用のログページの印字処理
        /// </summary>
        /// <remarks>
        /// PDFの304専用のログページの印字処理
        /// </remarks>
        private void printPdf304(ref Document document, ref PdfWriter writer, MeasureInfo measureInfo, int offset, int cnt, int printingPageSum, int logsPerSheet, bool chartFlg, bool resultFlg)
        {
            //基本情報の印字
            printString(ref writer, pdf304.LogData, (cnt + 1).ToString(), offset);

            // Start and end dates of this measurement are joined with the separator resource.
            string dateTime = measureInfo.MData304.StartDateTime + Resource.IDS_DISPLAY_BETWEEN + measureInfo.MData304.EndDateTime;
            printString(ref writer, pdf304.DateTime, dateTime, offset);

            // Without resultFlg neither the bump test labels nor their values are printed on 304
            // log pages.
            if (resultFlg)
            {
                printString(ref writer, pdf304.LabelFinalBumpTestDate, Resource.IDS_DISPLAY_FINAL_BUMP_TEST_DATE, offset);
                printString(ref writer, pdf304.LabelFinalBumpTestResult, Resource.IDS_DISPLAY_FINAL_BUMP_TEST_RESULT, offset);

                //最終点検日・結果が記載されていない場合の仕様----------------------------------------
                if (string.IsNullOrEmpty(measureInfo.MData304.FinalBumpTestDate))
                {
                    // The bump test date and result fall back to the profile together when the
                    // measurement has no date.
                    printString(ref writer, pdf304.FinalBumpTestDate, measureInfo.Profile.FinalBumpTestDate, offset);
                    printString(ref writer, pdf304.FinalBumpTestResult, measureInfo.Profile.FinalBumpTestResult, offset);
                }
                else
                {
                    printString(ref writer, pdf304.FinalBumpTestDate, measureInfo.MData304.FinalBumpTestDate, offset);
                    printString(ref writer, pdf304.FinalBumpTestResult, measureInfo.MData304.FinalBumpTestResult, offset);
                }
                //------------------------------------------------------------------------------------
            }

            printString(ref writer, pdf304.DetectorSN, measureInfo.Profile.DetectorSN, offset);
            printString(ref writer, pdf304.DetectorModelName, measureInfo.Profile.DetectorModelName, offset);
            printString(ref writer, pdf304.CompanyName, measureInfo.Profile.UserInfo1, offset);
            printString(ref writer, pdf304.DivisionName, measureInfo.Profile.UserInfo2, offset);
            printString(ref writer, pdf304.RapporteurName, measureInfo.Profile.UserInfo3, offset);
            printString(ref writer, pdf304.EmployeeCode, measureInfo.Profile.UserInfo4, offset);

            string fileFilePath;

            fileFilePath = fileOperatorLibrary.getArchiveMeasurePictureFilePath(measureInfo.MeasureKey, measureInfo.ImageName1);
            printImage(ref document, pdf304.Image1, fileFilePath, offset);

            fileFilePath = fileOperatorLibrary.getArchiveMeasurePictureFilePath(measureInfo.MeasureKey, measureInfo.ImageName2);
            printImage(ref document, pdf304.Image2, fileFilePath, offset);

            fileFilePath = fileOperatorLibrary.getArchiveMeasurePictureFilePath(measureInfo.MeasureKey, measureInfo.ImageName3);
            printImage(ref document, pdf304.Image3, fileFilePath, offset);

            //漏洩ポイント特定結果新規追加
            printString(ref writer, pdf304.IdentificationResult, measureInfo.MData304.IdentificationResult, offset);

            // DayNo is converted with ToString, so it goes through the string overload of
            // printString.
            printString(ref writer, pdf304.DayNo, measureInfo.MData304.DayNo.ToString(), offset);

            printString(ref writer, pdf304.Concentration, measureInfo.MData304.Concentration, offset);

            printString(ref writer, pdf304.Peak, measureInfo.MData304.Peak, offset);

            // The measurement comment is wrapped into rows by the same logic used for the report
            // comments.
            printMultiString(ref writer, pdf304.Comment, measureInfo.Comment, offset);

            //チャートイメージの印字---------------------------------------------------
            if (chartFlg)
            {
                // Unlike 333, the 304 chart depends only on chartFlg and not on any data mode; it
                // is drawn without the slot offset, which is 0 whenever charts are on.
                string fileChartPath = appInfo.TerminalConfigInfo.TempFolderPath + Resource.IDS_FILENAME_MONITOR + measureInfo.MeasureKey + Resource.IDS_PDF_CHART_SUM + Resource.IDS_PDF_IMAGE_EXTENSION;
                //チャートイメージの縦横変換及び表示位置
                printImage(ref document, pdf304.ChartImage, fileChartPath);
            }

            // Page number only on the first slot of a sheet, computed as cnt / logsPerSheet + 2.
            if (offset == 0)
            {
                //ページ数印字
                int page1 = cnt / logsPerSheet + 2;
                string page = page1.ToString() + Resource.IDS_DISPLAY_SLASH + printingPageSum.ToString();
                printString(ref writer, pdf304.Page, page, 0);
            }
        }
        #endregion
    }
}
