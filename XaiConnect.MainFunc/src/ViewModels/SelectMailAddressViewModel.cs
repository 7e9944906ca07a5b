/*
 * Builds and runs the mail address picker. The constructor fills an observable collection of
 * MailAddressRecord rows, wraps it in a sorted CollectionViewSource for the grid, and hooks the
 * grid's container generator. Each row's IsSelect flag holds the pick: GetDataGrid toggles the
 * flag of the grid's current row, and SelectMailAddress copies the addresses of all flagged rows
 * into AppKeyInfo.MailAddressList. When the grid shows exactly one row, the status handler makes
 * it current, toggles it once and moves focus to the select button.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using PeltaLio.XaiConnect.Common.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.MainFunc.Class.Views;
using PeltaLio.XaiConnect.MainFunc.Properties;

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels {
    /// <summary>
    /// メールアドレス選択画面 ViewModelクラス
    /// </summary>
    public class SelectMailAddressViewModel : BaseViewModel {
        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public SelectMailAddressViewModel(AppInfo appInfo, Window owner, SelectMailAddress page) {
            this.appInfo = appInfo;

            frm = page;
            xmlOperatorLibrary = new XmlOperatorLibrary(this.appInfo);
            fileOperatorLibrary = new FileOperatorLibrary(this.appInfo);
            commonLib = new CommonLibrary(this.appInfo, owner, nameof(SelectMailAddress));

            dgdMailAddressList = page.AddressDataGrid;
            // The collection must exist and be set as the view source before GetMailAddressList
            // runs, because that method adds to MailAddressList and sorts through
            // MailAddressListViewSource.View.
            MailAddressList = new ObservableCollection<MailAddressRecord>();
            MailAddressListViewSource = new CollectionViewSource();
            MailAddressListViewSource.Source = MailAddressList;

            // アイテム取得
            GetMailAddressList();
            // Subscribed after loading so the handler sees the finished list; it unsubscribes
            // itself the first time it acts.
            dgdMailAddressList.ItemContainerGenerator.StatusChanged += DataGrid_StatusChanged;
        }

        #endregion

        #region プロパティ


        /// <summary>
        /// リストビュー表示用モデル
        /// </summary>
        public CollectionViewSource MailAddressListViewSource { get; set; }
        #endregion

        #region プライベート変数 / プロパティ

        private CommonLibrary commonLib;
        protected AppInfo appInfo;
        protected FileOperatorLibrary fileOperatorLibrary;
        protected XmlOperatorLibrary xmlOperatorLibrary;

        private ObservableCollection<MailAddressRecord> mailAddressList;

        /// <summary>
        /// MailAddressList
        /// </summary>
        private ObservableCollection<MailAddressRecord> MailAddressList {
            get {
                return mailAddressList;
            }
            set {
                mailAddressList = value;
                RaisePropertyChanged(nameof(MailAddressList));
            }
        }

        /// <summary>
        /// フォーム
        /// </summary>
        private SelectMailAddress frm;

        /// <summary>
        /// データグリッド
        /// </summary>
        private DataGrid dgdMailAddressList;
        #endregion

        #region メソッド(コマンド)

        /// <summary>
        /// DataGridステータス変更時のイベント
        /// </summary>
        private void DataGrid_StatusChanged(object sender, EventArgs e) {
            ItemContainerGenerator generator = (ItemContainerGenerator)sender;
            // Acts only once containers exist and the grid has exactly one item. With zero or
            // several items nothing happens, and the handler stays attached for later status
            // changes.
            if (generator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated &&
                dgdMailAddressList.Items.Count == 1) {
                dgdMailAddressList.ItemContainerGenerator.StatusChanged -= DataGrid_StatusChanged;
                dgdMailAddressList.UnselectAll();
                // Making the lone item current is what lets GetDataGrid find it, so this must come
                // before the toggle below.
                dgdMailAddressList.CurrentItem = dgdMailAddressList.Items.GetItemAt(0);

                // 選択状態切り替え
                GetDataGrid();
                frm.SelectButton.Focus();
            }
        }
        #endregion

        #region メソッド(共通)

        /// <summary>
        /// キーリストからメールアドレスリストを作成
        /// </summary>
        public void GetMailAddressList() {
            // ReportKeyList takes precedence, and MeasureKeyList is read only when ReportKeyList
            // is null. With both null the list stays empty and only the sort runs.
            if (appInfo.AppKeyInfo.ReportKeyList != null) {
                foreach (var reportKey in appInfo.AppKeyInfo.ReportKeyList) {
                    var reportInfo = xmlOperatorLibrary.LoadReportInfo(reportKey);
                    // Report keys lead to archived measurement info through each entry's Key,
                    // while the measure-key branch below loads measurement info directly; both
                    // contribute the profile's UserMailAddress.
                    foreach (var measureKey in reportInfo.MeasureKeyInfo.Keys) {
                        var measureInfo = xmlOperatorLibrary.LoadArchiveMeasureInfo(measureKey.Key);
                        //ログインユーザいるかチェック
                        if (MailAddressList.Where(xmlMailAddress => xmlMailAddress.MailAddress == measureInfo.Profile.UserMailAddress).Count() == 0) {
                            MailAddressList.Add(new MailAddressRecord {
                                MailAddress = measureInfo.Profile.UserMailAddress
                            });
                        }
                    }
                }
            } else if (appInfo.AppKeyInfo.MeasureKeyList != null) {
                foreach (var measureKey in appInfo.AppKeyInfo.MeasureKeyList) {
                    var measureInfo = xmlOperatorLibrary.LoadMeasureInfo(measureKey);
                    //ログインユーザいるかチェック
                    if (MailAddressList.Where(xmlMailAddress => xmlMailAddress.MailAddress == measureInfo.Profile.UserMailAddress).Count() ==  0){
                        MailAddressList.Add(new MailAddressRecord {
                            MailAddress = measureInfo.Profile.UserMailAddress
                        });
                    }
                }
            }
            #region Sort
            CollectionView collectionView = MailAddressListViewSource.View as CollectionView;
            // FirstOrDefault yields a default SortDescription when the view has none yet; it is
            // passed on together with the two resource property names and two ascending
            // directions.
            SortDescription sortDescription = collectionView.SortDescriptions.FirstOrDefault();
            string[] sortPropertyName = new string[] {
                    Resources.SD1001059_SortString1,
                    Resources.SD1001059_SortString2
                };
            CommonWpfUtil.SortView(collectionView, sortDescription, sortPropertyName, ListSortDirection.Ascending, ListSortDirection.Ascending);

            #endregion
        }

        /// <summary>
        /// データグリッド表示切り替え
        /// </summary>
        public void GetDataGrid() {
            MailAddressRecord dataGridRow = GetSelectRow();

            // With no current row, or none matched, every flag stays unchanged. Otherwise the flag
            // is inverted, so two calls on the same row cancel out.
            if (dataGridRow != null) {
                if (dataGridRow.IsSelect) {
                    dataGridRow.IsSelect = false;
                } else {
                    dataGridRow.IsSelect = true;
                }
            }
        }

        /// <summary>
        /// メールアドレスリスト生成
        /// </summary>
        public Boolean SelectMailAddress() {
            List<MailAddressRecord> mailAddressRecordList = GetSelectDataGridRowList();

            // With no flagged rows a message is shown and AppKeyInfo.MailAddressList is left as it
            // was.
            if (mailAddressRecordList.Count == 0) {
                MessageDispInfo messageInfo = new MessageDispInfo();
                messageInfo.MessageId = Resources.SD1001059_Msg1;
                commonLib.ShowMessage(messageInfo);
                return false;
            }
            // メールリスト取得
            appInfo.AppKeyInfo.MailAddressList = mailAddressRecordList.ConvertAll(mailAddressRecord => mailAddressRecord.MailAddress);
            return true;
        }
        #endregion

        #region 共通メソッド

        /// <summary>
        /// データグリッドから現在選択しているユーザーを取得
        /// </summary>
        private MailAddressRecord GetSelectRow() {
            List<MailAddressRecord> selectItemList = new List<MailAddressRecord>();
            //選択行判定
            if (dgdMailAddressList.CurrentItem == null || dgdMailAddressList.CurrentItem.GetType() != typeof(MailAddressRecord)) {
                return null;
            }
            //現在選択項目取得
            selectItemList = MailAddressList.Where(mailAddressRecord => mailAddressRecord.MailAddress == ((MailAddressRecord)dgdMailAddressList.CurrentItem).MailAddress).ToList();
            if (selectItemList.Count == 1) {
                return selectItemList.First();
            }
            //存在しない場合はNull返却
            return null;
        }

        /// <summary>
        /// 選択したメールアドレスリスト取得
        /// </summary>
        private List<MailAddressRecord> GetSelectDataGridRowList() {
            // 選択されたメールアドレスリスト取得
            return MailAddressList.Where(mailAddressRecord => mailAddressRecord.IsSelect).ToList();
        }
        #endregion
    }
}
