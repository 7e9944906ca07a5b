/*
 * Code-behind for a page that splits a measurement, showing its details in one grid and on a map
 * in a WebBrowser control driven by MeasureSplitViewModel. Like the join page, it needs a
 * non-empty AppKeyInfo.MeasureKeyList and goes straight back without one. The first load builds
 * the view model and opens the map page with MapHost as the script object. A load reached by going
 * back only calls DispMapList on the existing view model. A successful split leaves the page
 * through the same back navigation as the exit button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;

namespace PeltaLio.XaiConnect.MainFunc.Class.Views
{
    public partial class MeasureSplit : BasePage
    {

		public bool IsZipFlag { get; set; } = false;


		/// <summary>
		/// Created on the first load that is not a return and reused afterwards; the IsBack branch
		/// calls it without a null check.
		/// </summary>
		private MeasureSplitViewModel viewModel;


        public MeasureSplit(AppInfo pAppInfo)
        {
            try
            {
                this.appInfo = pAppInfo;
                InitializeComponent();

				this.titleLabel.MouseLeftButtonDown += this.DragMove;
				this.Loaded += new RoutedEventHandler(this.MeasureSplit_Loaded);
			}
            catch (Exception e)
            {
                new CommonXaiConnect.Class.CommonLibrary(pAppInfo, Window.GetWindow(this)).ExecException(e);
            }
        }


        private void MeasureSplit_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
				// No selected measure keys means there is nothing to split, so the page returns at
				// once and clears MeasureKey.
				if (this.appInfo.AppKeyInfo.MeasureKeyList == null || this.appInfo.AppKeyInfo.MeasureKeyList.Count == 0)
				{
					NavigationService ns = this.NavigationService;

					if (ns.CanGoBack)
					{
                        this.appInfo.AppKeyInfo.MeasureKey = null;
						this.appInfo.AppKeyInfo.IsBack = true;
						this.appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;

						ns.GoBack();
					}
					else
					{
						throw new Exception(Properties.Resources.ExecExceptionMessage_000);
					}
					return;
				}

				// Returning from another page keeps the existing view model and map page and only
				// refreshes the map list.
				if (this.appInfo.AppKeyInfo.IsBack)
				{
                    this.viewModel.DispMapList();
				}
				else
				{
					this.viewModel = new MeasureSplitViewModel(this.appInfo, Window.GetWindow(this), this);

					this.DataContext = this.viewModel;

					CommonStyles.setSimpleGridStyle(this.measureDataGrid);

					// 地図ページを開き、地図ホストをスクリプトに渡す
					this.mapBrowser.ObjectForScripting = this.viewModel.MapHost;
					this.mapBrowser.Navigate(new Uri(this.viewModel.Uri));
				}

				// Reset after each completed load so the flags from the navigation that arrived
				// here do not carry over.
				this.appInfo.AppKeyInfo.IsBack = false;
                this.appInfo.AppKeyInfo.MeasureKey = null;
			}
			catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }


		private void SplitMeasure_Btn_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// On success the page leaves through Exit_Btn_Click, so the same back flags are
				// set and a failed GoBack shuts the application down.
				if (this.viewModel.SplitMeasure())
				{
                    this.Exit_Btn_Click(sender, e);
				}
			}
			catch (Exception ex)
			{
				this.commonLibrary.ExecException(ex);
			}
		}


		private void TimeTable_SelectedBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The clicked DataGridRow holds a Data707Detail, which becomes the view model's
                // current item before the map is redrawn to match; any other sender fails the cast
                // and is reported.
                this.viewModel.SetDataGrid((Data707Detail)((DataGridRow)sender).Item);

                this.viewModel.RedrawMap();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }

		private void Exit_Btn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                NavigationService ns = this.NavigationService;

                if (ns.CanGoBack)
                {
                    this.appInfo.AppKeyInfo.IsBack = true;
                    this.appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;

                    ns.GoBack();
                }
                else
                {
                    throw new Exception(Properties.Resources.ExecExceptionMessage_000);
                }
            }
            catch (Exception ex)
            {
                // A failure to go back is fatal: message 001 is shown, then Shutdown.
                this.commonLibrary.ExecException(ex, Properties.Resources.ExecExceptionMessage_001);
                this.Shutdown();
            }
        }
        
        
        private void FitBounds_Btn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Runs the fitBounds function of the map page in mapBrowser; a failing script call
                // is reported through ExecException.
                this.mapBrowser.InvokeScript("fitBounds");
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }


		private void OriginSize_Btn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.mapBrowser.InvokeScript("originSize");
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }


    }
}
