/*
 * Code-behind for the picture editing window, which creates its view model on the Loaded event,
 * binds it as DataContext and forwards the select, delete and export buttons to it. The close
 * button first lets the view model run its back handling and then closes the window. If either
 * step throws, the error is reported with MESSAGE_ID_185 and the base Shutdown is called.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;

namespace PeltaLio.XaiConnect.MainFunc.Class.Views
{
    /// <summary>
    /// PictureEdit.xaml の相互作用ロジック
    /// </summary>
    public partial class PictureEdit : BaseWindow
    {
        public PictureEditViewModel viewModel { get; set; }

    
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PictureEdit(AppInfo pAppInfo)
        {
            try
            {
                appInfo = pAppInfo;

                InitializeComponent();
                
                // Lets the window be dragged by pressing the left mouse button on its title label.
                TitleLabel.MouseLeftButtonDown += new MouseButtonEventHandler(DragMove);

                // As in the list page, the view model is created only on Loaded, so viewModel is
                // null until then.
                Loaded += Window_Loaded;
            }
            catch (Exception ex)
            {
                new CommonLibrary(pAppInfo, Window.GetWindow(this), Constants.TCONT001_002_METHOD).ExecException(ex, Constants.TCONT001_002_METHOD);
            }

        }

        /// <summary>
        /// Windows表示時の実行処理
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // By now the window exists, so Window.GetWindow(this) gives the view model this
                // window.
                viewModel = new PictureEditViewModel(appInfo, Window.GetWindow(this));

                DataContext = viewModel;
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.TCONT001_002_METHOD);
            }
        }

        /// <summary>
        /// 写真選択イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectPhotoBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            { 
                viewModel.SelectPicture();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.TCONT001_002_METHOD);

            }
        }

        /// <summary>
        /// 写真削除イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DeletePhotoBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                viewModel.DeletePicture();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.TCONT001_002_METHOD);
            }
        }

        /// <summary>
        /// 写真出力イベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PhotoExportBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                viewModel.ExportPicture();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.TCONT001_002_METHOD);
            }
        }

        /// <summary>
        /// 閉じるイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BackBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //戻る処理
                viewModel.GoToBack();
                
                this.Close();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.MESSAGE_ID_185);
                
                // A failure in GoToBack or in Close calls Shutdown rather than leaving the window
                // open.
                Shutdown();
            }
        }
    }
}
