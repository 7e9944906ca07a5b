/*
 * Code-behind for a report-list page: it forwards user actions to ReportListViewModel and reports
 * exceptions through the common library using the page's message ID. On load it either builds a
 * new view model or, on a back visit, reloads the existing view model's report list; it then
 * clears the shared report and measurement keys in AppKeyInfo. Clicking a column header sorts the
 * list and moves a sort mark. The buttons save or mail PDFs, delete or archive records, and
 * navigate either to the archive list or to the edit page that matches the selected report's data
 * type.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Common;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.Common.Class.SendMail;
using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;

namespace PeltaLio.XaiConnect.MainFunc.Class.Views
{
    public partial class ReportList : BasePage
    {
        /// <summary>
        /// Set in the Loaded handler on a visit that is not a back visit, and kept for later back
        /// visits to the same page instance.
        /// </summary>
        public ReportListViewModel viewModel { get; set; }

        /// <summary>
        /// 画面の例外エラーのメッセージID（例外の処理に渡す）
        /// </summary>
        public string ClassName
        {
            // The handlers below pass this value to ExecException as the message ID.
            get { return "REPORTLIST_EXCEPTION_E01_1"; }
        }

        public ReportList(AppInfo pAppInfo)
        {
            try
            {
                this.appInfo = pAppInfo;

                this.InitializeComponent();
                // Pressing the title label drags the window through the base page's DragMove
                // handler.
                this.TitleLabel.MouseLeftButtonDown += new MouseButtonEventHandler(this.DragMove);
                // Setup of the view model is left to Loaded, which can run again each time
                // navigation brings this page back.
                this.Loaded += new RoutedEventHandler(this.ReportList_Loaded);
            }
            catch (Exception ex)
            {
                // Reports the failure through a CommonLibrary built here from the constructor
                // argument and the page's window.
                new CommonLibrary(pAppInfo, Window.GetWindow(this), this.ClassName).ExecException(ex, this.ClassName);
            }
        }

        private void ReportList_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The wait cursor covers the whole load and is cleared in finally, even after an
                // exception.
                Mouse.OverrideCursor = Cursors.Wait;

                // 戻り時は、再作成しない
                if (this.appInfo.AppKeyInfo.IsBack == false)
                {
                    // ViewModel作成
                    this.viewModel = new ReportListViewModel(this.appInfo, Window.GetWindow(this), this);
                    // Setting DataContext binds the XAML to the new view model. On a back visit
                    // the old context stays in place and only the report list is fetched again.
                    this.DataContext = this.viewModel;
                }
                else
                {
                    // Uses the view model created on an earlier visit of this same page instance.
                    this.viewModel.GetReportList();
                }

                // 初回、NAVIGATE中画面、保存から遷移時は、データグリッドをセットする
                if ((this.appInfo.AppKeyInfo.IsBack == false) || (this.appInfo.AppKeyInfo.BfrClassName.Equals(CommonStringLibrary.CLASS_NAME_REPORT_EDIT351) == true) || (this.appInfo.AppKeyInfo.BfrClassName.Equals(CommonStringLibrary.CLASS_NAME_REPORT_EDIT702) == true)
                    || (this.appInfo.AppKeyInfo.BfrClassName.Equals(CommonStringLibrary.CLASS_NAME_REPORT_EDIT333) == true) || (this.appInfo.AppKeyInfo.BfrClassName.Equals(CommonStringLibrary.CLASS_NAME_REPORT_EDIT704) == true))
                {
                    // Reached on a first visit or on a return from one of the four edit screens
                    // named by the CLASS_NAME constants. Returning from any other screen keeps the
                    // earlier grid style and filter.
                    CommonStyles.setMainDataGridStyle(this.ReportDataGrid);

                    this.viewModel.RefreshFilter();
                }

                // --- 全体注意START ---
                this.appInfo.AppKeyInfo.MeasureKeyList = null;
                // These resets come after the IsBack checks above because those checks read
                // IsBack. Clearing IsBack makes the next Loaded treat the visit as new unless
                // IsBack is set to true again before then.
                this.appInfo.AppKeyInfo.MeasureKey = null;
                this.appInfo.AppKeyInfo.ReportKeyList = null;
                this.appInfo.AppKeyInfo.ReportKey = string.Empty;
                this.appInfo.AppKeyInfo.IsBack = false;
                // --- 全体注意END ---
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, this.ClassName);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// 計測日時でソートする
        /// </summary>
        private void DateTime_LABEL_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Each header handler requests ascending order on every click and passes its own mark
            // element to Set_Sort_Mark; for this column the mark is SortMarkOne.
            try
            {
                //一覧を計測日時に対して昇順にソートする。
                this.viewModel.Sort_Property(CommonStringLibrary.PROP_DISPLAY_MESABIJI, System.ComponentModel.ListSortDirection.Ascending);

                //ソートしたらソートマークを表示する。
                this.viewModel.Set_Sort_Mark(this, this.SortMarkOne);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, this.ClassName);
            }
        }

        /// <summary>
        /// No.でソートする
        /// </summary>
        private void ReportNo_LABEL_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                //一覧をNo.に対して昇順にソートする。
                this.viewModel.Sort_Property(CommonStringLibrary.PROP_REPORT_NO, System.ComponentModel.ListSortDirection.Ascending);

                //ソートしたらソートマークを表示する。
                this.viewModel.Set_Sort_Mark(this, this.SortMarkTwo);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, this.ClassName);
            }
        }

        /// <summary>
        /// 作成日時順でソートする
        /// </summary>
        private void CreateDate_LABEL_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                //一覧を作成日時に対して昇順にソートする。
                this.viewModel.Sort_Property(CommonStringLibrary.PROP_CREATE_DATE, System.ComponentModel.ListSortDirection.Ascending);

                //ソートしたらソートマークを表示する。
                this.viewModel.Set_Sort_Mark(this, this.SortMarkThree);

            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, this.ClassName);
            }
        }

        /// <summary>
        /// 計測地名でソートする。
        /// </summary>
        private void MeasureTitle_LABEL_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.viewModel.Sort_Property(CommonStringLibrary.PROP_MESATITLE, System.ComponentModel.ListSortDirection.Ascending);
                this.viewModel.Set_Sort_Mark(this, this.SortMarkFour);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, this.ClassName);
            }
        }

        private void DataType_LABEL_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Follows the same pattern as the other headers: sorts by data type and marks
                // SortMarkFive.
                this.viewModel.Sort_Property(CommonStringLibrary.PROP_DATA_TYPE, System.ComponentModel.ListSortDirection.Ascending);
                this.viewModel.Set_Sort_Mark(this, this.SortMarkFive);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, this.ClassName);
            }
        }

        /// <summary>
        /// 全て選択する
        /// </summary>
        private void CHKALL_CheckBox_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.viewModel.SelectAll();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, this.ClassName);
            }
        }

        /// <summary>
        /// データグリッドを再取得する
        /// </summary>
        private void NavigationWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reloads the grid data through the view model when the hosting navigation window
                // finishes loading.
                this.viewModel.GetDataGrid();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, this.ClassName);
            }
        }

        /// <summary>
        /// ブロックのデータグリッドの選択解除
        /// </summary>
        private void DataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            try
            {
                // Clears every selection as soon as the selected cells change, so the grid does
                // not keep a highlighted row.
                this.ReportDataGrid.UnselectAll();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, this.ClassName);
            }
        }

        private void PrintCnangeBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Saves the PDF through the view model; unlike the archive and delete buttons,
                // this handler sets no wait cursor.
                this.viewModel.SavePdf();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, this.ClassName);
            }
        }

        private void OutputWinFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Mail failures arrive as SmtpException and are reported with the mail-error
                // message ID instead of ClassName. The specific catch has to come before the
                // general one.
                this.viewModel.SendPDF(this);
            }
            catch (SmtpException smtpEx)
            {
                this.commonLibrary.ExecException(smtpEx, CommonStringLibrary.INFOMATION_SEND_MAIL_ERROR);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, this.ClassName);
            }
        }

        private void GoToArchiveBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // リストアップ
                this.viewModel.GoToArchive();

                // 遷移
                var ReportList = new ArchiveList(this.appInfo);
                // Navigation happens only after GoToArchive returns without throwing, so a failed
                // listing leaves the user on this page.
                this.NavigationService.Navigate(ReportList);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, this.ClassName);
            }
        }

        /// <summary>
        /// 前画面に戻る
        /// </summary>
        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var nav = this.NavigationService;
                // With no back history, the code throws on purpose so that the catch reports the
                // error and shuts down.
                if (nav.CanGoBack)
                {
                    nav.GoBack();
                }
                else
                {
                    // ここに到達した時点で【異常】
                    throw new Exception();
                }
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, this.ClassName);
                // Any failure in this handler, including one from GoBack, ends the application
                // after it is reported.
                this.Shutdown();
            }
        }

        /// <summary>
        /// 帳票または【702,707報告書】画面へ遷移する
        /// </summary>
        private void ReportEditBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Navigates only when GoToReportEdit returns true. The selected data type then
                // picks the edit page, and a type other than 702, 707, 333 or 304 leaves the user
                // on this page.
                if (this.viewModel.GoToReportEdit() == true)
                {
                    CommonEnum.DataTypes dataType = this.viewModel.GetDataType();
                    if (dataType == CommonEnum.DataTypes.Type702)
                    {
                        // 702帳票に遷移
                        ReportEdit702 ReportList = new ReportEdit702(this.appInfo);
                        this.NavigationService.Navigate(ReportList);
                    }
                    else if (dataType == CommonEnum.DataTypes.Type707)
                    {
                        // 707帳票に遷移
                        ReportEdit707 ReportList = new ReportEdit707(this.appInfo);
                        this.NavigationService.Navigate(ReportList);
                    }
                    else if (dataType == CommonEnum.DataTypes.Type333)
                    {
                        ReportEdit333 ReportList = new ReportEdit333(this.appInfo);
                        this.NavigationService.Navigate(ReportList);
                    }
                    else if (dataType == CommonEnum.DataTypes.Type304)
                    {
                        ReportEdit304 ReportList = new ReportEdit304(this.appInfo);
                        this.NavigationService.Navigate(ReportList);
                    }
                }
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, this.ClassName);
            }
        }

        /// <summary>
        /// 帳票アーカイブ機能への遷移処理
        /// </summary>
        private void MoveArchiveBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // The wait cursor covers the archive move and is cleared in finally whether or not
                // the move throws.
                this.viewModel.MoveArchive();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, this.ClassName);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// 削除後、チェックされた件数の確認メッセージの表示
        /// </summary>
        private void DeleteRecordBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Mouse.OverrideCursor = Cursors.Wait;

                // As with the archive move, the wait cursor is cleared in finally even when the
                // delete throws.
                this.viewModel.DeleteRecord();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, this.ClassName);
            }
            finally
            {
                Mouse.OverrideCursor = null;
            }
        }

        private void Multitype_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs the view model's Refresh each time the Checked event fires; this handler
                // does not react to unchecking.
                this.viewModel.Refresh();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex, this.ClassName);
            }
        }
    }
}
