// Stand-in for MKCoolsoft.GPXLib (not served here): only the members XaiConnect calls. Track points and
// waypoints are kept in memory and SaveToFile writes them as a GPX 1.1 file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;

namespace MKCoolsoft.GPXLib
{
    /// <summary>
    /// ウェイポイント（トラックポイントにも使う）
    /// </summary>
    public class Wpt
    {
        /// <summary>名前</summary>
        public string Name { get; set; }
        /// <summary>コメント</summary>
        public string Cmt { get; set; }
        /// <summary>緯度</summary>
        public decimal Lat { get; set; }
        /// <summary>経度</summary>
        public decimal Lon { get; set; }
        /// <summary>標高</summary>
        public decimal Ele { get; set; }
        /// <summary>時刻（UTC）</summary>
        public DateTime Time { get; set; }
        /// <summary>標高を出力するかどうか</summary>
        public bool EleSpecified { get; set; }
        /// <summary>時刻を出力するかどうか</summary>
        public bool TimeSpecified { get; set; }

        /// <summary>要素名を指定してGPXに書き込む</summary>
        internal void Write(XmlWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName, GPXLib.GpxNamespace);
            writer.WriteAttributeString("lat", this.Lat.ToString(CultureInfo.InvariantCulture));
            writer.WriteAttributeString("lon", this.Lon.ToString(CultureInfo.InvariantCulture));
            if (this.EleSpecified)
            {
                writer.WriteElementString("ele", GPXLib.GpxNamespace, this.Ele.ToString(CultureInfo.InvariantCulture));
            }
            if (this.TimeSpecified)
            {
                writer.WriteElementString("time", GPXLib.GpxNamespace, this.Time.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture));
            }
            if (this.Name != null)
            {
                writer.WriteElementString("name", GPXLib.GpxNamespace, this.Name);
            }
            if (this.Cmt != null)
            {
                writer.WriteElementString("cmt", GPXLib.GpxNamespace, this.Cmt);
            }
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// GPXデータ（ウェイポイントとトラック）
    /// </summary>
    public class GPXLib
    {
        /// <summary>GPX 1.1の名前空間</summary>
        internal const string GpxNamespace = "http://www.topografix.com/GPX/1/1";

        /// <summary>トラック名ごとのトラックポイントの並び</summary>
        private readonly List<KeyValuePair<string, List<Wpt>>> tracks = new List<KeyValuePair<string, List<Wpt>>>();

        /// <summary>ウェイポイント一覧</summary>
        public List<Wpt> WptList { get; set; } = new List<Wpt>();

        /// <summary>
        /// トラックポイントを追加する（トラックが無ければ作る）
        /// </summary>
        /// <param name="trackName">トラック名</param>
        /// <param name="pointIndex">トラック内のポイント番号</param>
        /// <param name="point">トラックポイント</param>
        public void AddTrackPoint(string trackName, int pointIndex, Wpt point)
        {
            List<Wpt> points = this.tracks.Find(track => track.Key == trackName).Value;
            if (points == null)
            {
                points = new List<Wpt>();
                this.tracks.Add(new KeyValuePair<string, List<Wpt>>(trackName, points));
            }
            points.Insert(Math.Min(pointIndex, points.Count), point);
        }

        /// <summary>
        /// GPX 1.1ファイルとして保存する
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        public void SaveToFile(string fileName)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("gpx", GpxNamespace);
                writer.WriteAttributeString("version", "1.1");
                writer.WriteAttributeString("creator", "MKCoolsoft.GPXLib");
                foreach (Wpt wpt in this.WptList)
                {
                    wpt.Write(writer, "wpt");
                }
                foreach (KeyValuePair<string, List<Wpt>> track in this.tracks)
                {
                    writer.WriteStartElement("trk", GpxNamespace);
                    writer.WriteElementString("name", GpxNamespace, track.Key);
                    writer.WriteStartElement("trkseg", GpxNamespace);
                    foreach (Wpt point in track.Value)
                    {
                        point.Write(writer, "trkpt");
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }
    }
}
