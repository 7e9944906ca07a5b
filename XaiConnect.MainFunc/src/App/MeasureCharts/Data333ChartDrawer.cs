/*
 * Draws a measurement's logged values into a chart inside a WPF grid, choosing the layout by the
 * data's mode. Draw sends decision-mode data to the alarm chart and all other modes to a single
 * black line of values against elapsed logging time. The alarm chart sorts each value into green,
 * yellow or red point series by the two decision thresholds, and stretches elapsed time onto the
 * measurement time. Both layouts take the Chart from the grid's first child, rebuild its area,
 * series and legends on every call, and can save a PNG named after the measure key into the temp
 * folder. getOriginalRange, the interval times the gaps between records, is shared by both
 * layouts.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.Integration;

namespace App.MeasureCharts
{
	/// <summary>
	/// Draws logged values either as a single line or as points coloured by alarm thresholds,
	/// depending on the data mode.
	/// </summary>
	internal class Data333ChartDrawer
	{
		/// <summary>
		/// Keeps appInfo, whose TerminalConfigInfo supplies the temp folder when an image is saved,
		/// and builds the two operator helpers from it.
		/// </summary>
		public Data333ChartDrawer(AppInfo appInfo)
		{
			this.appInfo = appInfo;
			this.xmlOperator = new XmlOperatorLibrary(this.appInfo);
			this.fileOperator = new FileOperatorLibrary(this.appInfo);
		}

		/// <summary>
		/// Only the Decision mode takes the alarm layout; every other mode value falls through to
		/// the concentration line chart.
		/// </summary>
		public void Draw(System.Windows.Controls.Grid gdpMap, MeasureInfo mi, bool blnOutPutImage = false)
		{
			if (mi.MData333.DataMode == CommonEnum.DataModes333.Decision)
			{
				this.Make333ChartOnlyAlarm(gdpMap, mi, blnOutPutImage);
				return;
			}
			this.Make333ChartConcentrate(gdpMap, mi, blnOutPutImage);
		}

		private void Make333ChartConcentrate(System.Windows.Controls.Grid gdpMap, MeasureInfo mi, bool blnOutPutImage = false)
		{
			List<Data333Detail1> dataRecords = mi.MData333.DataRecords;
			// The grid's first child must be a WindowsFormsHost wrapping a Chart, otherwise this
			// cast throws.
			Chart chart = (Chart)((WindowsFormsHost)gdpMap.Children[0]).Child;
			if (blnOutPutImage)
			{
				chart.Width = 1080;
				chart.Height = 400;
			}
			else
			{
				// Needs the main window to be attached to a presentation source, since FromVisual
				// returns null otherwise; the device transform keeps the chart's apparent size on
				// high DPI screens.
				System.Windows.Media.Matrix transformToDevice = PresentationSource.FromVisual(Application.Current.MainWindow).CompositionTarget.TransformToDevice;
				double scaleX = transformToDevice.M11;
				double scaleY = transformToDevice.M22;
				chart.Width = (int)(400.0 * scaleX);
				chart.Height = (int)(340.0 * scaleY);
			}
			chart.ChartAreas.Clear();
			chart.ChartAreas.Add("GRAPH");
			ChartArea chartArea = chart.ChartAreas["GRAPH"];
			chartArea.AxisX.Title = AppResources.ResourceKeys.ElapsedSecondsAxisTitle();
			chartArea.AxisY.Title = AppResources.ResourceKeys.ConcentrationAxisTitle();
			// Total logged time: interval times gaps between records, e.g. 10 s and 31 records
			// give 300. With no records this is negative.
			int originalRange = this.getOriginalRange(mi, dataRecords);
			chartArea.AxisX.Minimum = 0.0;
			// With one or no records, or a zero interval, the range is 0 or less and the axis
			// maximum and interval of the freshly created area stay automatic.
			if (originalRange > 0)
			{
				chartArea.AxisX.Maximum = originalRange * 1.1;
				// getLabelInterval returns the range itself, e.g. range 300 gives maximum 330 and
				// one gridline at 300, leaving a 30 margin after the last point.
				chartArea.AxisX.Interval = this.getLabelInterval(originalRange);
			}
			chartArea.AxisY.Minimum = 0.0;
			// The maximum sits half a band above the last label at 5000 so that label's band fits
			// on the axis.
			chartArea.AxisY.Maximum = 5500.0;
			chartArea.AxisY.Interval = 1000.0;
			// Labels are centred on 0, 1000 and so on up to 5000, each spanning plus or minus 500.
			CustomLabel label = new CustomLabel(-500.0, 500.0, AppResources.ResourceKeys.ZeroLabel(), 0, LabelMarkStyle.None, GridTickTypes.Gridline);
			chartArea.AxisY.CustomLabels.Add(label);
			label = new CustomLabel(500.0, 1500.0, AppResources.ResourceKeys.Tick1000Label(), 0, LabelMarkStyle.None, GridTickTypes.Gridline);
			chartArea.AxisY.CustomLabels.Add(label);
			label = new CustomLabel(1500.0, 2500.0, AppResources.ResourceKeys.Tick2000Label(), 0, LabelMarkStyle.None, GridTickTypes.Gridline);
			chartArea.AxisY.CustomLabels.Add(label);
			label = new CustomLabel(2500.0, 3500.0, AppResources.ResourceKeys.Tick3000Label(), 0, LabelMarkStyle.None, GridTickTypes.Gridline);
			chartArea.AxisY.CustomLabels.Add(label);
			label = new CustomLabel(3500.0, 4500.0, AppResources.ResourceKeys.Tick4000Label(), 0, LabelMarkStyle.None, GridTickTypes.Gridline);
			chartArea.AxisY.CustomLabels.Add(label);
			label = new CustomLabel(4500.0, 5500.0, AppResources.ResourceKeys.Tick5000Label(), 0, LabelMarkStyle.None, GridTickTypes.Gridline);
			chartArea.AxisY.CustomLabels.Add(label);
			chartArea.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
			chartArea.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
			chartArea.AxisX.MajorGrid.Enabled = true;
			chartArea.AxisY.MajorGrid.Enabled = true;
			// The line has no name and the legends are cleared below, so this layout shows no
			// legend.
			Series series = new Series();
			series.ChartType = SeriesChartType.Line;
			series.MarkerStyle = MarkerStyle.Circle;
			series.MarkerColor = Color.FromArgb(255, 0, 0, 0);
			series.MarkerSize = 5;
			series.Color = Color.FromArgb(255, 0, 0, 0);
			int elapsed = 0;
			for (int i = 0; i < dataRecords.Count; i++)
			{
				// X is elapsed time, advancing by the logging interval per record, starting at 0.
				series.Points.AddXY((double)elapsed, (double)dataRecords[i].MeasuredValue);
				// The first record sits at 0 and record n at n times the interval; a zero interval
				// puts every point at 0.
				elapsed += mi.MData333.LoggingInterval1;
			}
			chart.Series.Clear();
			chart.Series.Add(series);
			chart.Legends.Clear();
			if (blnOutPutImage)
			{
				string filename = this.appInfo.TerminalConfigInfo.TempFolderPath + AppResources.ResourceKeys.ChartImageFilePrefix() + mi.MeasureKey + AppResources.ResourceKeys.ChartImageFileSuffix();
				chart.SaveImage(filename, ChartImageFormat.Png);
			}
		}

		private void Make333ChartOnlyAlarm(System.Windows.Controls.Grid gdpMap, MeasureInfo mi, bool blnOutPutImage = false)
		{
			List<Data333Detail1> dataRecords = mi.MData333.DataRecords;
			// The decision record supplies the measurement time and both thresholds and is read
			// without a check, so it must be present in decision mode.
			Data333Detail2 dataRecordDecision = mi.MData333.DataRecordDecision2;
			Chart chart = (Chart)((WindowsFormsHost)gdpMap.Children[0]).Child;
			if (blnOutPutImage)
			{
				chart.Width = 1080;
				chart.Height = 400;
			}
			else
			{
				// Unlike the other charts this size is not scaled for display DPI.
				chart.Width = 400;
				chart.Height = 340;
			}
			chart.ChartAreas.Clear();
			chart.ChartAreas.Add("GRAPH");
			ChartArea chartArea = chart.ChartAreas["GRAPH"];
			chartArea.AxisX.Title = AppResources.ResourceKeys.ElapsedSecondsAxisTitle();
			chartArea.AxisY.Title = AppResources.ResourceKeys.ConcentrationAxisTitle();
			// The X axis spans the measurement time, not the logged range; points are rescaled
			// onto it below.
			int timeOnChart = this.getTimeOnChart(mi);
			int originalRange = this.getOriginalRange(mi, dataRecords);
			chartArea.AxisX.Minimum = 0.0;
			chartArea.AxisX.Maximum = timeOnChart * 1.1;
			chartArea.AxisX.Interval = this.getLabelInterval(timeOnChart);
			// Y runs from 1 to 5.9 with five labelled bands centred on 1 to 5.
			chartArea.AxisY.Minimum = 1.0;
			chartArea.AxisY.Maximum = 5.9;
			chartArea.AxisY.Interval = 1.0;
			// A plotted value of 1 sits in the band with the zero label, 2 under Level1Label and
			// so on up to 5 under Level4Label.
			CustomLabel label = new CustomLabel(0.5, 1.5, AppResources.ResourceKeys.ZeroLabel(), 0, LabelMarkStyle.None, GridTickTypes.Gridline);
			chartArea.AxisY.CustomLabels.Add(label);
			label = new CustomLabel(1.5, 2.5, AppResources.ResourceKeys.Level1Label(), 0, LabelMarkStyle.None, GridTickTypes.Gridline);
			chartArea.AxisY.CustomLabels.Add(label);
			label = new CustomLabel(2.5, 3.5, AppResources.ResourceKeys.Level2Label(), 0, LabelMarkStyle.None, GridTickTypes.Gridline);
			chartArea.AxisY.CustomLabels.Add(label);
			label = new CustomLabel(3.5, 4.5, AppResources.ResourceKeys.Level3Label(), 0, LabelMarkStyle.None, GridTickTypes.Gridline);
			chartArea.AxisY.CustomLabels.Add(label);
			label = new CustomLabel(4.5, 5.5, AppResources.ResourceKeys.Level4Label(), 0, LabelMarkStyle.None, GridTickTypes.Gridline);
			chartArea.AxisY.CustomLabels.Add(label);
			chartArea.AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
			chartArea.AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
			chartArea.AxisX.MajorGrid.Enabled = true;
			chartArea.AxisY.MajorGrid.Enabled = true;
			// Color.FromArgb takes alpha, red, green, blue, so the three markers are green, yellow
			// and red.
			Series belowAl1Series = new Series();
			belowAl1Series.ChartType = SeriesChartType.Point;
			belowAl1Series.MarkerStyle = MarkerStyle.Circle;
			belowAl1Series.MarkerColor = Color.FromArgb(255, 0, 255, 0);
			belowAl1Series.MarkerSize = 5;
			Series al1Series = new Series();
			al1Series.ChartType = SeriesChartType.Point;
			al1Series.MarkerStyle = MarkerStyle.Circle;
			al1Series.MarkerColor = Color.FromArgb(255, 255, 255, 0);
			al1Series.MarkerSize = 5;
			Series al2Series = new Series();
			al2Series.ChartType = SeriesChartType.Point;
			al2Series.MarkerStyle = MarkerStyle.Circle;
			al2Series.MarkerColor = Color.FromArgb(255, 255, 0, 0);
			al2Series.MarkerSize = 5;
			int elapsed = 0;
			// Stretches logged time onto the measurement time axis, e.g. a measurement time of 60
			// over an original range of 300 gives 0.2. A range of 0, from one record or a zero
			// interval, places every point at time 0.
			double scale = (originalRange > 0) ? ((double)timeOnChart / (double)originalRange) : 0.0;
			for (int i = 0; i < dataRecords.Count; i++)
			{
				// With AL1 at 0 only one threshold applies: below AL2 is green and at or above is
				// red.
				if (dataRecordDecision.DeterminationThresholdAL1 == 0 && dataRecordDecision.DeterminationThresholdAL2 >= 1)
				{
					if (dataRecords[i].MeasuredValue < dataRecordDecision.DeterminationThresholdAL2)
					{
						belowAl1Series.Points.AddXY(elapsed * scale, (double)dataRecords[i].MeasuredValue);
					}
					else
					{
						al2Series.Points.AddXY(elapsed * scale, (double)dataRecords[i].MeasuredValue);
					}
				}
				else if (dataRecordDecision.DeterminationThresholdAL1 == dataRecordDecision.DeterminationThresholdAL2 && dataRecordDecision.DeterminationThresholdAL2 >= 1)
				{
					if (dataRecords[i].MeasuredValue < dataRecordDecision.DeterminationThresholdAL2)
					{
						al1Series.Points.AddXY(elapsed * scale, (double)dataRecords[i].MeasuredValue);
					}
					else
					{
						al2Series.Points.AddXY(elapsed * scale, (double)dataRecords[i].MeasuredValue);
					}
				}
				else if (dataRecordDecision.DeterminationThresholdAL1 >= 1 && dataRecordDecision.DeterminationThresholdAL2 > dataRecordDecision.DeterminationThresholdAL1)
				{
					if (dataRecords[i].MeasuredValue < dataRecordDecision.DeterminationThresholdAL1)
					{
						belowAl1Series.Points.AddXY(elapsed * scale, (double)dataRecords[i].MeasuredValue);
					}
					else if (dataRecords[i].MeasuredValue < dataRecordDecision.DeterminationThresholdAL2)
					{
						al1Series.Points.AddXY(elapsed * scale, (double)dataRecords[i].MeasuredValue);
					}
					else
					{
						al2Series.Points.AddXY(elapsed * scale, (double)dataRecords[i].MeasuredValue);
					}
				}
				// Elapsed time advances even for records no branch plotted, so later points keep
				// their positions.
				elapsed += mi.MData333.LoggingInterval1;
			}
			// Added in green, yellow, red order, which is also the order the legend lists them in.
			chart.Series.Clear();
			chart.Series.Add(belowAl1Series);
			chart.Series.Add(al1Series);
			chart.Series.Add(al2Series);
			chart.Legends.Clear();
			// Names are set after the series are added; the legend shows them once drawn.
			belowAl1Series.Name = AppResources.ResourceKeys.BelowAl1SeriesName();
			al1Series.Name = AppResources.ResourceKeys.Al1OrAboveSeriesName();
			al2Series.Name = AppResources.ResourceKeys.Al2OrAboveSeriesName();
			// The legend is attached to the GRAPH area and left-aligned; position and order keep
			// their defaults.
			Legend legend = new Legend();
			legend.DockedToChartArea = "GRAPH";
			legend.Alignment = System.Drawing.StringAlignment.Near;
			chart.Legends.Add(legend);
			if (blnOutPutImage)
			{
				// Same name pattern as the other chart drawers, so one measure key always maps to
				// one image path.
				string filename = this.appInfo.TerminalConfigInfo.TempFolderPath + AppResources.ResourceKeys.ChartImageFilePrefix() + mi.MeasureKey + AppResources.ResourceKeys.ChartImageFileSuffix();
				chart.SaveImage(filename, ChartImageFormat.Png);
			}
		}

		private int getTimeOnChart(MeasureInfo mi)
		{
			// Read directly from the decision record, so a null DataRecordDecision2 throws here.
			return mi.MData333.DataRecordDecision2.MeasurementTime;
		}

		private int getOriginalRange(MeasureInfo mi, List<Data333Detail1> dataRecords)
		{
			// Count minus one gaps, e.g. one record gives 0 and none gives minus the interval,
			// both treated by the callers as no usable range.
			return mi.MData333.LoggingInterval1 * (dataRecords.Count - 1);
		}

		/// <summary>
		/// Returns the span unchanged, so each axis gets gridlines only at 0 and at the span's end.
		/// </summary>
		private int getLabelInterval(int timeOnChart)
		{
			return timeOnChart;
		}

		/// <summary>
		/// Only appInfo is read by the drawing code, for the temp folder path when saving images.
		/// </summary>
		protected AppInfo appInfo;

		protected XmlOperatorLibrary xmlOperator;

		protected FileOperatorLibrary fileOperator;
	}
}
