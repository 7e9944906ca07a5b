/*
 * Code-behind for a navigation page that edits one report, with measurement rows in
 * RecordDataGrid, three picture borders and a comment. It passes each command to a
 * ReportEdit702ViewModel created on Loaded. Output and Save keep the page open. Delete, Archive
 * and Close go back through the NavigationService only when the matching view model call returns
 * true, and they first record the move in appInfo.AppKeyInfo. The comment is edited in a modal
 * CommentEdit window that shares its value with this page through AppKeyInfo.Comment.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

namespace PeltaLio.XaiConnect.MainFunc.Class.Views
{
    /// <summary>
    /// ReportEdit702.xaml の相互作用ロジック
    /// </summary>
    public partial class ReportEdit702 : BasePage
    {
        #region Public プロパティ
        /// <summary>
        /// Null until FWindow_Loaded runs, and every command handler reads it without a check.
        /// </summary>
        public ReportEdit702ViewModel viewModel { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<MeasureRecord> recordList { get; set; }
        #endregion
        #region Constructor
        public ReportEdit702(AppInfo pAppInfo)
        {
            try
            {
                this.appInfo = pAppInfo;

                this.InitializeComponent();

                this.TitleLabel.MouseLeftButtonDown += this.DragMove;

                this.Loaded += this.FWindow_Loaded;
            }
            catch (Exception ex)
            {
                CommonLibrary commonLibrary = new CommonLibrary(pAppInfo, Window.GetWindow(this), MethodBase.GetCurrentMethod().Name);
                commonLibrary.ExecException(ex);
            }
        }
        #endregion
        #region イベント
        /// <summary>
        /// 画面起動時のイベント
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void FWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Built on Loaded because Window.GetWindow(this) can only find the host window
                // once the page is in that window's tree.
                this.viewModel = new ReportEdit702ViewModel(this.appInfo, Window.GetWindow(this), this);
                this.DataContext = this.viewModel;

                // 計測記録グリッドスタイル
                CommonStyles.setMainDataGridStyle(this.RecordDataGrid);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }

        private void CommandBinding_Executed_Output(object sender, RoutedEventArgs e)
        {
            try
            {
                this.viewModel.SavePdf();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        private void CommandBinding_Executed_Save(object sender, RoutedEventArgs e)
        {
            try
            {
                this.viewModel.SaveReport();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        private void CommandBinding_Executed_Delete(object sender, RoutedEventArgs e)
        {
            try
            {
                // When DeleteReport returns false, nothing navigates and the page stays as it is.
                if (this.viewModel.DeleteReport())
                {
                    NavigationService _nav = this.NavigationService;
                    if (_nav.CanGoBack == true)
                    {
                        // Here BfrClassName becomes "ReportEdit702". It is written before GoBack
                        // so both values are in place when navigation starts.
                        this.appInfo.AppKeyInfo.IsBack = true;
                        this.appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;
                        _nav.GoBack();
                    }
                    else
                    {
                        // With no back history, this exception is caught just below and only
                        // reported. Unlike the Close path, the application keeps running.
                        throw new Exception(ErrDef.getMsgErr0001());
                    }
                }
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        private void CommandBinding_Executed_Archive(object sender, RoutedEventArgs e)
        {
            try
            {
                // Uses the same back-navigation steps as Delete, but only after MoveArchive
                // returns true.
                if (this.viewModel.MoveArchive())
                {
                    NavigationService _nav = this.NavigationService;
                    if (_nav.CanGoBack == true)
                    {
                        this.appInfo.AppKeyInfo.IsBack = true;
                        this.appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;
                        _nav.GoBack();
                    }
                    else
                    {
                        throw new Exception(ErrDef.getMsgErr0001());
                    }
                }
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        private void CommandBinding_Executed_Close(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.viewModel.GoToBack())
                {
                    NavigationService _nav = this.NavigationService;
                    if (_nav.CanGoBack == true)
                    {
                        this.appInfo.AppKeyInfo.IsBack = true;
                        this.appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;
                        _nav.GoBack();
                    }
                    else
                    {
                        throw new Exception(ErrDef.getMsgErr0001());
                    }
                }
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
                // Only the close path shuts the application down after an error is reported.
                this.Shutdown();
            }
        }

        private void CommandBinding_Executed_SetComment(object sender, RoutedEventArgs e)
        {
            try
            {
                // The current comment goes into the shared AppKeyInfo before the dialog opens,
                // because CommentEdit receives only appInfo.
                this.appInfo.AppKeyInfo.Comment = this.viewModel.Comment2;
                Window commentEditWindow = new CommentEdit(this.appInfo);
                // Setting Owner ties the dialog to the window that hosts this page, so the dialog
                // stays above it.
                commentEditWindow.Owner = Window.GetWindow(this);
                // ShowDialog blocks until CommentEdit closes, so the next line runs only
                // afterwards.
                commentEditWindow.ShowDialog();
                // Comment2 takes whatever AppKeyInfo.Comment holds after the dialog, whether or
                // not it was saved. If nothing changed the field, Comment2 gets its own earlier
                // value back.
                this.viewModel.Comment2 = this.appInfo.AppKeyInfo.Comment;
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        private void ObservableImage1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Each of the three image handlers passes a fixed index with its matching border,
                // so image 1 always goes with PictureBorder1, 2 with PictureBorder2 and 3 with
                // PictureBorder3.
                this.viewModel.GoToPictureEdit(1, this.PictureBorder1, this);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        private void ObservableImage2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.viewModel.GoToPictureEdit(2, this.PictureBorder2, this);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        private void ObservableImage3_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.viewModel.GoToPictureEdit(3, this.PictureBorder3, this);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }        
        private void CommandBinding_Executed_ReleaseRecord(object sender, RoutedEventArgs e)
        {
            try
            {
                this.viewModel.ReleaseMeasure();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }

        private void prevent_WheelEvent(object sender, MouseButtonEventArgs e)
        {
            
        }
        #endregion
        #region メソッド
        #endregion
        private void DataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            try
            {
                // Any cell selection is undone at once, so RecordDataGrid never keeps cells
                // selected.
                this.RecordDataGrid.UnselectAll();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
    }
}
