/*
 * Runs PDF report generation end to end inside a throwaway root folder. The constructor loads the
 * application config from a terminal config whose Data, System, Temp and Log folders hang off that
 * root, and Dispose deletes the root. One theory archives three measurements of a detector type,
 * saves a report listing their keys, renders it, and checks the page count and the extracted text.
 * The other test writes a plain two-page PDF and a layout XML with iTextSharp, overlays the
 * monthly header and stamp, and checks them page by page. Text is read back through the external
 * pdftotext tool, so it must be on the path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Format;
using Xunit;

namespace PeltaLio.XaiConnect.Tests
{
    /// <summary>
    /// PDF reports (PdfOperatorLibrary) on a data folder set up by ConfigLibrary, with the template pages
    /// 003 ships and the font the test's App.config names (Debian's fonts-ipafont-gothic).
    /// </summary>
    public class PdfTests : IDisposable
    {
        /// <summary>
        /// The GUID is written in "N" format (32 hex digits, no hyphens), so every test instance
        /// gets its own root and runs never see each other's archive or PDFs.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "pdf-" + Guid.NewGuid().ToString("N"));
        private readonly AppInfo appInfo;

        public PdfTests()
        {
            var terminal = new TerminalConfigInfo
            {
                RootPath = this.root,
                DataFolderPath = this.root + "\\Data",
                SystemFolderPath = this.root + "\\System",
                TempFolderPath = this.root + "\\Temp",
                LogFolderPath = this.root + "\\Log",
            };
            // Loading the configuration writes the default System files. StoreTests shows these
            // include the PdfTemplate XML files and Blank.pdf, and it returns the AppInfo every
            // library below is built from.
            this.appInfo = new ConfigLibrary().LoadApplicationConfig(terminal);
        }

        public void Dispose()
        {
            // The recursive delete removes everything the tests wrote, archive folders and PDFs
            // included. Unlike the other test classes, it does not check first that the folder
            // exists.
            Directory.Delete(this.root, true);
        }

        /// <summary>Text of a PDF as pdftotext (poppler-utils) reads it, in content order.</summary>
        private static string PdfText(string path)
        {
            // "-raw" keeps text in content-stream order, and the trailing "-" sends the text to
            // stdout, which is redirected so it can be read here. Backslashes become forward
            // slashes so the backslash-built paths reach the tool in a form it accepts. The quotes
            // keep a path with spaces as one argument.
            var info = new ProcessStartInfo("pdftotext", "-raw \"" + path.Replace('\\', '/') + "\" -") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(info))
            {
                // Stdout is read to the end before WaitForExit, so the child cannot stall on a
                // full pipe while this process waits for it to exit.
                string text = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return text;
            }
        }

        /// <summary>A measurement of the given type, saved to the archive the way a report keeps it.</summary>
        private MeasureInfo SaveMeasure(CommonEnum.DataTypes type, int no)
        {
            // For no = 3 the key ends in "000003", the serial is "SN" + the type's numeric value +
            // "-3", and the comment is "ログ3のコメント". The PDF test later searches the text for
            // exactly these strings.
            var mi = new MeasureInfo
            {
                MeasureKey = "M" + (int)type + "_20240101" + no.ToString("000000"),
                Comment = "ログ" + no + "のコメント",
                Profile = new ProfileInfo { DetectorType = (int)type, DetectorSN = "SN" + (int)type + "-" + no, DetectorModelName = "XP-" + type, UserInfo1 = "東京ガス保安" },
            };
            // The number is appended after a literal "0", so these strings form valid day fields
            // only for no 1 to 9. The theory uses 1 to 3.
            string start = "2024/01/0" + no + " 10:00:00", end = "2024/01/0" + no + " 11:00:00";
            // Only the data member matching the type is filled. A type not listed in the switch
            // leaves all four data members unset.
            switch (type)
            {
                case CommonEnum.DataTypes.Type702: mi.MData702 = new Data702 { StartDateTime = start, EndDateTime = end, DataRecords = new List<Data702Detail>() }; break;
                case CommonEnum.DataTypes.Type707: mi.MData707 = new Data707 { StartDateTime = start, EndDateTime = end, WarningCount = 7 }; break;
                case CommonEnum.DataTypes.Type333: mi.MData333 = new Data333 { StartDateTime = start, EndDateTime = end, DataMode = CommonEnum.DataModes333.Monitor }; break;
                case CommonEnum.DataTypes.Type304: mi.MData304 = new Data304 { StartDateTime = start, EndDateTime = end, DayNo = 5 }; break;
            }
            // The measurement is saved straight to the archive, not the live measure list, because
            // that is where a report's measurements are kept. The report below then refers to them
            // only by key.
            new XmlOperatorLibrary(this.appInfo).SaveArchiveMeasureInfo(mi);
            return mi;
        }

        [Theory]
        [InlineData(CommonEnum.DataTypes.Type702)]
        [InlineData(CommonEnum.DataTypes.Type707)]
        [InlineData(CommonEnum.DataTypes.Type333)]
        [InlineData(CommonEnum.DataTypes.Type304)]
        public void CreatePdfWritesMainLogAndCommentPages(CommonEnum.DataTypes type)
        {
            // The key embeds the type's numeric value, so each theory case has its own report. The
            // company, rapporteur and both comments are among the strings expected in the rendered
            // text.
            var report = new ReportInfo
            {
                ReportKey = "R" + (int)type + "_20240110120000",
                ReportDate = "2024/01/10",
                CompanyName = "ペルタ商事",
                RapporteurName = "山田太郎",
                ReportComment1 = "点検しました",
                ReportComment2 = "別紙の記事",
                MeasureKeyInfo = new MeasureKeyInfo { Keys = new List<KeyInfo>() },
            };
            // Keys get Ids 1 to 3 in the same order as the measurements are created.
            for (int i = 1; i <= 3; i++)
            {
                report.MeasureKeyInfo.Keys.Add(new KeyInfo { Id = i, Key = this.SaveMeasure(type, i).MeasureKey });
            }
            new XmlOperatorLibrary(this.appInfo).SaveReportInfo(report);

            // The PDF is written to the path getReportPdfFilePath gives for this report key, which
            // is where it is read back just below.
            new PdfOperatorLibrary(this.appInfo).CreatePdf(report);

            string pdf = new FileOperatorLibrary(this.appInfo).getReportPdfFilePath(report.ReportKey);
            // main page, the three logs (a sheet each with charts, which reports have by default; 707 two to a
            // sheet) and the comment page
            int pages = type == CommonEnum.DataTypes.Type707 ? 4 : 5;
            // With the default chart sheets, types 702, 333 and 304 give 1 main + 3 log + 1
            // comment = 5 pages. For 707 the three logs share two sheets, giving 1 + 2 + 1 = 4.
            Assert.Equal(pages, new PdfReader(pdf).NumberOfPages);
            string text = PdfText(pdf);
            // "1/N", "3/N" and "N/N" check the page numbering on the first, third and last pages.
            // "SN<type>-3" shows the third log's profile was rendered, and "ログ2のコメント" shows the
            // second log's comment.
            foreach (string field in new[] { "ペルタ商事", "山田太郎", "点検しました", "別紙の記事", "SN" + (int)type + "-3", "ログ2のコメント", "1/" + pages, "3/" + pages, pages + "/" + pages })
            {
                Assert.Contains(field, text);
            }
        }

        [Fact]
        public void MonthlyPdfGetsHeaderOnEveryPageAndStampOnTheFirst()
        {
            // The stamp is only added in memory. CreateReportMonthlyPdf receives this same
            // appInfo, so it can find "月次" through SelectedStamp without any save.
            this.appInfo.EnvSettingInfo.Stamps.Add(new StampInfo { StampName = "月次", Stamp01 = "承認" });
            string pdf = Path.Combine(this.root, "ledger_2024010112345678901234567.pdf");
            var document = new Document(PageSize.A4);
            // Document.Close also closes the writer and, by iTextSharp's default, the FileStream,
            // so the file is complete and free before it is overlaid in place.
            PdfWriter.GetInstance(document, new FileStream(pdf, FileMode.Create));
            document.Open();
            document.Add(new Paragraph("page one"));
            document.NewPage();
            document.Add(new Paragraph("page two"));
            document.Close();
            // Replace swaps every ".pdf" in the path. Here that is only the extension, giving the
            // same name with "_layout.xml" in the same folder.
            string layout = pdf.Replace(".pdf", "_layout.xml");
            // Only the company and employee text positions are set in the layout saved below.
            var monthly = new PdfReportMonthly { CompanyName = new PdfTypeText(98, 800), EmployeeName = new PdfTypeText(98, 780) };
            FileUtil.SaveXml(layout, typeof(PdfReportMonthly), monthly);

            // Given the document path and the layout path, the monthly info is overlaid onto the
            // existing PDF. Afterwards the file is still two pages, and the layout file no longer
            // exists.
            new PdfOperatorLibrary(this.appInfo).CreateReportMonthlyPdf(
                new ReportMonthlyInfo { CompanyName = "ペルタ商事", EmployeeName = "山田太郎", SelectedStamp = "月次" }, pdf, layout);

            Assert.Equal(2, new PdfReader(pdf).NumberOfPages);
            // pdftotext ends each page with a form feed, so splitting on '\f' gives one string per
            // page, plus a trailing empty string after the last page.
            string[] pages = PdfText(pdf).Split('\f');
            Assert.Contains("page one", pages[0]);
            Assert.Contains("承認", pages[0]);
            // The stamp text appears on the first page only, while the header strings are checked
            // on both pages below.
            Assert.DoesNotContain("承認", pages[1]);
            foreach (string page in new[] { pages[0], pages[1] })
            {
                Assert.Contains("ペルタ商事", page);
                Assert.Contains("山田太郎", page);
            }
            Assert.False(File.Exists(layout));
        }
    }
}
