// Stand-in for SharpKml.Core's SharpKml.Base namespace (the library is not served here): only the members
// XaiConnect calls. Element trees are written as real KML 2.2 by Serializer and KmlFile.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;

namespace SharpKml.Base
{
    /// <summary>
    /// KML要素の基底クラス
    /// </summary>
    public abstract class Element
    {
        /// <summary>KML 2.2の名前空間</summary>
        internal const string KmlNamespace = "http://www.opengis.net/kml/2.2";

        /// <summary>要素のタグ名</summary>
        internal abstract string TagName { get; }

        /// <summary>属性を書き込む</summary>
        internal virtual void WriteAttributes(XmlWriter writer)
        {
        }

        /// <summary>子要素を書き込む</summary>
        internal virtual void WriteChildren(XmlWriter writer)
        {
        }

        /// <summary>要素全体を書き込む</summary>
        internal void Write(XmlWriter writer)
        {
            writer.WriteStartElement(this.TagName, KmlNamespace);
            this.WriteAttributes(writer);
            this.WriteChildren(writer);
            writer.WriteEndElement();
        }

        /// <summary>値を持つ場合だけ単純要素を書き込む</summary>
        internal static void WriteValue(XmlWriter writer, string name, object value)
        {
            if (value == null)
            {
                return;
            }
            writer.WriteElementString(name, KmlNamespace, ToKmlString(value));
        }

        /// <summary>値をKMLの文字列にする</summary>
        internal static string ToKmlString(object value)
        {
            switch (value)
            {
                case bool b: return b ? "1" : "0";
                case double d: return d.ToString("R", CultureInfo.InvariantCulture);
                case Uri u: return u.OriginalString;
                case Enum e:
                    string name = e.ToString();
                    return char.ToLowerInvariant(name[0]) + name.Substring(1);
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>子要素ごと複製する</summary>
        internal Element DeepCopy()
        {
            Element copy = (Element)this.MemberwiseClone();
            for (Type type = this.GetType(); type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(copy, CopyValue(field.GetValue(this)));
                }
            }
            return copy;
        }

        private static object CopyValue(object value)
        {
            if (value is Element element)
            {
                return element.DeepCopy();
            }
            if (value is Vector vector)
            {
                return new Vector(vector.Latitude, vector.Longitude) { Altitude = vector.Altitude };
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item));
                }
                return copy;
            }
            return value;
        }
    }

    /// <summary>
    /// 色（KMLの aabbggrr）
    /// </summary>
    public struct Color32
    {
        /// <summary>アルファ</summary>
        public byte Alpha { get; }
        /// <summary>青</summary>
        public byte Blue { get; }
        /// <summary>緑</summary>
        public byte Green { get; }
        /// <summary>赤</summary>
        public byte Red { get; }

        /// <summary>
        /// アルファ・青・緑・赤の順に指定して色を作る
        /// </summary>
        public Color32(byte alpha, byte blue, byte green, byte red)
        {
            this.Alpha = alpha;
            this.Blue = blue;
            this.Green = green;
            this.Red = red;
        }

        /// <summary>KMLの16進表記（aabbggrr）</summary>
        public override string ToString()
        {
            return this.Alpha.ToString("x2") + this.Blue.ToString("x2") + this.Green.ToString("x2") + this.Red.ToString("x2");
        }
    }

    /// <summary>
    /// 座標（緯度・経度・高度）
    /// </summary>
    public class Vector
    {
        /// <summary>緯度</summary>
        public double Latitude { get; set; }
        /// <summary>経度</summary>
        public double Longitude { get; set; }
        /// <summary>高度</summary>
        public double? Altitude { get; set; }

        /// <summary>緯度・経度で作る</summary>
        public Vector(double latitude, double longitude)
        {
            this.Latitude = latitude;
            this.Longitude = longitude;
        }

        /// <summary>緯度・経度・高度で作る</summary>
        public Vector(double latitude, double longitude, double altitude) : this(latitude, longitude)
        {
            this.Altitude = altitude;
        }

        /// <summary>KMLの座標表記（経度,緯度[,高度]）</summary>
        public override string ToString()
        {
            string text = Element.ToKmlString(this.Longitude) + "," + Element.ToKmlString(this.Latitude);
            return this.Altitude.HasValue ? text + "," + Element.ToKmlString(this.Altitude.Value) : text;
        }
    }

    /// <summary>
    /// 要素をKML文書にする
    /// </summary>
    public class Serializer
    {
        /// <summary>直前に作ったKML文書</summary>
        public string Xml { get; private set; }

        /// <summary>
        /// 要素をKML文書にして Xml に置く
        /// </summary>
        public void Serialize(Element root)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Write(root, stream);
                this.Xml = Encoding.UTF8.GetString(stream.ToArray()).TrimStart('\uFEFF');
            }
        }

        /// <summary>要素をUTF-8のKML文書としてストリームに書く</summary>
        internal static void Write(Element root, Stream stream)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                writer.WriteStartDocument();
                root.Write(writer);
                writer.WriteEndDocument();
            }
        }
    }
}
