// Stand-in for SharpKml.Core's SharpKml.Dom namespace (the library is not served here): only the elements
// and members XaiConnect builds, each writing its KML 2.2 tag in schema order.
using System;
using System.Collections.Generic;
using System.Xml;
using SharpKml.Base;

namespace SharpKml.Dom
{
    /// <summary>高度の基準</summary>
    public enum AltitudeMode { ClampToGround, RelativeToGround, Absolute }

    /// <summary>スタイルの状態</summary>
    public enum StyleState { Normal, Highlight }

    /// <summary>ホットスポットの単位</summary>
    public enum Unit { Fraction, Pixel, InsetPixel }

    /// <summary>id を持つKMLオブジェクト</summary>
    public abstract class KmlObject : Element
    {
        /// <summary>id</summary>
        public string Id { get; set; }

        internal override void WriteAttributes(XmlWriter writer)
        {
            if (this.Id != null)
            {
                writer.WriteAttributeString("id", this.Id);
            }
        }
    }

    /// <summary>ルート要素 kml</summary>
    public class Kml : Element
    {
        /// <summary>最上位の地物</summary>
        public Feature Feature { get; set; }

        internal override string TagName => "kml";

        internal override void WriteChildren(XmlWriter writer)
        {
            this.Feature?.Write(writer);
        }
    }

    /// <summary>説明文</summary>
    public class Description : Element
    {
        /// <summary>本文</summary>
        public string Text { get; set; }

        internal override string TagName => "description";

        internal override void WriteChildren(XmlWriter writer)
        {
            writer.WriteString(this.Text ?? string.Empty);
        }
    }

    /// <summary>地物の基底クラス</summary>
    public abstract class Feature : KmlObject
    {
        private readonly List<StyleSelector> styles = new List<StyleSelector>();

        /// <summary>名前</summary>
        public string Name { get; set; }
        /// <summary>表示するかどうか</summary>
        public bool? Visibility { get; set; }
        /// <summary>説明</summary>
        public Description Description { get; set; }
        /// <summary>スタイルURL</summary>
        public Uri StyleUrl { get; set; }

        /// <summary>スタイルを追加する</summary>
        public void AddStyle(StyleSelector style)
        {
            // A style that already belongs to another feature is added here without any check,
            // unlike SharpKml, which throws InvalidOperationException when the element already has
            // a parent. Code that works with this stub can fail there when one style is shared, so
            // clone the style before adding it.
            this.styles.Add(style);
        }

        internal override void WriteChildren(XmlWriter writer)
        {
            WriteValue(writer, "name", this.Name);
            WriteValue(writer, "visibility", this.Visibility);
            this.Description?.Write(writer);
            WriteValue(writer, "styleUrl", this.StyleUrl);
            foreach (StyleSelector style in this.styles)
            {
                style.Write(writer);
            }
        }
    }

    /// <summary>地物を入れる器</summary>
    public abstract class Container : Feature
    {
        private readonly List<Feature> features = new List<Feature>();

        /// <summary>地物を追加する</summary>
        public void AddFeature(Feature feature)
        {
            // A feature that already sits in another container is added here without any check,
            // unlike SharpKml, which throws InvalidOperationException when the element already has
            // a parent. Code that works with this stub can fail there when one feature is reused,
            // so clone the feature before adding it.
            this.features.Add(feature);
        }

        internal override void WriteChildren(XmlWriter writer)
        {
            base.WriteChildren(writer);
            foreach (Feature feature in this.features)
            {
                feature.Write(writer);
            }
        }
    }

    /// <summary>Document</summary>
    public class Document : Container
    {
        internal override string TagName => "Document";
    }

    /// <summary>Folder</summary>
    public class Folder : Container
    {
        internal override string TagName => "Folder";
    }

    /// <summary>Placemark</summary>
    public class Placemark : Feature
    {
        /// <summary>形状</summary>
        public Geometry Geometry { get; set; }

        internal override string TagName => "Placemark";

        internal override void WriteChildren(XmlWriter writer)
        {
            base.WriteChildren(writer);
            this.Geometry?.Write(writer);
        }
    }

    /// <summary>形状の基底クラス</summary>
    public abstract class Geometry : KmlObject
    {
    }

    /// <summary>座標の並び</summary>
    public class CoordinateCollection : Element, IEnumerable<Vector>
    {
        private readonly List<Vector> points = new List<Vector>();

        /// <summary>座標の数</summary>
        public int Count => this.points.Count;

        /// <summary>座標を追加する</summary>
        public void Add(Vector point)
        {
            this.points.Add(point);
        }

        /// <summary>座標を空にする</summary>
        public void Clear()
        {
            this.points.Clear();
        }

        /// <summary>座標を列挙する</summary>
        public IEnumerator<Vector> GetEnumerator() => this.points.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this.GetEnumerator();

        internal override string TagName => "coordinates";

        internal override void WriteChildren(XmlWriter writer)
        {
            writer.WriteString(string.Join(" ", this.points));
        }
    }

    /// <summary>Point</summary>
    public class Point : Geometry
    {
        /// <summary>座標</summary>
        public Vector Coordinate { get; set; }
        /// <summary>高度の基準</summary>
        public AltitudeMode? AltitudeMode { get; set; }

        internal override string TagName => "Point";

        internal override void WriteChildren(XmlWriter writer)
        {
            WriteValue(writer, "altitudeMode", this.AltitudeMode);
            WriteValue(writer, "coordinates", this.Coordinate);
        }
    }

    /// <summary>LineString</summary>
    public class LineString : Geometry
    {
        /// <summary>座標の並び</summary>
        public CoordinateCollection Coordinates { get; set; }
        /// <summary>地面まで壁を伸ばすかどうか</summary>
        public bool? Extrude { get; set; }
        /// <summary>地形に沿わせるかどうか</summary>
        public bool? Tessellate { get; set; }
        /// <summary>高度の基準</summary>
        public AltitudeMode? AltitudeMode { get; set; }

        internal override string TagName => "LineString";

        internal override void WriteChildren(XmlWriter writer)
        {
            WriteValue(writer, "extrude", this.Extrude);
            WriteValue(writer, "tessellate", this.Tessellate);
            WriteValue(writer, "altitudeMode", this.AltitudeMode);
            this.Coordinates?.Write(writer);
        }
    }

    /// <summary>スタイルの基底クラス</summary>
    public abstract class StyleSelector : KmlObject
    {
    }

    /// <summary>Style</summary>
    public class Style : StyleSelector
    {
        /// <summary>アイコンのスタイル</summary>
        public IconStyle Icon { get; set; }
        /// <summary>ラベルのスタイル</summary>
        public LabelStyle Label { get; set; }
        /// <summary>線のスタイル</summary>
        public LineStyle Line { get; set; }
        /// <summary>面のスタイル</summary>
        public PolygonStyle Polygon { get; set; }
        /// <summary>一覧のスタイル</summary>
        public ListStyle List { get; set; }

        internal override string TagName => "Style";

        internal override void WriteChildren(XmlWriter writer)
        {
            this.Icon?.Write(writer);
            this.Label?.Write(writer);
            this.Line?.Write(writer);
            this.Polygon?.Write(writer);
            this.List?.Write(writer);
        }
    }

    /// <summary>StyleMap（通常時・強調時の組）</summary>
    public class StyleMapCollection : StyleSelector
    {
        private readonly List<Pair> pairs = new List<Pair>();

        /// <summary>組を追加する</summary>
        public void Add(Pair pair)
        {
            this.pairs.Add(pair);
        }

        internal override string TagName => "StyleMap";

        internal override void WriteChildren(XmlWriter writer)
        {
            foreach (Pair pair in this.pairs)
            {
                pair.Write(writer);
            }
        }
    }

    /// <summary>StyleMap の組</summary>
    public class Pair : KmlObject
    {
        /// <summary>状態</summary>
        public StyleState? State { get; set; }
        /// <summary>スタイルURL</summary>
        public Uri StyleUrl { get; set; }

        internal override string TagName => "Pair";

        internal override void WriteChildren(XmlWriter writer)
        {
            WriteValue(writer, "key", this.State);
            WriteValue(writer, "styleUrl", this.StyleUrl);
        }
    }

    /// <summary>色を持つスタイル</summary>
    public abstract class ColorStyle : KmlObject
    {
        /// <summary>色</summary>
        public Color32? Color { get; set; }

        internal override void WriteChildren(XmlWriter writer)
        {
            WriteValue(writer, "color", this.Color);
        }
    }

    /// <summary>LineStyle</summary>
    public class LineStyle : ColorStyle
    {
        /// <summary>線の幅</summary>
        public double? Width { get; set; }

        internal override string TagName => "LineStyle";

        internal override void WriteChildren(XmlWriter writer)
        {
            base.WriteChildren(writer);
            WriteValue(writer, "width", this.Width);
        }
    }

    /// <summary>PolyStyle</summary>
    public class PolygonStyle : ColorStyle
    {
        internal override string TagName => "PolyStyle";
    }

    /// <summary>LabelStyle</summary>
    public class LabelStyle : ColorStyle
    {
        /// <summary>倍率</summary>
        public double? Scale { get; set; }

        internal override string TagName => "LabelStyle";

        internal override void WriteChildren(XmlWriter writer)
        {
            base.WriteChildren(writer);
            WriteValue(writer, "scale", this.Scale);
        }
    }

    /// <summary>IconStyle</summary>
    public class IconStyle : ColorStyle
    {
        /// <summary>倍率</summary>
        public double? Scale { get; set; }
        /// <summary>アイコン</summary>
        public IconLink Icon { get; set; }
        /// <summary>ホットスポット</summary>
        public Hotspot Hotspot { get; set; }

        internal override string TagName => "IconStyle";

        internal override void WriteChildren(XmlWriter writer)
        {
            base.WriteChildren(writer);
            WriteValue(writer, "scale", this.Scale);
            this.Icon?.Write(writer);
            this.Hotspot?.Write(writer);
        }

        /// <summary>アイコンの参照先</summary>
        public class IconLink : Element
        {
            /// <summary>参照先</summary>
            public Uri Href { get; set; }

            /// <summary>参照先を指定して作る</summary>
            public IconLink(Uri href)
            {
                this.Href = href;
            }

            internal override string TagName => "Icon";

            internal override void WriteChildren(XmlWriter writer)
            {
                WriteValue(writer, "href", this.Href);
            }
        }
    }

    /// <summary>hotSpot</summary>
    public class Hotspot : Element
    {
        /// <summary>X</summary>
        public double X { get; set; }
        /// <summary>Y</summary>
        public double Y { get; set; }
        /// <summary>Xの単位</summary>
        public Unit XUnits { get; set; }
        /// <summary>Yの単位</summary>
        public Unit YUnits { get; set; }

        internal override string TagName => "hotSpot";

        internal override void WriteAttributes(XmlWriter writer)
        {
            writer.WriteAttributeString("x", ToKmlString(this.X));
            writer.WriteAttributeString("y", ToKmlString(this.Y));
            writer.WriteAttributeString("xunits", UnitName(this.XUnits));
            writer.WriteAttributeString("yunits", UnitName(this.YUnits));
        }

        private static string UnitName(Unit unit)
        {
            return unit == Unit.Fraction ? "fraction" : unit == Unit.Pixel ? "pixels" : "insetPixels";
        }
    }

    /// <summary>ListStyle</summary>
    public class ListStyle : KmlObject
    {
        private readonly List<ItemIcon> itemIcons = new List<ItemIcon>();

        /// <summary>一覧用アイコンを追加する</summary>
        public void AddItemIcon(ItemIcon icon)
        {
            this.itemIcons.Add(icon);
        }

        internal override string TagName => "ListStyle";

        internal override void WriteChildren(XmlWriter writer)
        {
            foreach (ItemIcon icon in this.itemIcons)
            {
                icon.Write(writer);
            }
        }
    }

    /// <summary>ItemIcon</summary>
    public class ItemIcon : KmlObject
    {
        /// <summary>参照先</summary>
        public Uri Href { get; set; }

        internal override string TagName => "ItemIcon";

        internal override void WriteChildren(XmlWriter writer)
        {
            WriteValue(writer, "href", this.Href);
        }
    }
}
