/*
 * Lists the stored profile entries in a grid and lets the user delete the selected one either
 * locally or from the server and then locally. The Loaded handler creates the view model, makes it
 * the DataContext, creates the shared message object and fills the grid through
 * RefreshProfileInfoDataGrid. That method replaces the profileInfoList field with a fresh
 * collection and binds the grid to it. The delete handlers index that same field with the grid's
 * SelectedIndex, so the field and the grid's rows must always come from the same refresh.
 * Exceptions go to ExecException, and closing navigates back or shuts the application down.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Navigation;
using PeltaLio.XaiConnect.SubFunc.Class.ViewModels;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;

namespace PeltaLio.XaiConnect.SubFunc.Class.Views
{

    /// <summary>
    /// 器番登録削除クラス
    /// </summary>
    public partial class DeleteProfile : BasePage
    {
        #region メンバー変数

        /// <summary>
        /// 器番登録削除ViewModel
        /// </summary>
        DeleteProfileViewModel deleteProfileViewModel;

        /// <summary>
        /// 器番情報一覧表示項目
        /// </summary>
        ObservableCollection<ProfileInfo> profileInfoList;

        /// <summary>
        /// メッセージ表示情報
        /// </summary>
        MessageDispInfo messageDispInfo;

        #endregion

        #region プロパティ

        /// <summary>
        /// 器番登録削除ViewModelプロパティ
        /// </summary>
        public DeleteProfileViewModel viewModel
        {
            get { return deleteProfileViewModel; }
            set { deleteProfileViewModel = value; }
        }


        #endregion

        #region コンストラクタ
        /// <summary>
        /// 器番登録削除クラスコンストラクタ
        /// </summary>
        /// <param name="pAppInfo">アプリケーション情報</param>
        public DeleteProfile(AppInfo pAppInfo)
        {
            // The catch builds its own CommonLibrary from pAppInfo instead of using the inherited
            // commonLibrary that the other handlers use. Window.GetWindow can return null here,
            // because the page is not yet hosted in a window.
            try
            {
                //アプリケーション情報
                this.appInfo = pAppInfo;

                // InitializeComponent creates the named elements, so it must run before Label1 is
                // referenced below.
                InitializeComponent();

                //タイトル部バインド
                this.Label1.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(DragMove);

                // The rest of the setup waits for Loaded because the view model is given
                // Window.GetWindow(this), which only finds the host window once the page is in it.
                this.Loaded += new RoutedEventHandler(DeleteProfile_Loaded);
            }
            catch (Exception ex)
            {
                CommonLibrary common = new CommonLibrary(pAppInfo, Window.GetWindow(this), Resource1.s038);
                common.ExecException(ex, Resource1.s038);
            }
        }
        #endregion

        #region イベント

        /// <summary>
        /// 器番登録削除クラス　ロードイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void DeleteProfile_Loaded(object sender, RoutedEventArgs e)
        {
            // The message object and the grid contents are created only here, so the button
            // handlers rely on Loaded having completed.
            try
            {
                // ViewModelの生成
                viewModel = new DeleteProfileViewModel(appInfo, Window.GetWindow(this));

                //バインド
                this.DataContext = viewModel;

                //メッセージ表示情報の生成
                messageDispInfo = new MessageDispInfo();

                //器番情報リスト更新表示
                RefreshProfileInfoDataGrid();
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Resource1.s038);
            }
        }

        /// <summary>
        /// 器番登録削除クラス　器番情報一覧　行イベント（KeyUp、MouseDoubleClick、PreviewMouseLeftButtonUp）
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void PreviewDataGrid_MouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 器番登録削除クラス　ローカル削除　クリックイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void Btn_Local_Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // 未選択の場合はワーニング、選択していれば削除の確認
                if (this.dgProfileInfoList.SelectedIndex == -1)
                {
                    // A SelectedIndex of -1 means no row is selected, so the handler warns and
                    // stops before it indexes profileInfoList.
                    messageDispInfo.MessageId = Resource1.s020;
                    commonLibrary.ShowMessage(messageDispInfo);
                    return;
                }

                // 確認メッセージ
                messageDispInfo.MessageId = Resource1.s054;
                // Only Cancel aborts; any other result from the confirmation goes on to take the
                // selected entry from the field list at the grid's index.
                if (commonLibrary.ShowMessage(messageDispInfo) == CommonEnum.FrmResults.Cancel)
                {
                    return;
                }
                
                // 選択した情報を取得
                ProfileInfo profileInfo = profileInfoList[this.dgProfileInfoList.SelectedIndex];

                // ローカルから器番情報を削除
                viewModel.DeleteLocalDetectorInfo(profileInfo);

                //器番情報リスト更新表示
                RefreshProfileInfoDataGrid();

                //ローカル削除正常終了
                messageDispInfo.MessageId = Resource1.s022;
                // The list is reloaded before this message, so the grid already shows the
                // remaining entries when it appears.
                commonLibrary.ShowMessage(messageDispInfo);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Resource1.s038);
            }
        }

        /// <summary>
        /// 器番登録削除クラス　サーバー削除　クリックイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void Btn_Local_Server_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // 未選択の場合はワーニング、選択していれば削除の確認
                if (this.dgProfileInfoList.SelectedIndex == -1)
                {
                    messageDispInfo.MessageId = Resource1.s020;
                    commonLibrary.ShowMessage(messageDispInfo);
                    return;
                }
                // 確認メッセージ
                messageDispInfo.MessageId = Resource1.s057;
                // The server path asks for two confirmations in a row, and cancelling either one
                // leaves both the server and the local data untouched.
                if (commonLibrary.ShowMessage(messageDispInfo) == CommonEnum.FrmResults.Cancel)
                {
                    return;
                }

                // 確認メッセージ２（サーバー削除確認）
                messageDispInfo.MessageId = Resource1.s055;
                if (commonLibrary.ShowMessage(messageDispInfo) == CommonEnum.FrmResults.Cancel)
                {
                    return;
                }
                
                // 選択した情報を取得
                ProfileInfo profileInfo = (ProfileInfo)profileInfoList[this.dgProfileInfoList.SelectedIndex];

                // サーバー側情報削除
                bool isSuccess = viewModel.DeleteServerDetectorInfo(profileInfo);

                // If the server delete reports failure, the local entry is kept, the grid is not
                // refreshed and no message is shown here. The local delete therefore only follows
                // a successful server delete.
                if (isSuccess == false)
                {
                    // サーバー削除失敗時は処理終了
                    return;
                }

                // ローカルから器番情報を削除
                viewModel.DeleteLocalDetectorInfo(profileInfo);

                //器番情報リスト更新表示
                RefreshProfileInfoDataGrid();

                //ローカル及びサーバー削除正常終了
                messageDispInfo.MessageId = Resource1.s022;
                // Server deletion ends with the same completion message ID as local deletion.
                commonLibrary.ShowMessage(messageDispInfo);
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Resource1.s038);
            }
        }

        /// <summary>
        /// 器番登録削除クラス　閉じるボタン　クリックイベント
        /// </summary>
        /// <param name="sender">イベント発生オブジェクト</param>
        /// <param name="e">イベント引数</param>
        private void Btn_Close_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // 前画面に戻る
                NavigationService nav = this.NavigationService;
                // When there is no back history, the throw below is caught, reported with
                // ExecException and followed by Shutdown, so closing the page then ends the
                // application.
                if (nav.CanGoBack)
                {
                    nav.GoBack();
                }
                else
                {
                    throw new Exception(Resource1.s001);
                }
            }
            catch (Exception ex)
            {
                commonLibrary.ExecException(ex, Resource1.s039);
                this.Shutdown();
            }
        }

        #endregion

        #region プライベートメソッド

        /// <summary>
        /// 器番情報リスト更新表示
        /// </summary>
        private void RefreshProfileInfoDataGrid()
        {
            // 器番情報一覧に表示する情報を取得
            List<ProfileInfo> profileInfoList = xmlOperatorLibrary.LoadProfileInfoList();
            // A null list returns early and leaves the field and the grid unchanged. After a
            // deletion the grid then keeps showing its previous rows.
            if (profileInfoList == null)
            {
                return;
            }
            // The local variable shadows the field, so the qualifier is needed here. The grid and
            // the delete handlers both read this new collection.
            this.profileInfoList = new ObservableCollection<ProfileInfo>(profileInfoList);

            // The style and the resize setting are reapplied on every refresh, not only on the
            // first load.
            CommonStyles.setRgistComPortGridStyle(this.dgProfileInfoList, true);
            this.dgProfileInfoList.CanUserResizeColumns = true;

            // 器番情報一覧に器番情報リストをバインド
            this.dgProfileInfoList.DataContext = this.profileInfoList;

            // 器番情報一覧に器番情報存在すれば1行目を選択
            if (this.profileInfoList.Count > 0)
            {
                // After each refresh the first row is selected, so a deletion can be repeated
                // without clicking a row, and the selection does not stay on the deleted row's
                // neighbour. An empty list leaves SelectedIndex at -1, which the delete handlers
                // treat as no selection.
                this.dgProfileInfoList.SelectedIndex = 0;
            }
        }
        #endregion

    }
}
