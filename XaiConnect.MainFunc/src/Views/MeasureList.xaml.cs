/*
 * Code-behind for the measurement list page, which shows a data grid with sortable columns and
 * check-box selection, a map in an embedded browser, and menu commands that open editor, map,
 * archive, join, split and export pages. The page builds its view model once, on its first Loaded
 * event, and binds it as DataContext. On a back navigation, signalled through appInfo.AppKeyInfo,
 * it reuses that view model to reload the list and map. appInfo.AppKeyInfo is the state shared
 * between pages: IsBack, the previous page's class name and the measure keys are read and then
 * reset here. Nearly every handler only forwards to the view model or to a script function in the
 * map page, and every exception is reported through commonLibrary.ExecException.
 */
using System;
using System.ComponentModel;
using System.Net.Mime;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using Xceed.Wpf.Toolkit.Primitives;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.Common.Class.FormLibrary;
using PeltaLio.XaiConnect.Common.Class.SendMail;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;
using DataTypes = PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition.CommonEnum.DataTypes;

namespace PeltaLio.XaiConnect.MainFunc.Class.Views
{
    /// <summary>
    /// MeasureList.xaml の相互作用ロジック
    /// </summary>
    public partial class MeasureList : BasePage
    {
        /// <summary>
        /// Stays null until the first Loaded event, so every handler below depends on Page_Loaded
        /// having run.
        /// </summary>
        public MeasureListViewModel viewModel { get; set; }

        public MeasureList(AppInfo pAppInfo)
        {
            try
            {
                appInfo = pAppInfo;

                // TitleLabel has to exist before the drag handler can be attached, so
                // InitializeComponent must come first.
                InitializeComponent();
                // マウスドラッグイベント設定
                TitleLabel.MouseLeftButtonDown += new MouseButtonEventHandler(DragMove);

                // Building the view model waits until Loaded because it needs the window that
                // hosts the page, and Window.GetWindow can only find it once the page is in a
                // window.
                Loaded += Page_Loaded;

            }
            catch (Exception ex)
            {
                // The constructor reports errors through a CommonLibrary built from pAppInfo and
                // the page's window, instead of through the commonLibrary used by the other
                // handlers.
                new CommonLibrary(pAppInfo, Window.GetWindow(this), Constants.NEW_LINE + Constants.VCMN_005_METHOD).ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }

        // 画面表示時の処理
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                //砂時計カーソルに変更
                Mouse.OverrideCursor = Cursors.Wait;

                // When IsBack is set, this same page instance is shown again and keeps the view
                // model from its first load, so only the list and the map list are fetched again.
                if (appInfo.AppKeyInfo.IsBack)
                { //『戻る』
                    viewModel.GetMeasureList(true);
                    viewModel.DispMapList(false);
                } 
                else 
                {
                    // The view model receives the app state, the host window and this page, which
                    // Set_Sort_Mark later takes again to place the sort marks.
                    viewModel = new MeasureListViewModel(appInfo, Window.GetWindow(this), this);
                    DataContext = viewModel;
                    // 地図ページを開き、地図ホストをスクリプトに渡す
                    Browser.ObjectForScripting = viewModel.MapHost;
                    Browser.Navigate(new Uri(viewModel.Uri));
                }

                // The grid style and the filter are applied on a first load, and on a back
                // navigation only when the previous page was one of the five listed; returning
                // from any other page keeps the grid as it was.
                if (appInfo.AppKeyInfo.IsBack == false ||
                    appInfo.AppKeyInfo.BfrClassName.Equals(nameof(Map)) ||
                    appInfo.AppKeyInfo.BfrClassName.Equals(nameof(ReportEdit707)) ||
                    appInfo.AppKeyInfo.BfrClassName.Equals(nameof(MeasureEdit)) ||
                    appInfo.AppKeyInfo.BfrClassName.Equals(nameof(ReportEdit333)) ||
                    appInfo.AppKeyInfo.BfrClassName.Equals(nameof(MeasureEdit333)))
                {
                    //DataGridのスタイルは、他の画面からの編集では遷移直後の１メソッドのみが実行されるため、
                    //遷移直後にスタイル設定
                    CommonStyles.setMainDataGridStyle(DataGrid);

                    viewModel.RefreshFilter();
                }

                //戻るボタン用処理
                appInfo.AppKeyInfo.MeasureKey = null;
                appInfo.AppKeyInfo.MeasureKeyList = null;
                appInfo.AppKeyInfo.IsBack = false;
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
            finally
            {
                //砂時計カーソルを元に戻す
                Mouse.OverrideCursor = null;
            }
        }
        /// <summary>
        /// Each column-header handler sorts ascending by one column constant and then moves the
        /// sort mark to that column's mark element; the next five handlers differ only in the
        /// column and the mark.
        /// </summary>
        private void Label_Image(object sender, MouseButtonEventArgs e)
        {
            try
            {
                viewModel.Sort_Property(Constants.IMAGE_FILES, ListSortDirection.Ascending);
                viewModel.Set_Sort_Mark(this, SortMarkOne);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        private void Label_RegistDate(object sender, MouseButtonEventArgs e)
        {
            try
            { 
                viewModel.Sort_Property(Constants.REGIST_DATE, ListSortDirection.Ascending);
                viewModel.Set_Sort_Mark(this, SortMarkTwo);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        private void Label_JobNo(object sender, MouseButtonEventArgs e)
        {
            try
            { 
                viewModel.Sort_Property(Constants.OS_JOB_NO, ListSortDirection.Ascending);
                viewModel.Set_Sort_Mark(this, SortMarkThree);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        private void Label_JobDate(object sender, MouseButtonEventArgs e)
        {
            try
            { 
                viewModel.Sort_Property(Constants.OS_JOB_DATE, ListSortDirection.Ascending);
                viewModel.Set_Sort_Mark(this, SortMarkFour);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        private void Label_GenbaName(object sender, MouseButtonEventArgs e)
        {
            try
            {
                viewModel.Sort_Property(Constants.OS_GENBA_NAME, ListSortDirection.Ascending);
                viewModel.Set_Sort_Mark(this, SortMarkFive);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        private void Label_ReportName(object sender, MouseButtonEventArgs e)
        {
            try
            {
                viewModel.Sort_Property(Constants.OS_REPORT_NAME, ListSortDirection.Ascending);
                viewModel.Set_Sort_Mark(this, SortMarkSix);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        //一覧の全選択
        private void Chk_SelectAll(object sender, RoutedEventArgs e)
        {
            try
            {
                // Selection is held by the view model and not by the grid, since the grid's own
                // selection is cleared below.
                viewModel.SelectAll();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        //自動選択を無効化する
        private void DataGrid_SelectedCellsChanged(object sender, SelectedCellsChangedEventArgs e)
        {
            try
            {
                // Whatever cells the user clicks are unselected right away, so the grid's
                // highlight never stands in for the check-box selection.
                DataGrid.UnselectAll();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        //メニュー『全て』
        private void At_All(object sender, RoutedEventArgs e)
        {
            // This handler sets the page's own Cursor and restores the cursor it saved, while the
            // other long-running handlers set the application-wide Mouse.OverrideCursor and then
            // reset it to null.
            Cursor prevCursor = Cursor;
            try
            {
                //砂時計カーソルに変更
                Cursor = Cursors.Wait;
                viewModel.ChangeDisp();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
            finally
            {
                //砂時計カーソルを元に戻す
                Cursor = prevCursor;
            }
        }
        //地図用コマンド『＋』
        private void Btn_Plus(object sender, RoutedEventArgs e)
        {
            try
            {
                // InvokeScript calls a script function in the page loaded by Browser, looked up by
                // the name held in the constant, so it only succeeds once the map page has
                // finished loading; a failure lands in the catch below.
                Browser.InvokeScript(Constants.ADDMAARKER);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        //地図用コマンド『－』
        private void Btn_Minus(object sender, RoutedEventArgs e)
        {
            try
            {
                Browser.InvokeScript(Constants.DELETEMARKER);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        //CSV出力処理
        private void GoTo_CSVOutput(object sender, RoutedEventArgs e)
        {
            try
            {
                //CSVファイルに計測データと写真データを保存
                viewModel.SaveCsv();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        //メール送信「CSV」
        private void GoTo_Mail(object sender, RoutedEventArgs e)
        {
            try
            {
                // The page is passed so that the view model can use it while sending.
                viewModel.SendCsv(this);
            }
            catch (SmtpException ex)
            {
                commonLibrary.ExecException(ex, MessageManager.g(Constants.MCA00501_022));
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        //計測編集メニュー『計測編集』
        private void GoTo_MeasureEdit_Report_Edit(object sender, RoutedEventArgs e)
        {
            try
            {
                // Three gates must all pass before any editor opens: a record is selected, its
                // data type is defined, and CheckEditStart returns true.
                if (viewModel.CheckSelectRecord())
                {
                    DataTypes selectedDataType = viewModel.GetDataType();
                    // An Undefined data type is a silent no-op with no message, unlike the selection
                    // check above.
                    if (selectedDataType == DataTypes.Undefined)
                    {
                        //レポートフォーマット種類が未定義の場合は何もしない
                        return;
                    }

                    if (viewModel.CheckEditStart())
                    {
                        // Each defined data type maps to its own report editor; a type not in this
                        // list passes every gate and still navigates nowhere.
                        if (selectedDataType == DataTypes.Type702)
                        {
                            ReportEdit702 reportEdit702 = new ReportEdit702(appInfo);
                            //遷移実施
                            this.NavigationService.Navigate(reportEdit702);
                        }
                        else if (selectedDataType == DataTypes.Type707)
                        {
                            ReportEdit707 reportEdit707 = new ReportEdit707(appInfo);
                            //遷移実施
                            this.NavigationService.Navigate(reportEdit707);
                        }
                        else if (selectedDataType == DataTypes.Type333)
                        {
                            ReportEdit333 reportEdit333 = new ReportEdit333(appInfo);
                            //遷移実施
                            this.NavigationService.Navigate(reportEdit333);
                        }
                        else if (selectedDataType == DataTypes.Type304)
                        {
                            ReportEdit304 reportEdit304 = new ReportEdit304(appInfo);
                            //遷移実施
                            this.NavigationService.Navigate(reportEdit304);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }

        //計測編集メニュー『計測編集』
        private void GoTo_MeasureEdit_Measure(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same data-type dispatch as the report editor, but Type702 and
                // Type707 share MeasureEdit. GoToMeasureEdit decides first whether any
                // navigation happens.
                if (viewModel.GoToMeasureEdit())
                {
                    // The data type is checked only after GoToMeasureEdit returns true, so an
                    // Undefined type can only return quietly at that point.
                    DataTypes selectedDataType = viewModel.GetDataType();
                    if (selectedDataType == DataTypes.Undefined)
                    {
                        return;
                    }

                    if (selectedDataType == DataTypes.Type702)
                    {
                        MeasureEdit measureEdit = new MeasureEdit(appInfo);
                        //遷移実施
                        this.NavigationService.Navigate(measureEdit);
                    }
                    else if (selectedDataType == DataTypes.Type707)
                    {
                        MeasureEdit measureEdit = new MeasureEdit(appInfo);
                        //遷移実施
                        this.NavigationService.Navigate(measureEdit);
                    }
                    else if (selectedDataType == DataTypes.Type333)
                    {
                        MeasureEdit333 measureEdit333 = new MeasureEdit333(appInfo);
                        //遷移実施
                        this.NavigationService.Navigate(measureEdit333);
                    }
                    else if (selectedDataType == DataTypes.Type304)
                    {
                        MeasureEdit304 measureEdit304 = new MeasureEdit304(appInfo);
                        //遷移実施
                        this.NavigationService.Navigate(measureEdit304);
                    }
                }
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }

        //地図出力メニュー『地図出力』
        private void GoTo_Map(object sender, RoutedEventArgs e)
        {
            try
            {
                // The map page opens only when CheckSelectRecord passes; otherwise nothing is
                // navigated.
                if (viewModel.CheckSelectRecord())
                {
                    Map map = new Map(appInfo);
                    //遷移実施
                    this.NavigationService.Navigate(map);
                }
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        //アーカイブボタン「アーカイブへ遷移」
        private void GoTo_ArchiveMeasureList(object sender, RoutedEventArgs e)
        {
            try
            {
                //md005用選択行情報をIsBack用変数に格納
                viewModel.GoToArchive();
                Class.Views.ArchiveMeasureList commonList = new Class.Views.ArchiveMeasureList(appInfo);
                //遷移実施
                this.NavigationService.Navigate(commonList);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        //閉じる
        private void At_Back(object sender, RoutedEventArgs e)
        {
            try
            {
                NavigationService navigationSvc = this.NavigationService;

                // If there is no journal entry to go back to, the exception thrown here sends
                // control to the same catch as a failing GoBack.
                if (navigationSvc.CanGoBack)
                {
                    navigationSvc.GoBack();
                }
                else
                {
                    throw new Exception(MessageManager.g(Constants.VCMN_010_005));
                }
            }
            catch (Exception ex)
            {
                // Any failure while going back is reported with MESSAGE_ID_185 and then ends in
                // the base Shutdown, not in a return to the list.
                commonLibrary.ExecException(ex, Constants.MESSAGE_ID_185);
                
                Shutdown();
            }
        }
        //アーカイブボタン「移動」
        private void MoveArchive(object sender, RoutedEventArgs e)
        {
            try
            {
                //砂時計カーソルに変更
                Mouse.OverrideCursor = Cursors.Wait;
                // The wait cursor is application-wide, and the finally block resets it to null
                // whether the move succeeds or throws.
                viewModel.MoveArchive();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
            finally
            {
                //砂時計カーソルを元に戻す
                Mouse.OverrideCursor = null;
            }
        }
        //一覧削除ボタン「削除」
        private void DeleteSelectRecord(object sender, RoutedEventArgs e)
        {
            try
            {
                //砂時計カーソルに変更
                Mouse.OverrideCursor = Cursors.Wait;
                viewModel.DeleteSelectRecord();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
            finally
            {
                //砂時計カーソルを元に戻す
                Mouse.OverrideCursor = null;
            }
        }
        /// <summary>
        /// Unlike DeleteSelectRecord, this delete sets no wait cursor.
        /// </summary>
        private void DeleteRecord(object sender, RoutedEventArgs e)
        {
            try
            {
                viewModel.DeleteRecord();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        //--------< 編集マーカーをすべて非表示 >--------
        private void Btn_EditMarkClear(object sender, RoutedEventArgs e)
        {
            try
            {
                // Like the + and - commands, this calls a named script function on the loaded map
                // page, here to hide every edit marker.
                Browser.InvokeScript(Constants.EDITMARKERCLEAR);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        //--------< 地図上の編集マーカーを元の地点に復旧 >--------
        private void Btn_EditMarkRestore(object sender, RoutedEventArgs e)
        {
            try
            {
                Browser.InvokeScript(Constants.EDITMARKERRESTORE);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        private void GoTo_MeasureJoin(object sender, RoutedEventArgs e)
        {
            try
            {
                // Join, split and map export all pass through the same view-model check and open
                // their page only when it returns true.
                if (viewModel.CheckSelectMeasureJoinSplitExport707())
                {
                    MeasureJoin measureJoin = new MeasureJoin(appInfo);
                    //遷移実施
                    this.NavigationService.Navigate(measureJoin);
                }
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        private void GoTo_MeasureSplit(object sender, RoutedEventArgs e)
        {
            try
            {
                if (viewModel.CheckSelectMeasureJoinSplitExport707())
                {
                    MeasureSplit measureSplit = new MeasureSplit(appInfo);
                    //遷移実施
                    this.NavigationService.Navigate(measureSplit);
                }
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        private void GoTo_MapExport(object sender, RoutedEventArgs e)
        {
            try
            {
                if (viewModel.CheckSelectMeasureJoinSplitExport707())
                {
                    MapExport mapExport = new MapExport(appInfo);
                    //遷移実施
                    this.NavigationService.Navigate(mapExport);
                }
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
        //プロジェクト・レポートコンボボックス選択時にマーカー再表示を行う
        private void Refresh_Marker(object sender, ItemSelectionChangedEventArgs e)
        {
            try
            {
                // This runs on every check or uncheck in the project or report combo box, so each
                // change refreshes the markers at once.
                viewModel.Refresh();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Constants.NEW_LINE + Constants.VCMN_005_METHOD);
            }
        }
    }
}
