/*
 * Holds one GPX setting read by XmlSerializer, which calls this constructor first, so its value
 * remains whenever the XML omits HeightExp.
 */
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo
{
	/// <summary>
	/// GPX設定情報クラス
	/// </summary>
	[XmlRoot("GpxConfigInfo")]
    public class GpxConfigInfo
    {
        /// <summary>
        /// 桁数
        /// </summary>
        [XmlElement("HeightExp")]
        public int HeightExp { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public GpxConfigInfo()
        {
            // Matches KmlConfigInfo's default.
            HeightExp = 3;
        }
    }
}
