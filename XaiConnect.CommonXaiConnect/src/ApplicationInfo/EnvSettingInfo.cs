/*
 * Caches environment settings during the run, with XmlElement names for XML serialization.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.ApplicationInfo
{
	// 動作中にキャッシュする環境設定情報
	public class EnvSettingInfo
	{
		// 読取後データ削除モード (0:読取後にデータ削除する、1:読取後にデータ削除しない)
		[XmlElement("ReadDataDelMode")]
		public int ReadDataDelMode { get; set; }

		// 機器設定読出後SD削除モード (0:しない、1:はい、2:いいえ)
		[XmlElement("ReadDataDelMode2")]
		public int ReadDataDelMode2 { get; set; }
		

		// ユーザリスト
		[XmlElement("Users")]
		public List<UserInfo> Users { get; set; }

		// 押印リスト
		[XmlElement("Stamps")]
		public List<StampInfo> Stamps { get; set; }


		/// <summary>
		/// Delete-after-read defaults to 0 (delete), and SD deletion after reading device settings
		/// defaults to 1 ("yes"). Users and Stamps are not created and stay null until assigned.
		/// </summary>
		public EnvSettingInfo()
		{
			ReadDataDelMode = 0;
			ReadDataDelMode2 = 1;
		}
	}
}
