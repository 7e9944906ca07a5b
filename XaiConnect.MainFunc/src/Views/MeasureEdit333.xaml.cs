/*
 * Code-behind for a page that edits one measurement. On load it builds a MeasureEdit333ViewModel,
 * binds it as the DataContext, and shows or hides the CSV buttons and the chart area based on the
 * view model's detector model and data type. Button and picture handlers forward to the view model
 * and report any exception through commonLibrary.ExecException. To leave, the page sets
 * AppKeyInfo.IsBack and BfrClassName on the shared AppInfo and then calls
 * NavigationService.GoBack, so the page returned to can tell it was reached by going back and from
 * where.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;

using PeltaLio.XaiConnect.CommonXaiConnect.Class.Views;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;

namespace PeltaLio.XaiConnect.MainFunc.Class.Views
{
    public partial class MeasureEdit333 : BasePage
    {

        /// <summary>
        /// Assigned in the Loaded handler, not the constructor, so it is null until the page has
        /// loaded; every button handler depends on that order.
        /// </summary>
        public MeasureEdit333ViewModel viewModel { get; set; }


        public MeasureEdit333 (AppInfo pAppInfo)
        {
            try
            {
                this.appInfo = pAppInfo;
                InitializeComponent();

				this.titleLabel.MouseLeftButtonDown += this.DragMove;
				// View model setup waits for Loaded because the page's NavigationService and its
				// host window from Window.GetWindow exist only once the page is shown in a
				// navigation host.
				this.Loaded += new RoutedEventHandler(this.MeasureEdit_Loaded);
			}
            catch (Exception e)
            {
                // The error goes through a CommonLibrary built here from the passed AppInfo rather
                // than through the page's commonLibrary member.
                new CommonXaiConnect.Class.CommonLibrary(pAppInfo, Window.GetWindow(this)).ExecException(e);
            }
        }


        private void MeasureEdit_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {

				// Coming back to this page with no MeasureKey means there is no measurement to
				// edit, so the page goes straight back instead of building a view model.
				if (this.appInfo.AppKeyInfo.IsBack && string.IsNullOrEmpty(this.appInfo.AppKeyInfo.MeasureKey))
                {
                    NavigationService ns = this.NavigationService;

                    if (ns.CanGoBack)
                    {
                        // Marking this as a back move and recording this class name lets the
                        // previous page's Loaded handler treat the visit as a return.
                        this.appInfo.AppKeyInfo.IsBack = true;
                        this.appInfo.AppKeyInfo.BfrClassName = this.GetType().Name;

                        ns.GoBack();
                    }
                    else
                    {
                        // With no journal entry there is nowhere to go back to, so this is raised
                        // as an error.
                        throw new Exception(Properties.Resources.ExecExceptionMessage_000);
                    }
                    // Skips the rest of the handler, which also leaves IsBack true for the page
                    // being returned to.
                    return;
                }


                this.viewModel = new MeasureEdit333ViewModel(this.appInfo, Window.GetWindow(this), this);

                this.DataContext = this.viewModel;



                // The CSV buttons are hidden only when the starting mode is below 8 and
                // CsvInfo.IsCsv rejects the detector model; from mode 8 up this handler leaves
                // them as the markup declares.
                if (this.appInfo.AppConfigInfo.AppStartingMode < 8)
                {
                    if (this.appInfo.AppConfigInfo.CsvInfo.IsCsv(this.viewModel.DetectorModel))
                    {
                    }
                    else
                    {
                        this.sendCsvButton.Visibility = Visibility.Hidden;
                        this.saveCsvButton.Visibility = Visibility.Hidden;
                    }
                }


                // Combination data gets no chart: the chart grid and its message are hidden and
                // CreateChart is never called, while other data types draw into chartGrid.
                if (this.viewModel.DataType == CommonXaiConnect.Class.Define.Common.DataType.Combination)
                {
                    this.chartMessageBlock.Visibility= Visibility.Hidden;
                    this.chartGrid.Visibility = Visibility.Hidden;
                }
                else
                {
                    this.viewModel.CreateChart(this.chartGrid);
                }


                // Cleared after a normal load so that later Loaded handlers that test IsBack do
                // not see the flag left by the navigation that brought this page up.
                this.appInfo.AppKeyInfo.IsBack = false;
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }


		private void SaveCsv_Btn_Click(object sender, RoutedEventArgs e)
		{
            try
            {
                this.viewModel.SaveCsv();
			}
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
		}


		private void SendCsv_Btn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.viewModel.SendCsv();
            }
            catch (PeltaLio.XaiConnect.Common.Class.SendMail.SmtpException smtpEx)
            {
                this.commonLibrary.ExecException(smtpEx, Properties.Resources.ExecExceptionMessage_004);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }


        private void Report_Btn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var t0 = this.viewModel.DataType;

                // The report page opens only when GoToReportEdit returns true, and the new
                // ReportEdit333 gets this same AppInfo.
                if (this.viewModel.GoToReportEdit())
                {
                    var reportEdit = new ReportEdit333(this.appInfo);

                    this.NavigationService.Navigate(reportEdit);
                }
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }


        private void SaveMeasure_Btn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.viewModel.SaveMeasure();
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
        

        private void DeleteMeasure_Btn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The page goes back only when DeleteMeasure returns true; on false it stays open.
                if (this.viewModel.DeleteMeasure())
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
                // GoToBack decides whether the page may be left; when it returns false nothing
                // happens.
                if (this.viewModel.GoToBack())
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
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, a failure while leaving is treated as fatal: message
                // 001 is shown and the application shuts down.
                this.commonLibrary.ExecException(ex, Properties.Resources.ExecExceptionMessage_001);
                this.Shutdown();
            }
        }
        
        
        private void Picture_1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // There are three picture slots, numbered 1 to 3, with one handler per slot
                // passing its own number.
                this.viewModel.GoToPictureEdit(1);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }

        }

        private void Picture_2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.viewModel.GoToPictureEdit(2);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }

        private void Picture_3_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                this.viewModel.GoToPictureEdit(3);
            }
            catch (Exception ex)
            {
                this.commonLibrary.ExecException(ex);
            }
        }
    }
}
