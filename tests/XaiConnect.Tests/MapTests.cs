/*
 * Builds a single 707 measurement, loads it into a MeasureRecord with
 * MapFileExporter.PopulateRecord, and has AppendGpsEntries fill four StringBuilders (markers,
 * alarm lines, normal lines and flags) under a GPS filter option. Each builder's text goes through
 * GetMapDataString, loses its trailing comma, and is parsed as a JSON array through the
 * JSON-to-XML reader. Each array item thus becomes an XElement whose properties are child
 * elements. The points are chosen so that the accuracy limit, the speed limit, the missing
 * position and the 30-second flag spacing each decide one point.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using App.MeasureCharts;
using PeltaLio.XaiConnect.CommonXaiConnect.Class;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.DataInfo;
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using PeltaLio.XaiConnect.MainFunc.Class.ViewModels;
using Xunit;

namespace PeltaLio.XaiConnect.Tests
{
    /// <summary>
    /// Part 002's map: the marker, line and flag lists MapFileExporter builds for the map page, read
    /// back as the JSON arrays the map script parses.
    /// </summary>
    public class MapTests
    {
        private static Data707DetailDisp Point(int id, double lon, int accuracy, double speed, int elapsed)
        {
            // Latitude is derived from longitude, so the assertions identify points by longitude
            // alone.
            return new Data707DetailDisp { Id = id, Longitude = lon, Latitude = lon - 104.1, AccuracyHorizon = accuracy, SpeedWheel = speed, ElapsedTime = elapsed };
        }

        /// <summary>A map list as the map host hands it to the page, parsed as JSON.</summary>
        private static XElement[] Parse(StringBuilder list)
        {
            // Parsing requires the text to be a JSON array once surrounding whitespace and the
            // trailing comma are removed.
            string text = CommonXaiConnectUtil.GetMapDataString(list).Trim().TrimEnd(',');
            // The factory exposes JSON as XML: the root element holds one child per array item,
            // and each object property becomes a child element named after it.
            using (XmlDictionaryReader reader = JsonReaderWriterFactory.CreateJsonReader(Encoding.UTF8.GetBytes(text), XmlDictionaryReaderQuotas.Max))
            {
                return XElement.Load(reader).Elements().ToArray();
            }
        }

        private static double[] Lons(XElement[] items)
        {
            // The explicit double conversion parses the element's text and throws if an item has
            // no lon element.
            return items.Select(item => (double)item.Element("lon")).ToArray();
        }

        [Fact]
        public void MapEntriesKeepAccurateSlowPointsAndFlagEveryThirtySeconds()
        {
            var measure = new MeasureInfo
            {
                MeasureKey = "M707",
                Profile = new ProfileInfo { DetectorType = (int)CommonEnum.DataTypes.Type707, FinalBumpTestDate = "2026/12/01 09:00:00" },
                MData707 = new Data707 { StartDateTime = "2026/12/11 10:00:00", EndDateTime = "2026/12/11 11:00:00", DataRecords = new List<Data707Detail>(), DataDisp = new List<Data707Disp>
                {
                    new Data707Disp { Id = 1, DispPeekAlertDateTime = "2026/12/11 10:30:00", DispPeekLongitude = 139.7, DispPeekLatitude = 35.6, DispPeekLevel = (int)CommonEnum.Range707.S, DispPeekConcentrationLevel = 2,
                        DataDispRecords = new List<Data707DetailDisp>
                        {
                            Point(1, 139.70, 3, 4, 10),   // kept; first flag
                            Point(2, 139.71, 9, 4, 10),   // too inaccurate for the lines, still counts for the flags
                            Point(3, 139.72, 3, 8, 10),   // too fast: dropped everywhere, adds no time
                            Point(4, 139.73, 3, 5, 20),   // kept; 30 s after the first flag
                            Point(5, 0, 3, 5, 40),        // no position
                        } },
                } },
            };
            var record = new MeasureRecord(new AppInfo { TerminalConfigInfo = new TerminalConfigInfo(), AppConfigInfo = new AppConfigInfo() }, false);
            var exporter = new MapFileExporter();
            // The call must return true before the record's map lists are used.
            Assert.True(exporter.PopulateRecord(measure, ref record, true, null));

            // The accuracy limit is 5 and the speed limit 6. Point 2 (accuracy 9) fails the first,
            // point 3 (speed 8) fails the second, and flag spacing is switched on.
            var option = new ViewGpsOptionInfo { IsValidHorizontalAccuracy = true, HorizontalAccuracy = 5, IsValidMaxWalkingSpeed = true, MaxWalkingSpeed = 6, IsValidMaxWalkingFlag = true };
            var markers = new StringBuilder();
            var alarmLines = new StringBuilder();
            var lines = new StringBuilder();
            var flags = new StringBuilder();
            // The selection list holds M707_1, and with it the display block is drawn, as the
            // asserts below show.
            exporter.AppendGpsEntries(new ObservableCollection<MeasureRecord> { record }, option, new List<string> { "M707_1" }, markers, alarmLines, lines, flags);

            // A single marker for the single display block, and its option value is expected to be
            // 1.
            XElement marker = Assert.Single(Parse(markers));
            Assert.Equal("M707", (string)marker.Element("key"));
            Assert.Equal(1, (int)marker.Element("option"));
            // Only points 1 and 4 remain: 2 fails the accuracy limit, 3 the speed limit, and 5 has
            // no position.
            Assert.Equal(new[] { 139.70, 139.73 }, Lons(Parse(lines)));
            XElement[] alarm = Parse(alarmLines);
            Assert.Equal(new[] { 139.70, 139.73 }, Lons(alarm));
            Assert.All(alarm, item => Assert.Equal("1", (string)item.Element("line")));
            // Point 1 gets the first flag. The elapsed times of points 2 and 4 (10 + 20 = 30 s)
            // reach the spacing at point 4, and point 3's 10 s is not added because it was dropped
            // for speed.
            Assert.Equal(new[] { 139.70, 139.73 }, Lons(Parse(flags)));
        }
    }
}
