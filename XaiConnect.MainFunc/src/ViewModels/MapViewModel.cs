/*
 * Backs a map page: it loads the result for each measurement key, keeps those of one detector type
 * that have at least one recorded position, and turns them into marker, line, alarm-line and flag
 * strings for an HTML map shown in a WebBrowser. The constructor stores the page's browser and
 * status label, sets the default size and mode on a MeasureMapHost, subscribes to its property
 * changes, fills the record list, exports the map HTML files and then calls DispMapList, which
 * reads that list. Changing StrSelectKey on the host refreshes the detail fields for the matching
 * record. GoToMeasureEdit makes the chosen result the application's current measurement. The Popup
 * flag decides whether a script call shows or hides flag info in the loaded browser document.
 */
using App.MeasureCharts;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.MainFunc.Class.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels
{
    public class MapViewModel : BaseViewModel
    {
        public bool Popup
        {
            get { return popup; }
            // Setting Popup pushes the new state to the browser straight away through AddFlagInfo,
            // which does nothing while the browser has no document.
            set { popup = value; RaisePropertyChanged(nameof(Popup)); AddFlagInfo(); }
        }

        private bool popup;

        public MeasureMapHost MapHost
        {
            get;
            private set;
        }

        public string Uri
        {
            get;
            private set;
        }


        protected AppInfo appInfo;
        protected XmlOperatorLibrary xmlOperatorLibrary;
        protected FileOperatorLibrary fileOperatorLibrary;
        private CommonLibrary commonLib;
        private WebBrowser wbMap;
        private Label lblMsg;


        /// <summary>
        /// The page's MapBrowser and StatusLabel are kept so that DispMapList can switch their
        /// visibility and AddFlagInfo can run scripts in the browser.
        /// </summary>
        public MapViewModel(AppInfo appInfo, Window owner, Map page)
        {
            this.appInfo = appInfo;
            this.xmlOperatorLibrary = new XmlOperatorLibrary(this.appInfo);
            this.fileOperatorLibrary = new FileOperatorLibrary(this.appInfo);

            this.commonLib = new CommonLibrary(this.appInfo, owner, LogType.All);

            // 地図情報を取得するのに使用するので格納しておく
            this.wbMap = page.MapBrowser;
            this.lblMsg = page.StatusLabel;

            // ビュー情報管理クラスの初期化
            MapHost = new MeasureMapHost();

            // 地図の表示サイズ：「中」をデフォルト選択値にする。
            MapHost.MapSize = CommonEnum.MapSize.Normal.GetHashCode();
            // 地図の表示モード：「測定結果一覧選択」をデフォルト選択値にする。
            MapHost.MapSelectMode = CommonEnum.MapSelectMode.Complex.GetHashCode();

            // The collection must exist before GetMeasureList runs, because that method clears and
            // refills it rather than creating it.
            MapHost.MeasureRecords = new ObservableCollection<MeasureRecord>();

            // MapHost変更イベントを追加
            MapHost.PropertyChanged += MapHostPropertyChanged;

            // 測定リストの表示エラーの判定
            GetMeasureList(false);

            // 地図表示用のファイルを出力する
            MapFileExporter.ExportMapFiles(this.appInfo.TerminalConfigInfo.HtmlFolderPath, FileConst.InitFileName);
            // Uri is the path of the init file that was just exported into the configured HTML
            // folder.
            Uri = Path.Combine(this.appInfo.TerminalConfigInfo.HtmlFolderPath, FileConst.InitFileName);
            DispMapList();// FlagList作成のため
        }

        /// <summary>
        /// 測定リストを作成する
        /// </summary>
        public void GetMeasureList(bool isSetSelect = false)
        {
            // (念のため)リストをクリアしておく。
            MapHost.MeasureRecords.Clear();

            // 読み込んだMeasureInfoを格納しておく
            List<MeasureInfo> allMeasureInfo = new List<MeasureInfo>();

            // 測定結果を一つずつ読み込む
            foreach (string measureKey in appInfo.AppKeyInfo.MeasureKeyList)
            {
                // Results are loaded in the order of MeasureKeyList, so the record Ids given below
                // follow that order.
                MeasureInfo measureInfo = this.xmlOperatorLibrary.LoadMeasureInfo(measureKey);
                allMeasureInfo.Add(measureInfo);
            }

            bool IsDspReadError = false;

            // Only results that are actually added are numbered. With keys A of another detector
            // type, then B and C both qualifying, B gets Id 1 and C gets Id 2.
            int Id = 0; // ビューソース上のIDだと新規追加に再描画が発生するので、ここで別途採番する

            for (int i = 0; i < allMeasureInfo.Count; i++)
            {
                MeasureRecord measureRecord = new MeasureRecord(appInfo, false);
                MeasureInfo measureInfo = allMeasureInfo[i];

                // Excelsiorの測定結果のみ地図に表示する。
                if (measureInfo.Profile.DetectorType == CommonEnum.DataTypes.Type707.GetHashCode())
                {
                    // 位置情報を持つデータがある測定結果のみ対象とする。
                    bool existStartEnd = false;

                    for (int j = 0; j < measureInfo.MData707.DataRecords.Count; j++)
                    {
                        // A result counts as having positions as soon as one data record has a
                        // non-zero latitude and longitude. A result with no such record is never added.
                        if (measureInfo.MData707.DataRecords[j].Latitude != 0.0 && measureInfo.MData707.DataRecords[j].Longitude != 0.0)
                        {
                            existStartEnd = true;
                            break;
                        }
                    }

                    if (existStartEnd)
                    {
                        MapFileExporter exporter = new MapFileExporter();
                        // A failed load only sets the error flag. The record is still numbered and
                        // added in the block below.
                        if (!exporter.TryLoadRecord(measureInfo, ref measureRecord)) { IsDspReadError = true; }

                        {
                            // The Ids start at 1. MapHostStrSelectKeyChanged uses them as the
                            // position in the "Id/total" text.
                            measureRecord.Id = Id + 1;
                            Id++;

                            // 選択中の測定のみ選択状態にする
                            if ((!string.IsNullOrEmpty(appInfo.AppKeyInfo.MeasureKey)) && appInfo.AppKeyInfo.MeasureKey == measureRecord.MeasureKey)
                            {
                                measureRecord.IsSelect = true;
                            }
                            else
                            {
                                measureRecord.IsSelect = false;
                            }

                            MapHost.MeasureRecords.Add(measureRecord);
                        }
                    }
                }
            }

            // One message is shown after the loop, however many results failed to load.
            if (IsDspReadError)
            {
                var message = new MessageDispInfo();
                message.MessageId = MessageId.DataReadError;
                this.commonLib.ShowMessage(message);
            }
        }


        /// <summary>
        /// 地図を表示する（地図用のHTMLファイルにレコードを渡す）
        /// </summary>
        public void DispMapList()
        {
            // validateSelection returns true for every record, so every listed record is passed on
            // to be drawn.
            var drawnMeasures = MapHost.MeasureRecords.Where((item) => validateSelection(item)).ToList();  // 地図用のマーカー等に変換される.

            // 各種変換用変数
            StringBuilder sMakers = new StringBuilder();
            StringBuilder sAlarmLine = new StringBuilder();
            StringBuilder sLine = new StringBuilder();
            StringBuilder sFlag = new StringBuilder();
            MapFileExporter exporter = new MapFileExporter();
            // BuildGpsOutputs fills the four builders. Each one is then turned into one of the
            // host's map data strings.
            exporter.BuildGpsOutputs(new ObservableCollection<MeasureRecord>(drawnMeasures), sMakers, sAlarmLine, sLine, sFlag);

            // 地図詳細データを取得
            MapHost.MakerList = CommonXaiConnectUtil.GetMapDataString(sMakers);
            MapHost.LineList = CommonXaiConnectUtil.GetMapDataString(sLine);
            MapHost.AlarmLineList = CommonXaiConnectUtil.GetMapDataString(sAlarmLine);
            MapHost.FlagList = CommonXaiConnectUtil.GetMapDataString(sFlag);

            // The flag list is not part of this check. If only flags exist, the browser is hidden
            // and the status label is shown.
            if (MapHost.MakerList.Length == 0 && MapHost.LineList.Length == 0 && MapHost.AlarmLineList.Length == 0)
            {
                // 位置情報データがない場合はメッセージを表示する
                this.wbMap.Visibility = Visibility.Hidden;
                this.lblMsg.Visibility = Visibility.Visible;
            }
            else
            {
                this.wbMap.Visibility = Visibility.Visible;
                this.lblMsg.Visibility = Visibility.Hidden;
            }

            // The popup state is applied again after the map data changes, so that flag info
            // matches Popup.
            AddFlagInfo();


        }

        /// <summary>
        /// 選択更新
        /// </summary>
        /// <param name="sender">MapHost</param>
        /// <param name="e"></param>
        void MapHostPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The handler is attached only to MapHost, so sender is always that host.
            var host = (MeasureMapHost)sender;
            switch (e.PropertyName)
            {
                // Only StrSelectKey changes are acted on. Changes to any other host property are
                // ignored.
                case nameof(MapHost.StrSelectKey):
                    MapHostStrSelectKeyChanged(host.StrSelectKey);
                    break;
            }
        }


        private void AddFlagInfo()
        {
            // Document is null until the browser has loaded a page. Until then, the script call is
            // skipped and the popup state is not applied.
            if (this.wbMap.Document != null)
            {
                if (Popup)
                {
                    wbMap.InvokeScript(FlagInfo.Show);
                }
                else
                {
                    wbMap.InvokeScript(FlagInfo.Hide);
                }
            }
        }

        /// <summary>
        /// フラグアイコンクリック操作の登録
        /// </summary>
        public bool GoToMeasureEdit()
        {
            //パラメータチェック
            var record = FindByKey(MapHost.StrSelectKey);
            // FindByKey also returns null when two or more records share the key. In that case the
            // select-measure message is shown as well.
            if (record == null)  // 選択中のデータやハイライト表示しているものではない場合はスキップ
            {
                var message = new MessageDispInfo();
                message.MessageId = MessageId.SelectMeasure;
                this.commonLib.ShowMessage(message);

                return false;
            }

            // 表示中の測定データがあるか確認する
            var targetKey = record.MeasureKey;

            foreach (MeasureRecord item in MapHost.MeasureRecords)
            {
                // Every record whose key matches is selected and all others are deselected, so
                // duplicates of the key all end up selected.
                if (item.MeasureKey == targetKey) // 一致するものを全てTrueにする。(設計どおり。)
                {
                    item.IsSelect = true;
                }
                else
                {
                    item.IsSelect = false;
                }
            }

            // The key is written to the shared AppKeyInfo. The next GetMeasureList call uses it to
            // preselect the matching record.
            appInfo.AppKeyInfo.MeasureKey = targetKey;

            return true;
        }

        /// <summary>
        /// 地図に描画するかを返却（常に描画する）
        /// </summary>
        /// <param name="record"></param>
        /// <returns></returns>
        private bool validateSelection(MeasureRecord record)
        {
            return true;
        }

        /// <summary>
        /// 画面リフレッシュ
        /// </summary>
        private void RefreshScreen()
        {
            // Each link of the chain is checked, so the view is refreshed only once the view
            // source and its view exist. The map is then redrawn from the current records.
            if (this.MapHost != null && this.MapHost.MeasureListViewSource != null && this.MapHost.MeasureListViewSource.View != null)
            {
                this.MapHost.MeasureListViewSource.View.Refresh();
            }
            if (this.MapHost != null && this.MapHost.MeasureRecords != null)
            {
                DispMapList();
            }
        }
        /// <summary>
        /// 選択データに合わせた情報の更新
        /// </summary>
        /// <param name="key"></param>
        private void MapHostStrSelectKeyChanged(string  key)
        {
            var selectedRecord = FindByKey(key);
            if (selectedRecord != null)
            {
                // The detail fields are copied from the single record that matches the key.
                MapHost.Date = selectedRecord.MeasureStartDate;
                MapHost.UserName = selectedRecord.UserName;
                MapHost.StrDetectorModelName = selectedRecord.StrDetectorModelName;
                MapHost.StrDataKind = selectedRecord.StrDataKind;
                MapHost.SerialNo = selectedRecord.SerialNo;

                // For example, the record with Id 3 in a list of 5 records shows "3/5".
                MapHost.Count = selectedRecord.Id.ToString() + "/" + MapHost.MeasureRecords.Count;
            }
            else
            {
                // When the key has no unique match, the fields are cleared to empty strings
                // instead of keeping the previous record's values.
                MapHost.Date = "";
                MapHost.UserName = "";
                MapHost.StrDetectorModelName = "";
                MapHost.StrDataKind = "";
                MapHost.SerialNo = "";

                MapHost.Count = "";
            }
            AddFlagInfo();

        }

        /// <summary>
        /// MeasureKeyで検索
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        private MeasureRecord FindByKey(string key)
        {
            // A record is returned only when exactly one record has the key. Zero matches or
            // several matches both give null.
            var record = MapHost.MeasureRecords.Where(item => item.MeasureKey == key).ToList();
            if (record.Count == 1)
            {
                return record.First();
            }
            return null;
        }

    }
}
