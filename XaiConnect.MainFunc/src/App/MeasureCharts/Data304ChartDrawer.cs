/*
 * Draws a measurement's data-304 records as a stacked column chart inside a Windows Forms chart
 * hosted in a WPF grid, and can also save the chart as a PNG. Draw resolves the chart kind, sizes
 * the chart, builds the axes and labels, and then reduces the records to at most about 500
 * columns. It keeps the peak-concentration record of each group of records. Each kept record adds
 * one point to every one of six series, and only one of those points is non-zero, so each column
 * shows a single colour.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.Integration;

namespace App.MeasureCharts
{
	internal class Data304ChartDrawer
	{
		/// <summary>
		/// The constructor keeps appInfo, which Draw later uses for the temporary folder path when
		/// saving an image.
		/// </summary>
		public Data304ChartDrawer(AppInfo appInfo)
		{
			this.appInfo = appInfo;
			this.xmlOperator = new XmlOperatorLibrary(this.appInfo);
			this.fileOperator = new FileOperatorLibrary(this.appInfo);
		}

		/// <summary>
		/// Needs gdpMap's first child to be a WindowsFormsHost whose Child is a Chart, or the cast
		/// throws. A negative chartKind is replaced by GetChartRange. Kind 0 and kind 1 pick
		/// concentration fields, and any other kind yields no points.
		/// </summary>
		public void Draw(System.Windows.Controls.Grid gdpMap, MeasureInfo mi, int chartKind, bool blnOutPutImage = false)
		{
			List<Data304Detail> dataRecords = mi.MData304.DataRecords;
			if (chartKind < 0)
			{
				chartKind = this.GetChartRange(mi);
			}
			Chart chart = (Chart)((WindowsFormsHost)gdpMap.Children[0]).Child;
			if (blnOutPutImage)
			{
				chart.Width = 1080;
				chart.Height = 400;
			}
			else
			{
				// On screen the chart is sized in device pixels from the main window's DPI
				// transform, so at 150% scaling 400x340 becomes 600x510.
				System.Windows.Media.Matrix transformToDevice = PresentationSource.FromVisual(Application.Current.MainWindow).CompositionTarget.TransformToDevice;
				double scaleX = transformToDevice.M11;
				double scaleY = transformToDevice.M22;
				chart.Width = (int)(400.0 * scaleX);
				chart.Height = (int)(340.0 * scaleY);
			}
			chart.ChartAreas.Clear();
			chart.ChartAreas.Add("GRAPH");
			ChartArea chartArea = chart.ChartAreas["GRAPH"];
			chartArea.AxisX.Title = AppResources.ResourceKeys.TimeAxisTitle();
			if (chartKind == 0)
			{
				chartArea.AxisY.Title = AppResources.ResourceKeys.LelConcentrationAxisTitle();
			}
			else if (chartKind == 1)
			{
				chartArea.AxisY.Title = AppResources.ResourceKeys.ConcentrationAxisTitle();
			}
			else
			{
				chartArea.AxisY.Title = AppResources.ResourceKeys.VolConcentrationAxisTitle();
			}
			int columnCount = this.MakeChartRangeReal(dataRecords);
			// Start and end time labels span 10% of the column count on each side, never less than
			// 5. For example, 334 columns give a half width of 33.
			int labelHalfWidth = (int)(columnCount * 0.1);
			if (labelHalfWidth < 5)
			{
				labelHalfWidth = 5;
			}
			List<Data304Detail> sampledRecords = this.Sample(chartKind, dataRecords);
			chartArea.AxisY.Minimum = 0.0;
			chartArea.AxisY.Maximum = 100.0;
			chartArea.AxisY.Interval = 10.0;
			chartArea.AxisX.Minimum = 0.0;
			// The extra 10% leaves room past the last column for the end-time label. Because the
			// interval equals columnCount, grid lines fall only at 0 and at the last column.
			chartArea.AxisX.Maximum = columnCount * 1.1;
			chartArea.AxisX.Interval = this.getLabelInterval(columnCount);
			for (int i = 0; i <= 10; i++)
			{
				int tickValue = i * 10;
				CustomLabel tickLabel = new CustomLabel(tickValue - 5, tickValue + 5, tickValue.ToString(), 0, LabelMarkStyle.None, GridTickTypes.Gridline);
				chartArea.AxisY.CustomLabels.Add(tickLabel);
			}
			// Takes StartDateTime from index 11 onward. Substring throws if the string is shorter
			// than 11 characters.
			CustomLabel timeLabel = new CustomLabel(-(double)labelHalfWidth, labelHalfWidth, mi.MData304.StartDateTime.Substring(11), 0, LabelMarkStyle.None, GridTickTypes.Gridline);
			chartArea.AxisX.CustomLabels.Add(timeLabel);
			timeLabel = new CustomLabel(columnCount - labelHalfWidth, columnCount + labelHalfWidth, this.getEndTime(dataRecords), 0, LabelMarkStyle.None, GridTickTypes.Gridline);
			chartArea.AxisX.CustomLabels.Add(timeLabel);
			chartArea.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
			chartArea.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
			chartArea.AxisX.MajorGrid.Enabled = true;
			chartArea.AxisY.MajorGrid.Enabled = true;
			Dictionary<int, Series> series = this.getSeries();
			int seqNo = 0;
			// seqNo always equals i, so each kept record's x position is its index in the sampled
			// list.
			for (int i = 0; i < sampledRecords.Count; i++)
			{
				this.setAddPoints304(chartKind, sampledRecords[i], series, seqNo);
				seqNo++;
			}
			chart.Series.Clear();
			foreach (Series chartSeries in series.Values)
			{
				chart.Series.Add(chartSeries);
			}
			chart.Legends.Clear();
			Legend legend = new Legend();
			legend.DockedToChartArea = "GRAPH";
			legend.IsDockedInsideChartArea = false;
			legend.Docking = Docking.Top;
			legend.Alignment = System.Drawing.StringAlignment.Near;
			// Items are listed in the reverse of the order the series were added to the chart.
			legend.LegendItemOrder = LegendItemOrder.ReversedSeriesOrder;
			legend.LegendStyle = LegendStyle.Table;
			chart.Legends.Add(legend);
			if (blnOutPutImage)
			{
				string filename = this.appInfo.TerminalConfigInfo.TempFolderPath + AppResources.ResourceKeys.ChartImageFilePrefix() + mi.MeasureKey + AppResources.ResourceKeys.ChartImageFileSuffix();
				chart.SaveImage(filename, ChartImageFormat.Png);
			}
		}

		/// <summary>
		/// Keys 0 to 5 must all be present, because addPoints looks up every index from 0 to
		/// Count-1.
		/// </summary>
		private Dictionary<int, Series> getSeries()
		{
			Dictionary<int, Series> dictionary = new Dictionary<int, Series>();
			dictionary.Add(2, this.getNewSeries(AppResources.ResourceKeys.Gas13ASeriesName(), 255, 0, 0, ChartHatchStyle.DarkDownwardDiagonal));
			dictionary.Add(3, this.getNewSeries(AppResources.ResourceKeys.Gas13AOrOtherSeriesName(), 255, 200, 0, ChartHatchStyle.LightHorizontal));
			dictionary.Add(1, this.getNewSeries(AppResources.ResourceKeys.MethaneSeriesName(), 0, 0, 255, ChartHatchStyle.DarkUpwardDiagonal));
			dictionary.Add(4, this.getNewSeries(AppResources.ResourceKeys.LpgOrOtherSeriesName(), 0, 255, 0, ChartHatchStyle.DottedDiamond));
			dictionary.Add(0, this.getNewSeries(AppResources.ResourceKeys.UnidentifiedSeriesName(), 200, 200, 200, ChartHatchStyle.OutlinedDiamond));
			dictionary.Add(5, this.getNewSeries(AppResources.ResourceKeys.ErrorScreenSeriesName(), 128, 128, 128, ChartHatchStyle.None));
			return dictionary;
		}

		/// <summary>
		/// Opacity is fixed at 255. The alpha, r and g arguments fill the red, green and blue
		/// channels in that order.
		/// </summary>
		private Series getNewSeries(string name, int alpha, int r, int g, ChartHatchStyle chartHatchStyle)
		{
			Series series = new Series
			{
				ChartType = SeriesChartType.StackedColumn,
				Name = name,
				Color = Color.FromArgb(255, alpha, r, g),
				BackHatchStyle = chartHatchStyle
			};
			series.SetCustomProperty(AppResources.ResourceKeys.PointWidthPropertyName(), AppResources.ResourceKeys.PointWidthValue());
			return series;
		}

		private void setAddPoints304(int chartKind, Data304Detail dt304Detail, Dictionary<int, Series> dt304Series, int seqNo)
		{
			int concentration = this.getConcentration(chartKind, dt304Detail);
			this.addPoints(dt304Detail, dt304Series, seqNo, concentration);
		}

		/// <summary>
		/// A negative value adds nothing, so chart kinds other than 0 and 1 (value -9) leave every
		/// series empty. Otherwise every series gets a point at seqNo and only the chosen one is
		/// non-zero, which keeps the stacked columns aligned.
		/// </summary>
		private void addPoints(Data304Detail dt304Detail, Dictionary<int, Series> dt304Series, int seqNo, int val304)
		{
			if (val304 < 0)
			{
				return;
			}
			int seriesIndex = dt304Detail.IdentificationResult;
			// Identification results outside 0 to 4 fall into series 0.
			if (seriesIndex < 0 || seriesIndex >= 5)
			{
				seriesIndex = 0;
			}
			// Records on the error screen always draw as a full-height column of 100 in series 5,
			// whatever their concentration.
			if (dt304Detail.DisplayScreen == (int)CommonEnum.DisplayScreens.Error)
			{
				seriesIndex = 5;
				val304 = 100;
			}
			for (int i = 0; i < dt304Series.Count; i++)
			{
				if (i == seriesIndex)
				{
					dt304Series[i].Points.AddXY((double)seqNo, (double)val304);
				}
				else
				{
					dt304Series[i].Points.AddXY((double)seqNo, 0.0);
				}
			}
		}

		/// <summary>
		/// Returns the number of columns the step size produces. For example, 1000 records give a
		/// step of 3 and ceil(1000/3) = 334 columns, while 400 records give a step of 1 and 400
		/// columns.
		/// </summary>
		private int MakeChartRangeReal(List<Data304Detail> dataRecords)
		{
			if (dataRecords.Count == 0)
			{
				return 0;
			}
			return (int)Math.Ceiling((double)dataRecords.Count / (double)this.getForMat(dataRecords));
		}

		/// <summary>
		/// The step grows by one for each 499 records, which keeps the column count near 500 or
		/// below.
		/// </summary>
		private int getForMat(List<Data304Detail> dataRecords)
		{
			return dataRecords.Count / 499 + 1;
		}

		private int getLabelInterval(int timeOnChart)
		{
			return timeOnChart;
		}

		/// <summary>
		/// Walks the records in groups of step and keeps the highest-concentration record of each
		/// group. With &lt;=, a tie goes to the later record. A final group shorter than step is
		/// not added, so with 1000 records and step 3 this returns 333 records while the column
		/// count is 334.
		/// </summary>
		private List<Data304Detail> Sample(int chartKind, List<Data304Detail> dataRecords)
		{
			List<Data304Detail> sampled = new List<Data304Detail>();
			int step = this.getForMat(dataRecords);
			int peakConcentration = -1;
			Data304Detail peakRecord = null;
			for (int i = 0; i < dataRecords.Count; i++)
			{
				Data304Detail record = dataRecords[i];
				if (peakRecord == null)
				{
					peakRecord = record;
					peakConcentration = this.getConcentration(chartKind, record);
				}
				else
				{
					int concentration = this.getConcentration(chartKind, record);
					if (peakConcentration <= concentration)
					{
						peakRecord = record;
						peakConcentration = concentration;
					}
				}
				if ((i + 1) % step == 0)
				{
					sampled.Add(peakRecord);
					peakRecord = null;
					peakConcentration = -1;
				}
			}
			return sampled;
		}

		/// <summary>
		/// For kind 0 the ML value is used, but any MV value of 12 or more forces 100.
		/// </summary>
		private int getConcentration(int chartKind, Data304Detail dt304Detail)
		{
			int concentration = 0;
			if (chartKind == 0)
			{
				concentration = dt304Detail.ConcentrationValueSensorML;
				if (dt304Detail.ConcentrationValueSensorMV >= 12)
				{
					concentration = 100;
				}
			}
			else if (chartKind == 1)
			{
				concentration = dt304Detail.ConcentrationValueSensorMV;
			}
			else
			{
				concentration = -9;
			}
			return concentration;
		}

		/// <summary>
		/// Uses the last record's AlertTime, or the empty-text resource when there are no records.
		/// </summary>
		private string getEndTime(List<Data304Detail> dataRecords)
		{
			if (dataRecords.Count > 0)
			{
				return dataRecords[dataRecords.Count - 1].AlertTime;
			}
			return AppResources.ResourceKeys.EmptyText();
		}

		/// <summary>
		/// Treats -9 as "not set". It falls back from ChartRange to TotalRange, then to 1 if any
		/// record has AutoRange 1, and otherwise to 0.
		/// </summary>
		public int GetChartRange(MeasureInfo mi)
		{
			int chartRange = mi.MData304.ChartRange;
			if (chartRange != -9)
			{
				return chartRange;
			}
			if (mi.MData304.TotalRange != -9)
			{
				return mi.MData304.TotalRange;
			}
			if (mi.MData304.DataRecords.FindAll((Data304Detail d) => d.AutoRange == 1).Count > 0)
			{
				return 1;
			}
			return 0;
		}

		protected AppInfo appInfo;

		protected XmlOperatorLibrary xmlOperator;

		protected FileOperatorLibrary fileOperator;
	}
}
