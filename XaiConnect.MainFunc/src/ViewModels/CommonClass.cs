/*
 * Holds view-model state for a mail-address selection and for a map screen. MailAddressRecord
 * pairs an address with a selection flag. BaseMapHost keeps the map centre, zoom levels and
 * several list strings, and reports changes through RaisePropertyChanged so bound views or other
 * listeners see updates. It is marked COM-visible. Clone pushes one host's state into another
 * existing host, and ShowPopupKey and HidePopupKey keep PopupList as the set of open popup keys.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels
{
    /// <summary>
    /// アーカイブにてメール送信の処理を入れるクラス
    /// </summary>
    public class MailAddressRecord : BaseViewModel
    {
        /// <summary>
        /// MailAddress is a plain auto-property and raises no notification, so a change assigned
        /// after binding is not pushed to the view; only IsSelect notifies.
        /// </summary>
        public string MailAddress { get; set; }
        private bool isSelect;
        public bool IsSelect
        {
            get
            {
                return this.isSelect;
            }
            set
            {
                this.isSelect = value;
                // Raises the notification on every assignment, even when the value is unchanged,
                // and passes the property name explicitly.
                this.RaisePropertyChanged("IsSelect");
            }
        }
    }

    /// <summary>
    /// 地図画面で共通する情報を定義する
    /// </summary>
    [ComVisible(true)]
    public class BaseMapHost : INotifyPropertyChanged
    {
        /// <summary>
        /// MapSize and MapSelectMode are plain auto-properties and raise no change notification,
        /// unlike the map settings below.
        /// </summary>
        public int MapSize { get; set; }
        public int MapSelectMode { get; set; }

        private double _centerLat;
        public double CenterLat
        {
            get
            {
                return this._centerLat;
            }
            set
            {
                // The setter compares before storing, so assigning the same value raises no event.
                // The comparison of doubles is exact: 35.0 followed by 35.0 stays silent, but any
                // tiny difference notifies.
                if (this._centerLat != value)
                {
                    this._centerLat = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        private double _centerLon;
        public double CenterLon
        {
            get
            {
                return this._centerLon;
            }
            set
            {
                if (this._centerLon != value)
                {
                    this._centerLon = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        private int _zoom;
        public int Zoom
        {
            get
            {
                return this._zoom;
            }
            set
            {
                if (this._zoom != value)
                {
                    this._zoom = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// The field starts at 1, but the constructor then sets HtmlZoom to 0, so a freshly built
        /// host reports 0.
        /// </summary>
        private double _htmlZoom = 1F;
        public double HtmlZoom
        {
            get
            {
                return this._htmlZoom;
            }
            set
            {
                if (this._htmlZoom != value)
                {
                    this._htmlZoom = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        private string _makerList = string.Empty;
        public string MakerList
        {
            get
            {
                return this._makerList;
            }
            set
            {
                if (this._makerList != value)
                {
                    this._makerList = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        private string _lineList = string.Empty;
        public string LineList
        {
            get
            {
                return this._lineList;
            }
            set
            {
                if (this._lineList != value)
                {
                    this._lineList = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        private string _alarmLineList = string.Empty;
        public string AlarmLineList
        {
            get
            {
                return this._alarmLineList;
            }
            set
            {
                if (this._alarmLineList != value)
                {
                    this._alarmLineList = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        private string _flagList = string.Empty;
        public string FlagList
        {
            get
            {
                return this._flagList;
            }
            set
            {
                if (this._flagList != value)
                {
                    this._flagList = value;
                    this.RaisePropertyChanged();
                }
            }
        }

        /// <summary>
        /// Holds the keys of the popups currently shown. Keys added through ShowPopupKey are
        /// non-empty and unique. Clone copies the contents of this list rather than sharing the
        /// list itself.
        /// </summary>
        public List<string> PopupList { get; set; }

        private string _orgLineList = string.Empty;
        public string OrgLineList
        {
            get
            {
                return this._orgLineList;
            }
            set
            {
                // Unlike the guarded lists above, this setter and the three after it notify on
                // every assignment, even when the string is unchanged.
                this._orgLineList = value;
                this.RaisePropertyChanged();
            }
        }

        private string _defLineList = string.Empty;
        public string DefLineList
        {
            get
            {
                return this._defLineList;
            }
            set
            {
                this._defLineList = value;
                this.RaisePropertyChanged();
            }
        }

        private string _measureLineList = string.Empty;
        public string MeasureLineList
        {
            get
            {
                return this._measureLineList;
            }
            set
            {
                this._measureLineList = value;
                this.RaisePropertyChanged();
            }
        }

        private string _connectLineList = string.Empty;
        public string ConnectLineList
        {
            get
            {
                return this._connectLineList;
            }
            set
            {
                this._connectLineList = value;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The getter always returns true and the setter stores nothing. Assigning any value only
        /// raises PropertyChanged for CallBaseMapInfo, which lets callers fire that notification on
        /// demand.
        /// </summary>
        public bool CallBaseMapInfo
        {
            get
            {
                return true;
            }
            set
            {
                this.RaisePropertyChanged();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #region プロパティの変更通知
        /// <summary>
        /// プロパティの変更を通知する
        /// </summary>
        public void RaisePropertyChanged([CallerMemberName]string propertyName = "")
        {
            // When nothing is subscribed, the event is null and nothing happens. CallerMemberName
            // fills propertyName with the calling property's name, so the setters above need no
            // argument.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BaseMapHost()
        {
            // No handler can be attached while the constructor runs, so these assignments raise no
            // events. They reset every setting to zero or empty and give PopupList a new list.
            this.MapSize = 0;
            this.MapSelectMode = 0;

            this.CenterLat = 0;
            this.CenterLon = 0;
            this.Zoom = 0;
            this.HtmlZoom = 0;

            this.MakerList = string.Empty;
            this.LineList = string.Empty;
            this.AlarmLineList = string.Empty;
            this.FlagList = string.Empty;
            this.PopupList = new List<string>();
            this.OrgLineList = string.Empty;
            this.DefLineList = string.Empty;
            this.MeasureLineList = string.Empty;
            this.ConnectLineList = string.Empty;
        }

        /// <summary>
        /// クローンする
        /// </summary>
        public void Clone(BaseMapHost work)
        {
            // Copies into the existing work instance instead of returning a new one. Subscribers
            // of work are notified for each changed guarded value and always for the four
            // unguarded list strings. work.PopupList must not be null.
            work.MapSize = this.MapSize;
            work.MapSelectMode = this.MapSelectMode;

            work.CenterLat = this.CenterLat;
            work.CenterLon = this.CenterLon;
            work.Zoom = this.Zoom;
            work.HtmlZoom = this.HtmlZoom;

            work.MakerList = this.MakerList;
            work.LineList = this.LineList;
            work.AlarmLineList = this.AlarmLineList;
            work.FlagList = this.FlagList;
            // Clear followed by AddRange keeps work's own list instance, so the two hosts never
            // share a PopupList. Cloning a host into itself clears the list before AddRange reads
            // it, which leaves the list empty.
            work.PopupList.Clear();
            work.PopupList.AddRange(this.PopupList);
            work.OrgLineList = this.OrgLineList;
            work.DefLineList = this.DefLineList;
            work.MeasureLineList = this.MeasureLineList;
            work.ConnectLineList = this.ConnectLineList;
        }

        /// <summary>
        /// 地図情報のポップアップキーを表示する
        /// </summary>
        /// <param name="popupKey">ポップアップキー</param>
        public void ShowPopupKey(string popupKey)
        {
            // Adds a key only when the list exists, the key is non-empty and the key is not
            // already present. For example, calling ShowPopupKey("A") twice leaves a single "A" in
            // the list.
            if (this.PopupList == null || string.IsNullOrEmpty(popupKey) || this.PopupList.Contains(popupKey))
            {
                // nullかつ、データが存在している場合はリストに格納しない
                return;
            }

            this.PopupList.Add(popupKey);
        }

        /// <summary>
        /// 地図情報のポップアップキーを非表示にする
        /// </summary>
        /// <param name="popupKey">ポップアップキー</param>
        public void HidePopupKey(string popupKey)
        {
            // Returns silently for a null list, an empty key or a key that is not present.
            // Otherwise Remove deletes the first matching entry, which is the only one when keys
            // came through ShowPopupKey.
            if (this.PopupList == null || string.IsNullOrEmpty(popupKey) || this.PopupList.Contains(popupKey) == false)
            {
                // nullかつ、データが存在していない場合は何もしない
                return;
            }

            this.PopupList.Remove(popupKey);
        }
    }
}
