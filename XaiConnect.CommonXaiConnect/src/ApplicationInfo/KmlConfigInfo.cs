/*
 * Holds the colors and outline widths for four measurement-result bands, [S], [L], [H] and 4-20mA,
 * plus a digit setting, all read and written as XML elements by XmlSerializer. Each band is drawn
 * as an outline and as a filled area. Every color is split into separate alpha, red, green and
 * blue bytes, so each channel ranges from 0 to 255. XmlSerializer builds the object through the
 * parameterless constructor and then sets only the elements it finds in the XML. The constructor's
 * values therefore act as defaults for any element a settings file leaves out.
 */
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo
{
	/// <summary>
	/// KML設定情報クラス
	/// </summary>
	[XmlRoot("KmlConfigInfo")]
    public class KmlConfigInfo
    {
        /// <summary>
        /// 測定結果[S]範囲のライン幅Aの色
        /// </summary>
        [XmlElement("RangeSLineColorA")]
        public byte RangeSLineColorA { get; set; }

        /// <summary>
        /// 測定結果[S]あり範囲のライン幅Rの色
        /// </summary>
        [XmlElement("RangeSLineColorR")]
        public byte RangeSLineColorR { get; set; }

        /// <summary>
        /// 測定結果[S]あり範囲のライン幅Gの色
        /// </summary>
        [XmlElement("RangeSLineColorG")]
        public byte RangeSLineColorG { get; set; }

        /// <summary>
        /// 測定結果[S]あり範囲のライン幅Bの色
        /// </summary>
        [XmlElement("RangeSLineColorB")]
        public byte RangeSLineColorB { get; set; }

        /// <summary>
        /// 測定結果[L]あり範囲のライン幅Aの色
        /// </summary>
        [XmlElement("RangeLLineColorA")]
        public byte RangeLLineColorA { get; set; }

        /// <summary>
        /// 測定結果[L]あり範囲のライン幅Rの色
        /// </summary>
        [XmlElement("RangeLLineColorR")]
        public byte RangeLLineColorR { get; set; }

        /// <summary>
        /// 測定結果[L]あり範囲のライン幅Gの色
        /// </summary>
        [XmlElement("RangeLLineColorG")]
        public byte RangeLLineColorG { get; set; }

        /// <summary>
        /// 測定結果[L]あり範囲のライン幅Bの色
        /// </summary>
        [XmlElement("RangeLLineColorB")]
        public byte RangeLLineColorB { get; set; }

        /// <summary>
        /// 測定結果[H]あり範囲のライン幅Aの色
        /// </summary>
        [XmlElement("RangeHLineColorA")]
        public byte RangeHLineColorA { get; set; }

        /// <summary>
        /// 測定結果[H]あり範囲のライン幅Rの色
        /// </summary>
        [XmlElement("RangeHLineColorR")]
        public byte RangeHLineColorR { get; set; }

        /// <summary>
        /// 測定結果[H]あり範囲のライン幅Gの色
        /// </summary>
        [XmlElement("RangeHLineColorG")]
        public byte RangeHLineColorG { get; set; }

        /// <summary>
        /// 測定結果[H]あり範囲のライン幅Bの色
        /// </summary>
        [XmlElement("RangeHLineColorB")]
        public byte RangeHLineColorB { get; set; }

        /// <summary>
        /// 測定結果4-20mA範囲のライン幅Aの色
        /// </summary>
        [XmlElement("Over4LineColorA")]
        public byte Over4LineColorA { get; set; }

        /// <summary>
        /// 測定結果4-20mA範囲のライン幅Rの色
        /// </summary>
        [XmlElement("Over4LineColorR")]
        public byte Over4LineColorR { get; set; }

        /// <summary>
        /// 測定結果4-20mA範囲のライン幅Gの色
        /// </summary>
        [XmlElement("Over4LineColorG")]
        public byte Over4LineColorG { get; set; }

        /// <summary>
        /// 測定結果4-20mA範囲のライン幅Bの色
        /// </summary>
        [XmlElement("Over4LineColorB")]
        public byte Over4LineColorB { get; set; }

        /// <summary>
        /// 測定結果[S]あり範囲の面Aの色
        /// </summary>
        [XmlElement("RangeSPolygonColorA")]
        public byte RangeSPolygonColorA { get; set; }

        /// <summary>
        /// 測定結果[S]あり範囲の面Rの色
        /// </summary>
        [XmlElement("RangeSPolygonColorR")]
        public byte RangeSPolygonColorR { get; set; }

        /// <summary>
        /// 測定結果[S]あり範囲の面Gの色
        /// </summary>
        [XmlElement("RangeSPolygonColorG")]
        public byte RangeSPolygonColorG { get; set; }

        /// <summary>
        /// 測定結果[S]あり範囲の面Bの色
        /// </summary>
        [XmlElement("RangeSPolygonColorB")]
        public byte RangeSPolygonColorB { get; set; }

        /// <summary>
        /// 測定結果[L]あり範囲の面Aの色
        /// </summary>
        [XmlElement("RangeLPolygonColorA")]
        public byte RangeLPolygonColorA { get; set; }

        /// <summary>
        /// 測定結果[L]あり範囲の面Rの色
        /// </summary>
        [XmlElement("RangeLPolygonColorR")]
        public byte RangeLPolygonColorR { get; set; }

        /// <summary>
        /// 測定結果[L]あり範囲の面Gの色
        /// </summary>
        [XmlElement("RangeLPolygonColorG")]
        public byte RangeLPolygonColorG { get; set; }

        /// <summary>
        /// 測定結果[L]あり範囲の面Bの色
        /// </summary>
        [XmlElement("RangeLPolygonColorB")]
        public byte RangeLPolygonColorB { get; set; }

        /// <summary>
        /// 測定結果[H]あり範囲の面Aの色
        /// </summary>
        [XmlElement("RangeHPolygonColorA")]
        public byte RangeHPolygonColorA { get; set; }

        /// <summary>
        /// 測定結果[H]あり範囲の面Rの色
        /// </summary>
        [XmlElement("RangeHPolygonColorR")]
        public byte RangeHPolygonColorR { get; set; }

        /// <summary>
        /// 測定結果[H]あり範囲の面Gの色
        /// </summary>
        [XmlElement("RangeHPolygonColorG")]
        public byte RangeHPolygonColorG { get; set; }

        /// <summary>
        /// 測定結果[H]あり範囲の面Bの色
        /// </summary>
        [XmlElement("RangeHPolygonColorB")]
        public byte RangeHPolygonColorB { get; set; }

        /// <summary>
        /// 測定結果 4-20mA 範囲の面Aの色
        /// </summary>
        [XmlElement("Over4PolygonColorA")]
        public byte Over4PolygonColorA { get; set; }

        /// <summary>
        /// 測定結果 4-20mA 範囲の面Rの色
        /// </summary>
        [XmlElement("Over4PolygonColorR")]
        public byte Over4PolygonColorR { get; set; }

        /// <summary>
        /// 測定結果 4-20mA 範囲の面Gの色
        /// </summary>
        [XmlElement("Over4PolygonColorG")]
        public byte Over4PolygonColorG { get; set; }

        /// <summary>
        /// 測定結果 4-20mA 範囲の面Bの色
        /// </summary>
        [XmlElement("Over4PolygonColorB")]
        public byte Over4PolygonColorB { get; set; }

        /// <summary>
        /// 測定結果[S]あり範囲の枠線幅
        /// </summary>
        [XmlElement("RangeSLineWidth")]
        public byte RangeSLineWidth { get; set; }

        /// <summary>
        /// 測定結果[L]あり範囲の枠線幅
        /// </summary>
        [XmlElement("RangeLLineWidth")]
        public byte RangeLLineWidth { get; set; }

        /// <summary>
        /// 測定結果[H]あり範囲の枠線幅
        /// </summary>
        [XmlElement("RangeHLineWidth")]
        public byte RangeHLineWidth { get; set; }

        /// <summary>
        /// 測定結果 4-20mA 範囲の枠線幅
        /// </summary>
        [XmlElement("Over4LineWidth")]
        public byte Over4LineWidth { get; set; }

        /// <summary>
        /// 桁数
        /// </summary>
        [XmlElement("HeightExp")]
        public int HeightExp { get; set; }


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public KmlConfigInfo()
        {
            // The four line colors are assigned first because the polygon blocks below copy their
            // red, green and blue from these properties. If the polygon assignments moved above
            // them, the fills would copy the zero defaults instead. [S] defaults to opaque green:
            // alpha 255, R 0, G 255, B 0.
            RangeSLineColorA = (byte)255;
            RangeSLineColorR = (byte)0;
            RangeSLineColorG = (byte)255;
            RangeSLineColorB = (byte)0;

            // The [L] outline defaults to opaque yellow, with full red and green and no blue.
            RangeLLineColorA = (byte)255;
            RangeLLineColorR = (byte)255;
            RangeLLineColorG = (byte)255;
            RangeLLineColorB = (byte)0;

            // The [H] outline defaults to an opaque pink-magenta: R 255, G 0, B 170.
            RangeHLineColorA = (byte)255;
            RangeHLineColorR = (byte)255;
            RangeHLineColorG = (byte)0;
            RangeHLineColorB = (byte)170;

            // The 4-20mA outline defaults to opaque pure red: R 255, G 0, B 0.
            Over4LineColorA = (byte)255;
            Over4LineColorR = (byte)255;
            Over4LineColorG = (byte)0;
            Over4LineColorB = (byte)0;

            // Filled areas use alpha 127 instead of 255, which is about 50 percent opacity (127 /
            // 255 ≈ 0.498). Whatever lies beneath the fill stays visible, while the outline in the
            // same hue stays solid.
            RangeSPolygonColorA = (byte)127;
            // The RGB copy is taken once, at construction, and the two values are not linked
            // afterward. For example, if a settings file sets RangeSLineColorR to 200 but omits
            // RangeSPolygonColorR, deserialization leaves the fill's red at 0, and the fill no
            // longer matches the outline. Changing a line default here also changes its fill
            // default.
            RangeSPolygonColorR = RangeSLineColorR;
            RangeSPolygonColorG = RangeSLineColorG;
            RangeSPolygonColorB = RangeSLineColorB;

            // [L] follows the same pattern: a half-transparent fill that copies the yellow
            // outline's channels.
            RangeLPolygonColorA = (byte)127;
            RangeLPolygonColorR = RangeLLineColorR;
            RangeLPolygonColorG = RangeLLineColorG;
            RangeLPolygonColorB = RangeLLineColorB;

            // For [H], the fill copies R 255, G 0, B 170 from the outline above.
            RangeHPolygonColorA = (byte)127;
            RangeHPolygonColorR = RangeHLineColorR;
            RangeHPolygonColorG = RangeHLineColorG;
            RangeHPolygonColorB = RangeHLineColorB;

            // The 4-20mA fill becomes half-transparent red, again copied from its outline color.
            Over4PolygonColorA = (byte)127;
            Over4PolygonColorR = Over4LineColorR;
            Over4PolygonColorG = Over4LineColorG;
            Over4PolygonColorB = Over4LineColorB;

            // Outline widths are stored as bytes, so they cannot exceed 255. [S], [L] and [H]
            // share a default width of 4.
            RangeSLineWidth = (byte)4;
            RangeLLineWidth = (byte)4;
            RangeHLineWidth = (byte)4;
            // The 4-20mA outline defaults to 12, three times as wide as the other bands by
            // default.
            Over4LineWidth = (byte)12;

            // This uses the same default of 3 as GpxConfigInfo, which keeps its own separate
            // HeightExp, so changing one does not change the other.
            HeightExp = 3;
        }
    }
}
