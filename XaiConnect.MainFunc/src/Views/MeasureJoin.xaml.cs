/*
 * Code-behind for a page where the user picks measurements in two grids, joins them through
 * MeasureJoinViewModel, and sees them on a map in a WebBrowser control. The page needs a non-empty
 * AppKeyInfo.MeasureKeyList and goes straight back without one. On its first load it builds the
 * view model, styles both grids and opens the map page with MapHost as the script object. When a
 * later page goes back to it, it keeps the existing view model and only reloads the measure list
 * and map list. Most actions change view model state and then call RedrawMap.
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
    public partial class MeasureJoin : BasePage
    {

		/// <summary>
		/// Created only on a load that is not a return. The IsBack branch and every handler reuse
		/// it, so it must already exist from an earlier load of this page object.
		/// </summary>
		private MeasureJoinViewModel viewModel;


        public MeasureJoin(AppInfo pAppInfo)
        {
            try
            {
                this.appInfo = pAppInfo;
                InitializeComponent();

				this.titleLabel.MouseLeftButtonDown += this.DragMove;
				this.Loaded += new RoutedEventHandler(this.MeasureJoin_Loaded);
			}
            catch (Exception e)
            {
                new CommonXaiConnect.Class.CommonLibrary(pAppInfo, Window.GetWindow(this)).ExecException(e);
            }
        }


        private void MeasureJoin_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
				// Without selected measure keys there is nothing to join, so the page returns at
				// once and clears MeasureKey on the way.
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
					// Skipping the rest keeps IsBack true for the page being returned to.
					return;
				}

				// IsBack here means a later page went back to this one. The existing view model
				// refreshes its list (GetMeasureList with true) and its map list instead of being
				// rebuilt, so the map page already loaded in mapBrowser is kept.
				if (this.appInfo.AppKeyInfo.IsBack)
				{
					this.viewModel.GetMeasureList(true);

					this.viewModel.DispMapList();
				}
				else
				{
					this.viewModel = new MeasureJoinViewModel(this.appInfo, Window.GetWindow(this), this);

					this.DataContext = this.viewModel;

					CommonStyles.setSimpleGridStyle(this.editDataGrid);
					CommonStyles.setSimpleGridStyle(this.selectDataGrid);

					// 地図ページを開き、地図ホストをスクリプトに渡す
					this.mapBrowser.ObjectForScripting = this.viewModel.MapHost;
					this.mapBrowser.Navigate(new Uri(this.viewModel.Uri));
				}

				// Every load that gets this far clears IsBack and resets MeasureKey to null.
				this.appInfo.AppKeyInfo.IsBack = false;
                this.appInfo.AppKeyInfo.MeasureKey = null;
			}
			catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }


		private void JoinMeasure_Btn_Click(object sender, RoutedEventArgs e)
		{
			try
			{
                // The map is redrawn only when JoinMeasure returns true.
                if (this.viewModel.JoinMeasure())
                {
                    this.viewModel.RedrawMap();
                }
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
                // A failed GoBack is fatal here: message 001 is shown, then the application shuts
                // down.
                this.commonLibrary.ExecException(ex, Properties.Resources.ExecExceptionMessage_001);
                this.Shutdown();
            }
        }

        private void DisplayTimeTable_SelectedBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender is the clicked DataGridRow, whose Item is a MeasureInfo. Any other
                // sender fails the cast and is reported through ExecException, and the grid
                // selection is cleared before the map is redrawn.
                this.viewModel.SetDataGridSt((MeasureInfo)((DataGridRow)sender).Item);
                this.selectDataGrid.UnselectAll();
				this.selectDataGrid.UpdateLayout();

				this.viewModel.RedrawMap();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        
        private void EditTimeTable_SelectedBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same steps for the edit grid: the row's MeasureInfo goes to SetDataGridEd, then
                // the editDataGrid selection is cleared.
                this.viewModel.SetDataGridEd((MeasureInfo)((DataGridRow)sender).Item);
                this.editDataGrid.UnselectAll();
				this.editDataGrid.UpdateLayout();

				this.viewModel.RedrawMap();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }

        private void SearchMeasureBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A new search changes the listed measurements, so the map is redrawn after it.
                this.viewModel.SearchJoinMeasureList();
                this.viewModel.RedrawMap();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        
        
        private void FitBounds_Btn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Calls the fitBounds script function of the page loaded in mapBrowser; if the
                // script call fails, the exception is reported like any other.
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
