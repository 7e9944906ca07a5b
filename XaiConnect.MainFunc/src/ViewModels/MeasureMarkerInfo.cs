/*
 * Holds one map marker with position, identifier and either alert data or speed and time data. Its
 * two constructors each fill one of those shapes and give the other shape's fields fixed defaults.
 */
#region

using System;

#endregion

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels {
    public class MeasureMarkerInfo {
        public int Id { get; set; }
        public String AlertDateTime { get; set; }
        public double Lon { get; set; }
        public double Lat { get; set; }
        public string PeekValueLabel { get; set; }
        public double PeekValue { get; set; }
        public int Time { get; set; }
        public double SpeedWheel { get; set; }

        /// <summary>
        /// Builds an alert marker from a timestamp string, a label and a value. SpeedWheel and Time
        /// are set to 0, so a reader cannot tell an alert marker from a point whose speed and time
        /// were really zero.
        /// </summary>
        public MeasureMarkerInfo(int id, string alertDateTime, Double lon, Double lat, string peekValueLabel,
            double peekValue) {
            Id = id;
            AlertDateTime = alertDateTime;
            Lon = lon;
            Lat = lat;
            PeekValueLabel = peekValueLabel;
            PeekValue = peekValue;
            SpeedWheel = 0;
            Time = 0;
        }

        /// <summary>
        /// Builds a speed and time marker. AlertDateTime and PeekValueLabel become empty strings,
        /// and PeekValue is left at its default 0.
        /// </summary>
        public MeasureMarkerInfo(int id, Double lon, Double lat, double speedWheel, int time) {
            Id = id;
            AlertDateTime = "";
            Lon = lon;
            Lat = lat;
            PeekValueLabel = "";
            SpeedWheel = speedWheel;
            Time = time;
        }
    }
}
