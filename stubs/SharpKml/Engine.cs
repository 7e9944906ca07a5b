// Stand-in for SharpKml.Core's SharpKml.Engine namespace (the library is not served here): Clone and KmlFile,
// whose Save writes the KML document, as the library's KmlFile.Save does.
using System.IO;
using SharpKml.Base;

namespace SharpKml.Engine
{
    /// <summary>
    /// 要素の拡張メソッド
    /// </summary>
    public static class ElementExtensions
    {
        /// <summary>要素を子要素ごと複製する</summary>
        public static T Clone<T>(this T element) where T : Element
        {
            return (T)element.DeepCopy();
        }
    }

    /// <summary>
    /// KMLファイル
    /// </summary>
    public class KmlFile
    {
        /// <summary>ルート要素</summary>
        public Element Root { get; private set; }

        /// <summary>ルート要素からファイルを作る</summary>
        /// <param name="root">ルート要素</param>
        /// <param name="duplicates">重複したidを許すかどうか</param>
        public static KmlFile Create(Element root, bool duplicates)
        {
            return new KmlFile { Root = root };
        }

        /// <summary>KML文書としてストリームに書く</summary>
        public void Save(Stream stream)
        {
            Serializer.Write(this.Root, stream);
        }
    }
}
