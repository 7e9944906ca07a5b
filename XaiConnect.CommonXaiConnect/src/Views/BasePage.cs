/*
 * A base page that, once loaded, builds its helper libraries from appInfo, puts the version in the
 * window title, and subscribes to the host's navigation events. GetContentState wraps the current
 * DataContext in a BasePageContentState, so the journal can restore it when the page is shown
 * again. A failed navigation reports a message and ends the process. Other members let a page drag
 * its host window, pump pending dispatcher work, and shut down.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Threading;

using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Views {
  public class BasePage : Page, IProvideCustomContentState {

    #region プロパティ
    /// <summary>
    /// Not assigned in this class; the Loaded handler passes it to each library and dereferences it
    /// for the title, so it must have a value before Loaded.
    /// </summary>
    protected AppInfo appInfo;
    protected XmlOperatorLibrary xmlOperatorLibrary;
    protected FileOperatorLibrary fileOperatorLibrary;
    protected CommonLibrary commonLibrary;
    #endregion プロパティ

    #region コンストラクタ
    public BasePage() {
      try {
        // ページ読込イベントを設定する
        this.Loaded += BasePage_Loaded;
      }
      catch {
        MessageBox.Show(CommonConst.errStartupApplication, CommonConst.msgCaption, MessageBoxButton.OK, MessageBoxImage.Error);
      }
    }
    #endregion コンストラクタ

    #region ウィンドウ読込イベントハンドラ
    /// <summary>
    /// ウィンドウ読込
    /// </summary>
    /// <param name="sender">イベント発生クラス</param>
    /// <param name="e">イベント情報</param>
    private void BasePage_Loaded(object sender, RoutedEventArgs e) {

      try {
        // XMLオペレータライブラリー
        this.xmlOperatorLibrary = new XmlOperatorLibrary(this.appInfo);
        this.fileOperatorLibrary = new FileOperatorLibrary(this.appInfo);
        // 共通ロジックライブラリー
        this.commonLibrary = new CommonLibrary(this.appInfo, Window.GetWindow(this), CommonMethod.GetMethodName("Class.Views.BasePage"));


        // タイトルにパッケージのVersion情報を表示する
        this.WindowTitle = CommonConst.appShowName + $".NET Framework" + $"   V" + appInfo.TerminalConfigInfo.AppVersion;
        // ホストでナビゲーションエラーが発生したとき
        NavigationService.NavigationFailed += NavigationService_NavigationFailed;
        NavigationService.Navigated += NavigationService_Navigated;
      }
      catch (Exception exp) {
        // A failure before commonLibrary was built can only be shown in a plain message box; after
        // that point the library handles the exception.
        if (this.commonLibrary == null) {
          MessageBox.Show(CommonConst.errStartupApplication, CommonConst.msgCaption, MessageBoxButton.OK, MessageBoxImage.Error);
        } else {
          this.commonLibrary.ExecException(exp);
        }
      }
    }
    #endregion ウィンドウ読込イベントハンドラ

    #region NavigationService_NavigationFailed
    /// <summary>
    /// ナビゲーション失敗
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void NavigationService_NavigationFailed(object sender, NavigationFailedEventArgs e) {
			// Falls back to a fixed message box when Loaded never built commonLibrary; in both
			// cases the application is shut down afterwards.
			if (this.commonLibrary == null) {
          MessageBox.Show("ナビゲーション処理中にエラーが発生しました。", CommonConst.msgCaption, MessageBoxButton.OK, MessageBoxImage.Error);
      } else {
        this.commonLibrary.OutputLogAndMessage(CommonConst.MSG_IDC00060, OutputLogInfo.LogLevelTypes.Warning);
      }
      // アプリケーション終了する
      Shutdown();
    }
    #endregion

    #region NavigationService_Navigated
    /// <summary>
    /// ナビゲーションが成功完了
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void NavigationService_Navigated(object sender, NavigationEventArgs e) {
		}
    #endregion

    #region DragMove
    /// <summary>
    /// タイトルバーによるウィンドウのドラッグ
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void DragMove(object sender, MouseButtonEventArgs e) {
      // A Page has no DragMove of its own, so this drags the hosting window; Window.DragMove works
      // only while the left mouse button is held down.
      Window.GetWindow(this).DragMove();
    }
    #endregion DragMove

    #region GetContentState
    /// <summary>
    /// ページが遷移してしまっても値を保持する
    /// </summary>
    /// <returns></returns>
    public CustomContentState GetContentState() {
      // Navigation calls this when the page is left; BasePageContentState.Replay later puts the
      // saved DataContext back.
      return new BasePageContentState(this.DataContext);
    }
    #endregion GetContentState

    #region DoEvents
    /// <summary>
    /// Queues a Background-priority callback that ends a nested dispatcher frame, then runs that
    /// frame. Pending work of higher priority, such as input and rendering, runs first, and control
    /// returns once the callback executes.
    /// </summary>
    public void DoEvents() {
      DispatcherFrame frame = new DispatcherFrame();

      DispatcherOperationCallback callBack = new DispatcherOperationCallback(delegate (object parameter) {
        ((DispatcherFrame)parameter).Continue = false;
        return null;
      });

      Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, callBack, frame);
      Dispatcher.PushFrame(frame);
    }
    #endregion

    #region Shutdown
    /// <summary>
    /// Same two-step shutdown as the window classes: request shutdown, then kill the process.
    /// </summary>
    public void Shutdown() {
      Application.Current.Shutdown();
      Process.GetCurrentProcess().Kill();
    }
    #endregion Shutdown
  }
}
