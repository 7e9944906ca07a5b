/*
 * An attribute placed on an enum field that carries a display text. The text can only be set
 * through the constructor.
 */
using System;
namespace PeltaLio.XaiConnect.Common.Class.EnumExtention {
  /// <summary>
  /// Enum属性
  /// </summary>
  [AttributeUsage(AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
  public class EnumAttribute : Attribute {
    #region プロパティ

    private string _Text;
    public string Text {
      get { return _Text; }
    }

    #endregion プロパティ

    #region インスタンスメソッド

    public EnumAttribute(string text) {
      _Text = text;
    }

    #endregion インスタンスメソッド
  }
}
