/*
 * Code-behind for a WPF report editing page bound to a ReportEdit333ViewModel; it wires dragging
 * on the title label and hands each button and picture click to the view model. The view model
 * does not exist until the Loaded event, so every handler that uses it assumes Loaded has run.
 * After a true result from delete, archive or back, the page stores IsBack and its class name in
 * the shared AppInfo key info and calls GoBack. The comment dialog exchanges text through the same
 * key info, and handler exceptions are sent to commonLibrary.ExecException.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Item;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;

namespace PeltaLio.XaiConnect.MainFunc.Class.Views;

/// <summary>
/// ReportEdit333.xaml の相互作用ロジック
/// </summary>
public partial class ReportEdit333 : BasePage
{
    /// <summary>
    /// Null between construction and ReportEdit333_Loaded; any handler that runs in that window
    /// fails with NullReferenceException and lands in its own catch block.
    /// </summary>
    public ReportEdit333ViewModel viewModel { get; set; }
    public ObservableCollection<MeasureRecord> recordList { get; set; }

    public ReportEdit333(AppInfo pAppInfo)
    {
        try
        {
            appInfo = pAppInfo;
            InitializeComponent();

            titleLabel.MouseLeftButtonDown += DragMove;
            // Deferring setup to Loaded lets Window.GetWindow(this) return the hosting window that
            // the view model is given as its owner.
            Loaded += ReportEdit333_Loaded;
        }
        catch (Exception e)
        {
            // Construction failures use a CommonLibrary made from the constructor argument; since
            // the page is not yet attached, Window.GetWindow(this) yields null here.
            new CommonLibrary(pAppInfo, Window.GetWindow(this), new Message().GetSystemErrorMessage()).ExecException(e,new Message().GetSystemErrorMessage());
        }
    }

    /// <summary>
    ///     起動時の処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void ReportEdit333_Loaded(object sender, RoutedEventArgs e)
    {
        try
        {
            // Every Loaded creates a fresh view model, so showing the page again discards the
            // previous instance and its state.
            viewModel = new ReportEdit333ViewModel(appInfo, Window.GetWindow(this), this);
            DataContext = viewModel;

            CommonStyles.setMainDataGridStyle(recordGrid);
        }
        catch (Exception ex)
        {
            commonLibrary.ExecException(ex, new Message().GetSystemErrorMessage());
        }
    }

    /// <summary>
    ///     PDF保存ボタンクリック時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BtnSavePdfClick(object sender, RoutedEventArgs e)
    {
        try
        {
            viewModel.SavePdf();
        }
        catch (Exception ex)
        {
            commonLibrary.ExecException(ex, new Message().GetSystemErrorMessage());
        }
    }

    /// <summary>
    ///     保存ボタンクリック時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnSave_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            viewModel.SaveReport();
        }
        catch (Exception ex)
        {
            commonLibrary.ExecException(ex, new Message().GetSystemErrorMessage());
        }
    }

    /// <summary>
    ///     削除ボタンクリック時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BtnDeleteReportClick(object sender, RoutedEventArgs e)
    {
        try
        {
            // DeleteReport gates navigation: true leaves the page, false keeps it open.
            if (viewModel.DeleteReport())
            {
                var ns = NavigationService;
                // Without a previous journal entry, the exception thrown below is caught by this
                // handler and handed to ExecException with the system error message.
                if (ns.CanGoBack)
                {
                    // These are set before GoBack so the shared AppKeyInfo already holds them when
                    // the earlier page appears; BfrClassName is "ReportEdit333".
                    appInfo.AppKeyInfo.IsBack = true;
                    appInfo.AppKeyInfo.BfrClassName = GetType().Name;

                    ns.GoBack();
                }
                else
                {
                    throw new Exception(new Message().GetPreviousBack());
                }
            }
        }
        catch (Exception ex)
        {
            commonLibrary.ExecException(ex, new Message().GetSystemErrorMessage());
        }
    }

    /// <summary>
    ///     保管庫へ移動ボタンクリック時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BtnReportArchiveClick(object sender, RoutedEventArgs e)
    {
        try
        {
            // Only a true result from MoveArchive leads back to the previous page; otherwise
            // nothing changes.
            if (viewModel.MoveArchive())
            {
                var ns = NavigationService;
                if (ns.CanGoBack)
                {
                    appInfo.AppKeyInfo.IsBack = true;
                    appInfo.AppKeyInfo.BfrClassName = GetType().Name;

                    ns.GoBack();
                }
                else
                {
                    throw new Exception(new Message().GetPreviousBack());
                }
            }
        }
        catch (Exception ex)
        {
            commonLibrary.ExecException(ex, new Message().GetSystemErrorMessage());
        }
    }

    /// <summary>
    ///     戻るボタンクリック時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BtnBackClick(object sender, RoutedEventArgs e)
    {
        try
        {
            // A false result from GoToBack keeps the user on this page.
            if (viewModel.GoToBack())
            {
                var ns = NavigationService;
                if (ns.CanGoBack)
                {
                    appInfo.AppKeyInfo.IsBack = true;
                    appInfo.AppKeyInfo.BfrClassName = GetType().Name;

                    ns.GoBack();
                }
                else
                {
                    throw new Exception(new Message().GetPreviousBack());
                }
            }
        }
        catch (Exception ex)
        {
            // Here, unlike elsewhere, a failure, including the missing-history case thrown above,
            // is reported with the browser error message and the application is then ended through
            // Shutdown.
            commonLibrary.ExecException(ex, new Message().GetBrowserError());
            Shutdown();
        }
    }

    /// <summary>
    ///     記事クリック時の処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnComment_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // CommentEdit receives only appInfo, so AppKeyInfo.Comment is the channel: filled from
            // Comment2 now and copied back once the dialog closes.
            appInfo.AppKeyInfo.Comment = viewModel.Comment2;
            Window window = new CommentEdit(appInfo)
            {
                Owner = Window.GetWindow(this)
            };
            // ShowDialog blocks until the dialog closes; the following line then overwrites
            // Comment2 with AppKeyInfo.Comment whatever way the dialog ended.
            window.ShowDialog();
            viewModel.Comment2 = appInfo.AppKeyInfo.Comment;
        }
        catch (Exception ex)
        {
            commonLibrary.ExecException(ex, new Message().GetSystemErrorMessage());
        }
    }

    /// <summary>
    ///     位置図画像クリック時の処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        try
        {
            // Slots 1, 2 and 3 go with pictureBorder1, pictureBorder2 and pictureBorder3 in the
            // three picture handlers, and each number has to stay paired with its border.
            viewModel.GoToPictureEdit(1, pictureBorder1, this);
        }
        catch (Exception ex)
        {
            commonLibrary.ExecException(ex, new Message().GetSystemErrorMessage());
        }
    }

    /// <summary>
    ///     記録写真1画像クリック時の処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Border_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
    {
        try
        {
            viewModel.GoToPictureEdit(2, pictureBorder2, this);
        }
        catch (Exception ex)
        {
            commonLibrary.ExecException(ex, new Message().GetSystemErrorMessage());
        }
    }

    /// <summary>
    ///     記録写真2画像クリック時の処理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Border_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
    {
        try
        {
            viewModel.GoToPictureEdit(3, pictureBorder3, this);
        }
        catch (Exception ex)
        {
            commonLibrary.ExecException(ex, new Message().GetSystemErrorMessage());
        }
    }

    /// <summary>
    ///     測定データ消去ボタンクリック時
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BtnReleaseMeasure_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            viewModel.ReleaseMeasure();
        }
        catch (Exception ex)
        {
            commonLibrary.ExecException(ex, new Message().GetSystemErrorMessage());
        }
    }

    /// <summary>
    ///     データグリッドクリック時イベント
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void DataGridStyle_Click(object sender, RoutedEventArgs e)
    {
    }

    /// <summary>
    ///     「recordGrid」についてセルが選択された場合
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void recordGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
    {
        try
        {
            // Removing any selection as soon as it is made keeps the grid read-only for the user;
            // UnselectAll triggers SelectedCellsChanged once more, and that nested call has
            // nothing left to unselect.
            recordGrid.UnselectAll();
        }
        catch (Exception ex)
        {
            commonLibrary.ExecException(ex, new Message().GetSystemErrorMessage());
        }
    }
}
