using System.Collections.ObjectModel;

namespace PeltaLio.XaiConnect.SubFunc.Class.Info
{
    public class SettingListInfo
    {
        /// <summary>
        /// 設定項目ID
        /// </summary>
        public int id { get; set; }
        /// <summary>
        /// 設定項目名
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// 設定値
        /// </summary>
        public string value { get; set; }
        /// <summary>
        /// "true"で入力不可、"false"で入力可
        /// </summary>
        public string isReadOnly { get; set; }
        /// <summary>
        /// "true"でクリック不可、"false"でクリック可
        /// </summary>
        public string isHitTestVisible { get; set; }
        /// <summary>
        /// "false"でタブストップ位置を無視します。"true"でタブストップ位置に含めます
        /// </summary>
        public string isTabStop { get; set; }

        /// <summary>
        /// 設定項目の選択肢
        /// </summary>
        public ObservableCollection<string> comboList { get; set; }

        /// <summary>
        /// The defaults give an editable, clickable row that is a tab stop. The flags are held as
        /// the strings "true" and "false", not as bool. comboList is left null unless it is
        /// assigned.
        /// </summary>
        public SettingListInfo()
        {
            // Setting this to "true" blocks typing but does not block clicks; that is set
            // separately through isHitTestVisible.
            this.isReadOnly = "false";
            this.isHitTestVisible = "true";
            this.isTabStop = "true";
        }
    }
}
