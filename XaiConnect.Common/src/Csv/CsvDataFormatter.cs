/*
 * Builds one CSV line from a list of field strings. Each field is escaped and then joined with
 * commas.
 */
using System.Collections.Generic;
using System.Linq;

namespace PeltaLio.XaiConnect.Common.Class.Csv {
  public class CsvDataFormatter : List<string> {
    /// <summary>
    /// Replaces the current fields and returns the same instance, so a call can be chained with
    /// ToString.
    /// </summary>
    public CsvDataFormatter SetData(IEnumerable<string> data) {
      Clear();
      AddRange(data);
      return this;
    }

    /// <summary>
    /// Null or empty becomes an empty field. For example, a"b becomes "a""b" and x,y becomes "x,y".
    /// </summary>
    private string Escape(string str) {
      if (string.IsNullOrEmpty(str)) return "";

      if (str.IndexOfAny(new char[] { '\n', ',', '\"' }, 0) != -1) {
        //改行，改行コード，カンマ，ダブルクォートのいずれかが含まれていれば
        //ダブルクォートで囲む
        //内部のダブルクォートは2重にする
        str = "\"" + str.Replace("\"", "\"\"") + "\"";
      }
      return str;
    }

    public override string ToString() {
      return string.Join(",", this.Select(Escape));
    }

  }
}
