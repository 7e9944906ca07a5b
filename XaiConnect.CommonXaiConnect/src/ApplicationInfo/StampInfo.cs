namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo
{
	/// <summary>
	/// StampInfoクラスです。
	/// </summary>
	public class StampInfo
	{
		/// <summary>
		/// スタンプ
		/// </summary>
		[System.Xml.Serialization.XmlElement("StampName")]
		public string StampName { get; set; }

		/// <summary>
		/// スタンプ01
		/// </summary>
		[System.Xml.Serialization.XmlElement("Stamp01")]
		public string Stamp01 { get; set; }

		/// <summary>
		/// スタンプ02
		/// </summary>
		[System.Xml.Serialization.XmlElement("Stamp02")]
		public string Stamp02 { get; set; }

		/// <summary>
		/// スタンプ03
		/// </summary>
		[System.Xml.Serialization.XmlElement("Stamp03")]
		public string Stamp03 { get; set; }

		/// <summary>
		/// スタンプ04
		/// </summary>
		[System.Xml.Serialization.XmlElement("Stamp04")]
		public string Stamp04 { get; set; }

		/// <summary>
		/// スタンプ05
		/// </summary>
		[System.Xml.Serialization.XmlElement("Stamp05")]
		public string Stamp05 { get; set; }

		/// <summary>
		/// スタンプ06
		/// </summary>
		[System.Xml.Serialization.XmlElement("Stamp06")]
		public string Stamp06 { get; set; }

		/// <summary>
		/// スタンプ07
		/// </summary>
		[System.Xml.Serialization.XmlElement("Stamp07")]
		public string Stamp07 { get; set; }

		/// <summary>
		/// スタンプ08
		/// </summary>
		[System.Xml.Serialization.XmlElement("Stamp08")]
		public string Stamp08 { get; set; }
	}
}
