/*
 * A base dialog window, centred on screen, hidden from the taskbar and not closable from its title
 * bar. On Loaded it builds the XML and common libraries from appInfo and hooks the window
 * procedure, where a close system command is flagged handled. OnSourceInitialized clears the
 * system-menu style, which removes the close button. Failures in Loaded are reported through
 * commonLibrary when it exists, otherwise by a message box.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;

using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using System.Windows.Interop;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Views {
  public class BaseWindow : Window {

    #region プロパティ
    /// <summary>
    /// アプリケーション制御情報
    /// </summary>
    protected AppInfo appInfo;
    /// <summary>
    /// appInfo is not set in this class, so it needs a value before Loaded, because both libraries
    /// receive it there.
    /// </summary>
    protected XmlOperatorLibrary xmlOperatorLibrary;
    protected CommonLibrary commonLibrary;

    /// <summary>
    /// Win32 codes shared by OnSourceInitialized, which edits the style, and WndProc, which filters
    /// the close command.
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
    public BaseWindow() {
      try {
        // ウィンドウの表示位置の初期化
        WindowStartupLocation = WindowStartupLocation.CenterScreen;
        ShowInTaskbar = false;
        // ウィンドウ読込イベントを設定する
        this.Loaded += BaseWindow_Loaded;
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
    private void BaseWindow_Loaded(object sender, RoutedEventArgs e) {

      try {
        // XMLオペレータライブラリー
        this.xmlOperatorLibrary = new XmlOperatorLibrary(appInfo);
        // 共通ロジックライブラリー
        this.commonLibrary = new CommonLibrary(appInfo, Window.GetWindow(this), CommonMethod.GetMethodName("Class.Views.BaseWindow"));

        // This runs after the libraries are created, so if either constructor throws, the hook is
        // never added.
        var hwnd = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
        hwnd.AddHook(WndProc);

      }
      catch (Exception exp) {
        // Without commonLibrary only a message box can report the error; otherwise the library
        // handles the exception.
        if (this.commonLibrary == null) {
          MessageBox.Show(CommonConst.errStartupApplication, CommonConst.msgCaption, MessageBoxButton.OK, MessageBoxImage.Error);
        } else {
          this.commonLibrary.ExecException(exp);
        }
      }
    }
    #endregion ウィンドウ読込イベントハンドラ

    #region DragMove
    /// <summary>
    /// タイトルバーによるウィンドウのドラッグ
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void DragMove(object sender, MouseButtonEventArgs e) {
      // Calls the parameterless Window.DragMove, which needs the left mouse button held down.
      DragMove();
    }
    #endregion DragMove

    #region SourceInitialized
    protected override void OnSourceInitialized(EventArgs e) {
      base.OnSourceInitialized(e);

      var hwnd = new WindowInteropHelper(this).Handle;
      var value = GetWindowLong(hwnd, GWL_STYLE);

      // ウィンドウにある「閉じるボタン」を無効にする
      value = value & (~WS_SYSMENU);
      // Only the WS_SYSMENU bit changes, for example a style of 0x16CF0000 becomes 0x16C70000.
      SetWindowLong(hwnd, GWL_STYLE, value);
    }
    #endregion SourceInitialized

    #region WndProc
    /// <summary>
    /// Marking a close command handled stops default processing from closing the window; all other
    /// messages pass on unchanged.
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
    /// Requests an application shutdown, then kills the current process.
    /// </summary>
    public void Shutdown() {
      Application.Current.Shutdown();
      Process.GetCurrentProcess().Kill();
    }
    #endregion Shutdown
  }
}
