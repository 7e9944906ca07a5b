/*
 * Code-behind for a modal window that edits one comment through a CommentEditViewModel built on
 * Loaded. ReportEdit702 puts the current comment in appInfo.AppKeyInfo.Comment, opens this window
 * with ShowDialog, and reads that same field back once the window closes. The window closes only
 * when SaveComment or GoToBack returns true, so a false result keeps it open.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;
using System;
using System.Reflection;
using System.Windows;

namespace PeltaLio.XaiConnect.MainFunc.Class.Views
{
    /// <summary>
    /// CommentEdit.xaml の相互作用ロジック
    /// </summary>
    public partial class CommentEdit : BaseWindow
    {
        #region Public プロパティ
        public CommentEditViewModel viewModel { get; set; }
        #endregion
        #region Constructor
        public CommentEdit(AppInfo pAppInfo)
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
                // Window.GetWindow on a Window returns that window itself, so the view model
                // receives this window both as host and as view.
                this.viewModel = new CommentEditViewModel(this.appInfo, Window.GetWindow(this), this);
                this.DataContext = this.viewModel;
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }

        private void CommandBinding_Executed_Set(object sender, RoutedEventArgs e)
        {
            try
            {
                if(this.viewModel.SaveComment())
                {
                    // Closing returns control to the ShowDialog call in ReportEdit702's
                    // CommandBinding_Executed_SetComment.
                    this.Close();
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
                if(this.viewModel.GoToBack())
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
                // An error in the close path is reported and then shuts the application down.
                this.Shutdown();
            }
        }
        #endregion
        #region メソッド
        #endregion

    }
}
