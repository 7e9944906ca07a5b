/*
 * Holds one point of a line: longitude, latitude, an integer horizontal accuracy and a wheel
 * speed, all set by the constructor and still writable afterwards.
 */
#region


#endregion

namespace PeltaLio.XaiConnect.MainFunc.Class.ViewModels {
    public class MeasureLineInfo {
        public double Lon { get; set; }
        public double Lat { get; set; }
        public int AccuracyHorizon { get; set; }
        public double SpeedWheel { get; set; }

        public MeasureLineInfo(double lon, double lat, int accuracyHorizon, double speedWheel) {
            Lon = lon;
            Lat = lat;
            AccuracyHorizon = accuracyHorizon;
            SpeedWheel = speedWheel;
        }
    }
}
