/*
 * A navigation window that hides the navigation UI, fixes its size and position at the top of the
 * primary screen, and cannot be closed from its title bar. The constructor sets size and position
 * and subscribes to Loaded. OnSourceInitialized clears the system-menu style on the native window,
 * which removes the close button. The Loaded handler hooks the window procedure so that a close
 * system command is marked handled. A failure in the constructor or in Loaded shows an error
 * message and ends the process through Shutdown.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Navigation;

using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Views {
  public class BaseNavigationWindow : NavigationWindow {

    #region プロパティ
    /// <summary>
    /// Win32 style index, style flag and system-command codes used by OnSourceInitialized and
    /// WndProc.
    /// </summary>
    private const int GWL_STYLE = -16;
    private const int WS_SYSMENU = 0x80000;
    private const int WM_SYSCOMMAND = 0x0112;
    private const int SC_CLOSE = 0xF060;

    [DllImport("user32.dll")]
    private static extern int GetWindowLong(IntPtr hwnd, int index);
    [DllImport("user32.dll")]
    private static extern int SetWindowLong(IntPtr hwnd, int index, int value);
    #endregion プロパティ

    #region コンストラクタ
    public BaseNavigationWindow() {
      try {
        // ナビゲーションの表示をしない
        ShowsNavigationUI = false;

        // ナビゲーションウィンドウ表示/非表示
        CommandBindings.Add(new CommandBinding(NavigationCommands.Refresh, OperateNavigator));
        // All three navigation commands go to OperateNavigator, whose body is empty.
        CommandBindings.Add(new CommandBinding(NavigationCommands.BrowseBack, OperateNavigator));
        CommandBindings.Add(new CommandBinding(NavigationCommands.BrowseForward, OperateNavigator));

        WindowStartupLocation = WindowStartupLocation.Manual;
        this.Top = 0;
        // If the screen is wide enough, the window is centred horizontally and its size is fixed
        // to the configured dimensions, for example a 1920 screen with width 1280 gives Left 320.
        // Otherwise it fills the primary screen from the left edge; Min and Max are equal either
        // way, so the size cannot change.
        if(SystemParameters.PrimaryScreenWidth >= CommonConst.windowWidth) {
          this.Left = (SystemParameters.PrimaryScreenWidth - CommonConst.windowWidth) / 2;
          this.MaxWidth = CommonConst.windowWidth;
          this.MaxHeight = CommonConst.windowHeight;
          this.MinWidth = CommonConst.windowWidth;
          this.MinHeight = CommonConst.windowHeight;
        } else {
          this.Left = 0;
          this.MaxWidth = SystemParameters.PrimaryScreenWidth;
          this.MaxHeight = SystemParameters.PrimaryScreenHeight;
          this.MinWidth = SystemParameters.PrimaryScreenWidth;
          this.MinHeight = SystemParameters.PrimaryScreenHeight;
        }

        // ウィンドウ読込イベントを設定する
        this.Loaded += BaseNavigationWindow_Loaded;
      }
      catch {
        MessageBox.Show(CommonConst.Msg_BaseNavigationWindow_BaseNavigationWindow_Catch_Message, CommonConst.msgCaption, MessageBoxButton.OK, MessageBoxImage.Error);
        Shutdown();
      }
    }
    #endregion コンストラクタ

    #region ウィンドウ読込イベントハンドラ
    /// <summary>
    /// ウィンドウ読込
    /// </summary>
    /// <param name="sender">イベント発生クラス</param>
    /// <param name="e">イベント情報</param>
    private void BaseNavigationWindow_Loaded(object sender, RoutedEventArgs e) {

      try {
        // The native handle exists only once the window is loaded, so the hook is added here;
        // every message of this window then passes through WndProc.
        var hwnd = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
        hwnd.AddHook(WndProc);

      }
      catch {
        MessageBox.Show(CommonConst.Msg_BaseNavigationWindow_BaseNavigationWindow_Catch_Message, CommonConst.msgCaption, MessageBoxButton.OK, MessageBoxImage.Error);
        Shutdown();
      }
    }
    #endregion ウィンドウ読込イベントハンドラ

    #region OperateNavigator
    void OperateNavigator(object sender, ExecutedRoutedEventArgs e) {
    }
    #endregion OperateNavigator

    #region SourceInitialized
    protected override void OnSourceInitialized(EventArgs e) {
      base.OnSourceInitialized(e);

      var hwnd = new WindowInteropHelper(this).Handle;
      // Reads the current style bits and clears only WS_SYSMENU, which drops the system menu
      // together with its close button.
      var value = GetWindowLong(hwnd, GWL_STYLE);

      // ウィンドウにある「閉じるボタン」を無効にする
      value = value & (~WS_SYSMENU);
      SetWindowLong(hwnd, GWL_STYLE, value);
    }
    #endregion SourceInitialized

    #region WndProc
    /// <summary>
    /// A WM_SYSCOMMAND carrying SC_CLOSE, for example from Alt+F4 or the system menu, is flagged
    /// handled so the window stays open; every message returns zero.
    /// </summary>
    private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled) {

      // Windowにある「×」ボタンを押した場合
      if (msg == WM_SYSCOMMAND && wParam.ToInt32() == SC_CLOSE) {
        handled = true;   // 処理済みとする
      }

      return IntPtr.Zero;
    }
    #endregion WndProc

    #region Shutdown
    /// <summary>
    /// Asks the application to shut down and then kills the current process outright.
    /// </summary>
    public void Shutdown() {
      Application.Current.Shutdown();
      Process.GetCurrentProcess().Kill();
    }
    #endregion Shutdown
  }
}
