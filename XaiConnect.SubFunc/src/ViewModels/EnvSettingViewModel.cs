/*
 * A view model that edits the named stamps held in appInfo.EnvSettingInfo.Stamps. The Stamps combo
 * mirrors the stored names, sorted. ChangeStamp copies the chosen stamp's name and eight imprint
 * strings into the bindable properties. AddStamp, EditStamp and DelStamp write those properties
 * back to the shared list, or remove an entry, and then rebuild the combo through ChangeCombo.
 * CheckSameStampName and CheckStampLength are separate checks that these methods do not call
 * themselves, so a caller must run them before adding or editing. Every property setter raises
 * PropertyChanged with its own name, so bound controls refresh on each assignment.
 */
namespace PeltaLio.XaiConnect.SubFunc.Class.ViewModels {
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Info;
    using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
    using PeltaLio.XaiConnect.SubFunc.Class.Info;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Collections.ObjectModel;
    using System.Windows;

    /// <summary>
    /// スタンプ設定画面ViewModel
    /// </summary>
    public class EnvSettingViewModel : BaseViewModel {
        /// <summary>
        /// Shared application state; the methods below change its EnvSettingInfo.Stamps list in
        /// memory only, and nothing here writes it to storage.
        /// </summary>
        protected AppInfo appInfo;

        //メッセージダイアログ用ViewModel
        private MessageDispInfo msgDispInfo;

        /// <summary>
        /// スタンプリストメンバ
        /// </summary>
        private ObservableCollection<ComboItemInfo> stamps;

        /// <summary>
        /// スタンプリストのカレントメンバ
        /// </summary>
        private string selectedStamp;
        /// <summary>
        /// スタンプ名
        /// </summary>
        private string stampName;
        /// <summary>
        /// 押印
        /// </summary>
        private string stamp01;
        private string stamp02;
        private string stamp03;
        private string stamp04;
        private string stamp05;
        private string stamp06;
        private string stamp07;
        private string stamp08;

        /// <summary>
        /// スタンプリスト
        /// </summary>
        public ObservableCollection<ComboItemInfo> Stamps {
            get {
                return this.stamps;
            }
            set {
                this.stamps = value;
                this.RaisePropertyChanged("Stamps");
            }
        }

        /// <summary>
        /// スタンプリストのカレントメンバ
        /// </summary>
        public string SelectedStamp {
            get {
                return this.selectedStamp;
            }
            set {
                this.selectedStamp = value;
                this.RaisePropertyChanged("SelectedStamp");
            }
        }

        /// <summary>
        /// スタンプ名
        /// </summary>
        public string StampName {
            get {
                return this.stampName;
            }
            set {
                this.stampName = value;
                this.RaisePropertyChanged("StampName");
            }
        }

        /// <summary>
        /// 押印
        /// </summary>
        public string Stamp01 {
            get {
                return this.stamp01;
            }
            set {
                this.stamp01 = value;
                this.RaisePropertyChanged("Stamp01");
            }
        }
        public string Stamp02 {
            get {
                return this.stamp02;
            }
            set {
                this.stamp02 = value;
                this.RaisePropertyChanged("Stamp02");
            }
        }
        public string Stamp03 {
            get {
                return this.stamp03;
            }
            set {
                this.stamp03 = value;
                this.RaisePropertyChanged("Stamp03");
            }
        }
        public string Stamp04 {
            get {
                return this.stamp04;
            }
            set {
                this.stamp04 = value;
                this.RaisePropertyChanged("Stamp04");
            }
        }
        public string Stamp05 {
            get {
                return this.stamp05;
            }
            set {
                this.stamp05 = value;
                this.RaisePropertyChanged("Stamp05");
            }
        }
        public string Stamp06 {
            get {
                return this.stamp06;
            }
            set {
                this.stamp06 = value;
                this.RaisePropertyChanged("Stamp06");
            }
        }
        public string Stamp07 {
            get {
                return this.stamp07;
            }
            set {
                this.stamp07 = value;
                this.RaisePropertyChanged("Stamp07");
            }
        }
        public string Stamp08 {
            get {
                return this.stamp08;
            }
            set {
                this.stamp08 = value;
                this.RaisePropertyChanged("Stamp08");
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="appInfo"></param>
        public EnvSettingViewModel(AppInfo appInfo) {
            this.appInfo = appInfo;
            this.msgDispInfo = new MessageDispInfo();

            //コンボボックスを初期化
            this.stamps = new ObservableCollection<ComboItemInfo>();
            // The combo is filled with the previously remembered stamp selected, but the edit
            // fields below are then blanked, so they stay empty until ChangeStamp runs.
            ChangeCombo(appInfo.PreviousInfo.SelectedStamp);

            this.StampName = string.Empty;
            this.Stamp01 = string.Empty;
            this.Stamp02 = string.Empty;
            this.Stamp03 = string.Empty;
            this.Stamp04 = string.Empty;
            this.Stamp05 = string.Empty;
            this.Stamp06 = string.Empty;
            this.Stamp07 = string.Empty;
            this.Stamp08 = string.Empty;
        }



        /// <summary>
        /// 押印名の入力値チェック
        /// </summary>
        /// <param name="isEdit"></param>
        /// <returns></returns>
        public bool CheckSameStampName(bool isEdit) {
            // Editing a stamp without renaming it passes. For example, editing "A" and keeping "A"
            // returns true, while renaming "A" to an existing "B" falls through to the lookup and
            // fails.
            if (isEdit && StampName == SelectedStamp) {
                //同じ名前を編集するときはOK
                return true;
            }
            // The names are compared with exact, case-sensitive string equality; any match at all
            // means the name is taken.
            var exist = appInfo.EnvSettingInfo.Stamps.FindAll(s => s.StampName == StampName);
            if (exist.Count > 0) {
                //既に同じ名前の項目があるのでエラー
                return false;
            }
            return true;
        }

        /// <summary>
        /// 押印名の入力値チェック
        /// </summary>
        /// <returns></returns>
        public bool CheckStampLength() {
            // 全角６文字（半角１２文字）を超えては入力出来ない
            var length = 6;
            // The fields are checked in order, and the first one over the limit returns false; no
            // message is shown here.
            if(CheckFullString(this.Stamp01, length) == false) {
                return false;
            }
            if(CheckFullString(this.Stamp02, length) == false) {
                return false;
            }
            if(CheckFullString(this.Stamp03, length) == false) {
                return false;
            }
            if(CheckFullString(this.Stamp04, length) == false) {
                return false;
            }
            if(CheckFullString(this.Stamp05, length) == false) {
                return false;
            }
            if(CheckFullString(this.Stamp06, length) == false) {
                return false;
            }
            if(CheckFullString(this.Stamp07, length) == false) {
                return false;
            }
            if(CheckFullString(this.Stamp08, length) == false) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Counts Shift_JIS bytes, in which full-width characters take 2 bytes and half-width ones
        /// take 1, so maxLength 6 allows 12 bytes. For example, 13 ASCII letters give 13 bytes and
        /// fail, and six full-width characters give 12 bytes and pass. A null str makes
        /// GetByteCount throw ArgumentNullException.
        /// </summary>
        public bool CheckFullString(string str, int maxLength) {
            var maxByte = maxLength * 2;
            if (Encoding.GetEncoding("Shift_JIS").GetByteCount(str) > maxByte) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 押印名を変更
        /// </summary>
        public void ChangeStamp() {

            // Only the first match is used; if no stamp has the selected name (for example, after
            // DelStamp cleared the selection), the fields keep their current values.
            var exists = appInfo.EnvSettingInfo.Stamps.FindAll(s => s.StampName == SelectedStamp);
            if (exists.Count > 0) {
                this.StampName = exists[0].StampName;
                this.Stamp01 = exists[0].Stamp01;
                this.Stamp02 = exists[0].Stamp02;
                this.Stamp03 = exists[0].Stamp03;
                this.Stamp04 = exists[0].Stamp04;
                this.Stamp05 = exists[0].Stamp05;
                this.Stamp06 = exists[0].Stamp06;
                this.Stamp07 = exists[0].Stamp07;
                this.Stamp08 = exists[0].Stamp08;
            }
        }

        /// <summary>
        /// 押印名を追加
        /// </summary>
        public void AddStamp() {

            // スタンプを新規登録
            StampInfo stampInfo = new StampInfo() {
                StampName = this.StampName,
                Stamp01 = this.Stamp01,
                Stamp02 = this.Stamp02,
                Stamp03 = this.Stamp03,
                Stamp04 = this.Stamp04,
                Stamp05 = this.Stamp05,
                Stamp06 = this.Stamp06,
                Stamp07 = this.Stamp07,
                Stamp08 = this.Stamp08
            };

            // Add accepts duplicate names; only CheckSameStampName keeps names unique.
            appInfo.EnvSettingInfo.Stamps.Add(stampInfo);

            //コンボボックスを再構築
            ChangeCombo(this.StampName);
        }

        /// <summary>
        /// 押印名を修正
        /// </summary>
        public void EditStamp() {
            // The entry is found by the old selected name and changed in place, so a rename works;
            // if nothing matches, nothing changes but the combo is still rebuilt with StampName
            // selected.
            var exists = appInfo.EnvSettingInfo.Stamps.FindAll(s => s.StampName == SelectedStamp);
            if (exists.Count > 0) {
                // スタンプを編集
                exists[0].StampName = StampName;
                exists[0].Stamp01 = Stamp01;
                exists[0].Stamp02 = Stamp02;
                exists[0].Stamp03 = Stamp03;
                exists[0].Stamp04 = Stamp04;
                exists[0].Stamp05 = Stamp05;
                exists[0].Stamp06 = Stamp06;
                exists[0].Stamp07 = Stamp07;
                exists[0].Stamp08 = Stamp08;
            }

            //コンボボックスを再構築
            ChangeCombo(this.StampName);
        }

        /// <summary>
        /// 押印名を削除
        /// </summary>
        public void DelStamp() {
            var exists = appInfo.EnvSettingInfo.Stamps.FindAll(s => s.StampName == SelectedStamp);
            if (exists.Count > 0) {
                // Removes only the first entry with that name; the combo rebuild that follows
                // clears the selection.
                appInfo.EnvSettingInfo.Stamps.Remove(exists[0]);
            }

            //コンボボックスを再構築
            ChangeCombo(string.Empty);
        }

        /// <summary>
        /// コンボボックスを再構築
        /// </summary>
        private void ChangeCombo(string selected) {

            // The same bound ObservableCollection is cleared and refilled rather than replaced, so
            // the view gets change notifications. The list is ordered by name with the default
            // string comparer.
            var sorted = appInfo.EnvSettingInfo.Stamps.OrderBy(s => s.StampName);
            this.Stamps.Clear();
            foreach(var stamp in sorted) {
                var name = stamp.StampName;
                this.Stamps.Add(new ComboItemInfo(name, name));
            }
            // The selection is set after the items exist so the combo can match it; a name that is
            // not in the list is still stored as-is.
            this.SelectedStamp = selected;
        }

    }
}
