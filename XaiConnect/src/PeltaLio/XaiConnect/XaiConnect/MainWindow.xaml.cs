/*
 * Starts the main navigation window. The constructor first validates a license through the
 * registry license provider, then builds terminal settings, loads the application config and
 * creates the shared CommonLibrary. Next it checks for a second running copy, initializes the
 * window and navigates to the Top page. Any failure shows an error and calls Shutdown.
 */
using System;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using NewCL = PeltaLio.XaiConnect.CommonXaiConnect.Class;
using NewCCCIF = PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using NewCM = PeltaLio.XaiConnect.Common.Class;
using NewXCCCV = PeltaLio.XaiConnect.XaiConnect.Class.Views;
using NewCX = PeltaLio.XaiConnect.CommonXaiConnect;
using NewXCRP = PeltaLio.XaiConnect.XaiConnect.Properties;

namespace PeltaLio.XaiConnect.XaiConnect
{
	/// <summary>
	/// メインウィンドウロジック
	/// </summary>
	[Guid("F61D0EDE-5CF0-46E0-8172-C5787B7C6BAB")]
	[LicenseProvider(typeof(NewCM.RegistryLicenseProvider))]
	public partial class MainWindow : NewCX.Class.Views.BaseNavigationWindow
	{
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public MainWindow()
		{
			// 共通部品クラス
			NewCL.CommonLibrary commonLibrary = null;

			#region ライセンス認証

			try
			{
				// ライセンスを確認する
				License licence = LicenseManager.Validate(typeof(MainWindow), this);
				// The license is disposed as soon as validation succeeds; only the success or
				// failure of the check is used.
				licence.Dispose();
			}
			catch (Exception)
			{
				// ライセンスプロバイダに失敗した場合、実行しない
				MessageBox.Show(@"正しいライセンスの情報を取得できませんでした。
アプリを起動できません。", @"アプリケーションエラー", MessageBoxButton.OK, MessageBoxImage.Error);

				// Return right after Shutdown so that no setup runs once licensing has failed.
				Shutdown();
				return;
			}

			#endregion ライセンス認証

			#region 初期処理

			try
			{
				#region アプリコンフィグ

				// ターミナル設定情報をセットする
				NewCCCIF.TerminalConfigInfo terminalInfo = new NewCCCIF.TerminalConfigInfo();
				// With the default setting, RootPath is C:\ProgramData\XaiConnect, so
				// DataFolderPath becomes C:\ProgramData\XaiConnect\Data.
				terminalInfo.RootPath = NewXCRP::Settings.Default.RootPath;
				terminalInfo.AppVersion = FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileVersion;
				terminalInfo.DataFolderPath = terminalInfo.RootPath + @"\Data";
				terminalInfo.SystemFolderPath = terminalInfo.RootPath + @"\System";
				terminalInfo.TempFolderPath = terminalInfo.RootPath + @"\Temp";
				terminalInfo.HtmlFolderPath = terminalInfo.RootPath + @"\Html";
				terminalInfo.LogFolderPath = terminalInfo.RootPath + @"\Log";
				// Stamps the log name with the launch time, giving each run its own
				// yyyyMMdd_HHmmss value.
				terminalInfo.OutputLogVariableName = DateTime.Now.ToString("yyyyMMdd_HHmmss");

				// アプリケーション設定情報を読み込む
				NewCL.ConfigLibrary configLibrary = new NewCL.ConfigLibrary();

				NewCCCIF.AppInfo appInfo = configLibrary.LoadApplicationConfig(terminalInfo);

				#endregion アプリコンフィグ

				#region CommonLibrary

				// アプリケーション共通部品クラス
				commonLibrary = new NewCL.CommonLibrary(appInfo, Window.GetWindow(this), @"アプリケーションエラー");

				#endregion CommonLibrary

				#region 二重起動抑止

				// The result includes this process, so a count above one means another process has
				// the same name.
				Process[] processes = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
				if(processes.Length > 1)
				{
					// スレッド保持数をチェックする
					int tCount = 0;
					for(int i = processes.Length - 1; i >= 0; i--)
					{
						// Only processes that still have threads are counted.
						if(processes[i].Threads.Count > 0)
						{
							tCount++;
						}
					}
					if(tCount > 1)
					{
						// 二重起動の場合、終了
						NewCL.Info.MessageDispInfo messageDispInfo = new NewCL.Info.MessageDispInfo();
						messageDispInfo.MessageId = @"MAINWINDOW_DOUBLESTART_W01_1";

						commonLibrary.ShowMessage(messageDispInfo);
						Shutdown();
					}
				}

				#endregion 二重起動抑止

				// メインウィンドウ初期処理
				InitializeComponent();

				#region 画面遷移

				// トップ画面へ遷移する
				NewXCCCV.Top top = new NewXCCCV.Top(appInfo);
				NavigationService.Navigate(top);

				#endregion 画面遷移
			}
			catch(Exception ex)
			{
				// commonLibrary is still null if the failure came while building the settings or
				// loading the config, so a plain MessageBox is shown instead.
				if(commonLibrary == null)
				{
					// エラーメッセージを表示
					MessageBox.Show(@"アプリケーションの開始中にエラーが発生しました。", @"アプリケーションエラー", MessageBoxButton.OK, MessageBoxImage.Error);
				}
				else
				{
					// エラーメッセージを表示
					commonLibrary.ExecException(ex);
				}

				// アプリケーションを終了
				Shutdown();
				return;
			}

			#endregion 初期処理
		}
	}
}
