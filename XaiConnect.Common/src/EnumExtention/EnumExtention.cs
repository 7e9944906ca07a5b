/*
 * Adds ToText to any enum value. It returns the Text of the EnumAttribute on that value's field,
 * found by reflection through GetAttribute.
 */
using System;
using System.Linq;

namespace PeltaLio.XaiConnect.Common.Class.EnumExtention {
  /// <summary>
  /// Enumの拡張クラス
  /// </summary>
  public static class EnumExtention {

    #region インスタンスメソッド

    /// <summary>
    /// Text属性値を取得
    /// </summary>
    /// <param name="value">Enum値</param>
    /// <returns>Text属性値</returns>
    public static string ToText(this Enum value) {
      // Returns null when the value has no EnumAttribute or no field name.
      EnumAttribute enumAttribute = GetAttribute(value);
      if (enumAttribute == null) return null;
      return enumAttribute.Text;
    }

    #endregion インスタンスメソッド

    #region スタティックメソッド

    /// <summary>
    /// EnumAttributeを取得
    /// </summary>
    /// <param name="value">Enum値</param>
    /// <returns>EnumAttribute値</returns>
    private static EnumAttribute GetAttribute(Enum value) {
      Type type = value.GetType();
      // GetName returns null for a value that no member has. That includes undefined numbers and
      // combined flag values, so such values give null.
      string name = Enum.GetName(type, value);
      if (name == null) return null;
      return type.GetField(name).GetCustomAttributes(typeof(EnumAttribute), false).Cast<EnumAttribute>().FirstOrDefault();
    }

    #endregion スタティックメソッド
  }
}
