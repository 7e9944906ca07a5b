/*
 * View model behind the measurement map and its list. It holds the measurement records and the
 * texts shown for the current selection, and each setter raises a change notification under the
 * property's own name so bindings refresh. Setting the comma-separated key list also updates the
 * selection flag of the records that have markers. The class is marked COM-visible, so COM clients
 * can reach its public members.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels
{
	/// <summary>
	/// ComVisible(true) exposes this class's public members to COM callers.
	/// </summary>
	[ComVisible(true)]
	public class MeasureMapHost : BaseMapHost
	{
		public CollectionViewSource MeasureListViewSource { get; set; }

		public ObservableCollection<MeasureRecord> MeasureRecords
		{
			get
			{
				return this.measureRecords;
			}
			set
			{
				this.measureRecords = value;
				this.RaisePropertyChanged("MeasureRecords");
			}
		}

		public bool BlnListChange
		{
			get
			{
				return this.blnListChange;
			}
			set
			{
				this.blnListChange = value;
				this.RaisePropertyChanged("BlnListChange");
			}
		}

		public string StrSelectKey
		{
			get
			{
				return this.strSelectKey;
			}
			set
			{
				this.strSelectKey = value;
				this.RaisePropertyChanged("StrSelectKey");
			}
		}

		public string StrSelectKeyList
		{
			get
			{
				return this.strSelectKeyList;
			}
			set
			{
				this.strSelectKeyList = value;
				// The notification is raised before the record flags change, so listeners see the
				// new key list while the records still hold the old selection.
				this.RaisePropertyChanged("StrSelectKeyList");
				// Keys are not trimmed, so "A, B" yields " B", which matches no key that lacks the
				// leading space. An empty string yields one empty key.
				string[] selectedKeys = this.strSelectKeyList.Split(new char[]
				{
					','
				});
				foreach (MeasureRecord measureRecord in this.MeasureRecords)
				{
					// Records without markers keep whatever IsSelect value they already had.
					if (measureRecord.markerList.Count<MeasureMarkerInfo>() != 0)
					{
						if (selectedKeys.Contains(measureRecord.MeasureKey))
						{
							measureRecord.IsSelect = true;
						}
						else
						{
							measureRecord.IsSelect = false;
						}
					}
				}
			}
		}

		public string Date
		{
			get
			{
				return this.date;
			}
			set
			{
				this.date = value;
				this.RaisePropertyChanged("Date");
			}
		}

		public string Concentration
		{
			get
			{
				return this.concentration;
			}
			set
			{
				this.concentration = value;
				this.RaisePropertyChanged("Concentration");
			}
		}

		public string UserName
		{
			get
			{
				return this.userName;
			}
			set
			{
				this.userName = value;
				this.RaisePropertyChanged("UserName");
			}
		}

		public string StrDetectorModelName
		{
			get
			{
				return this.strDetectorModelName;
			}
			set
			{
				this.strDetectorModelName = value;
				this.RaisePropertyChanged("StrDetectorModelName");
			}
		}

		public string StrDataKind
		{
			get
			{
				return this.strDataKind;
			}
			set
			{
				this.strDataKind = value;
				this.RaisePropertyChanged("StrDataKind");
			}
		}

		public string SerialNo
		{
			get
			{
				return this.serialNo;
			}
			set
			{
				this.serialNo = value;
				this.RaisePropertyChanged("SerialNo");
			}
		}

		public string Count
		{
			get
			{
				return this.count;
			}
			set
			{
				this.count = value;
				this.RaisePropertyChanged("Count");
			}
		}

		private ObservableCollection<MeasureRecord> measureRecords;

		/// <summary>
		/// Starts as true until something sets it.
		/// </summary>
		private bool blnListChange = true;

		private string strSelectKey = string.Empty;

		private string strSelectKeyList = string.Empty;

		private string date = string.Empty;

		private string concentration = string.Empty;

		private string userName = string.Empty;

		private string strDetectorModelName = string.Empty;

		private string strDataKind = string.Empty;

		private string serialNo = string.Empty;

		private string count = string.Empty;
	}
}
