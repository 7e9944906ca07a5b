/*
 * Progress window whose content binds to a ProgressWindowViewModel created in the constructor from
 * appInfo. When loaded it positions itself against its Owner window, and it can be dragged with
 * the left mouse button.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.SubFunc.Class.ViewModels;
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace PeltaLio.XaiConnect.SubFunc.Class.Views
{
    /// <summary>
    /// ProgressWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class ProgressWindow : BaseWindow
    {
        #region プロパティ
        #region フィールド
        /// <summary>
        /// ViewModel
        /// </summary>
        public ProgressWindowViewModel viewModel { set; get; }

        #endregion
        #endregion

        #region メソッド
        #region ProgressWindow(コンストラクタ)
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="pAppInfo">アプリケーション情報クラス</param>
        public ProgressWindow(AppInfo pAppInfo)
        {
            try
            {
                //アプリ情報
                this.appInfo = pAppInfo;
                this.InitializeComponent();

                // The view model is created in the constructor, so bindings have their source
                // before the window is shown.
                this.viewModel = new ProgressWindowViewModel(this.appInfo);
                this.DataContext = this.viewModel;
            }
            catch (Exception ex)
            {
                var commonLibrary = new CommonLibrary(pAppInfo, Window.GetWindow(this), MethodBase.GetCurrentMethod().ToString());
                commonLibrary.ExecException(ex);
            }
        }
        #endregion
        #region Window_Loaded
        /// <summary>
        /// 表示時にイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントハンドラ</param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            //画面の座標を指定
            this.Left = this.Owner.Left + ((this.Owner.Width - this.Width) / 2);
            // Left centres the window horizontally over its Owner, and Top puts it a quarter of
            // the spare height down: owner Top 50 and Height 600 with this Height 200 gives 50 +
            // 400 / 4 = 150, so Owner must be set before the window is shown.
            this.Top = this.Owner.Top + ((this.Owner.Height - this.Height) / 4);
        }

        /// <summary>
        /// マウスの左ボタン押下処理
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベントハンドラ</param>
        private void LeftMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Window.DragMove throws unless the left button is pressed, so any other button state
            // returns early.
            if (e.ButtonState != MouseButtonState.Pressed)
            {
                return;
            }

            //マウスの移動
            this.DragMove();
        }
        #endregion
        #endregion
    }
}
