/*
 * Describes one row of the device settings list: the EEPROM column it edits, its group, its label,
 * its value text and how that value is entered. Whether the row is a date picks which of two
 * editors is shown, through two read-only visibility properties derived from IsDateColumn.
 */
using PeltaLio.XaiConnect.CommonXaiConnect.Class.Definition;
using System.Windows;

namespace PeltaLio.XaiConnect.SubFunc.Class.Info
{
    /// <summary>
    /// 本体設定画面のStackPanelにてItemSourceの項目情報
    /// </summary>
    public class MenteListInfo
    {
        /// <summary>
        /// データ変更時に目印となる値（カラム）
        /// </summary>
        public CommonEnum.EepromColumn Column { get; set; }
        
        /// <summary>
        /// グループ名
        /// </summary>
        public string Group { get; set; }
        /// <summary>
        /// 設定項目名
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 設定値
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// DatePicker設定の場合true
        /// </summary>
        public bool IsDateColumn { get; set; }

        /// <summary>
        /// DatePickerの表示設定
        /// </summary>
        public Visibility DatePickerVisibility
        {
            get
            {
                // Collapsed rather than Hidden, so the unused editor takes no layout space. This
                // getter and TextBoxVisibility always return opposite values, so exactly one
                // editor is visible.
                if(IsDateColumn)
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// TextBoxの表示設定
        /// </summary>
        public Visibility TextBoxVisibility
        {
            // The class raises no property-change notification. If IsDateColumn is set after the
            // row is bound, neither visibility changes on screen until the binding reads the
            // values again.
            get
            {
                if (IsDateColumn)
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// TextBoxの最大文字数
        /// </summary>
        public int TextBoxMaxLength { get; set; }

        /// <summary>
        /// TextBoxの横幅
        /// </summary>
        public int TextBoxWidth { get; set; }
    }
}
