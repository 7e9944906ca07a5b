/*
 * Writes objects to a Shift_JIS CSV file by reflection. Write sends one array as a single block,
 * and WriteParams sends each non-null argument as its own block through one shared writer.
 * WriteBlock takes its columns from the runtime type of the first row, as chosen and ordered by
 * GetColumns, so the later rows of a block should be of that same type. One CsvDataFormatter per
 * block turns the header and each row into a line.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace PeltaLio.XaiConnect.Common.Class.Csv {
  /// <summary>
  /// CSV書き出し
  /// </summary>
  /// <remarks>
  /// CsvInfo属性の付いたプロパティを、属性の番号順に列として書き出します。
  /// 属性の出力モードが指定モード以下の列だけを出力します。
  /// </remarks>
  public class CsvWriter {

    #region 定数

    /// <summary>
    /// 文字コード（Excelでそのまま開けるShift_JIS）
    /// </summary>
    private const string ENCODING = "Shift_JIS";

    #endregion

    #region 公開メソッド

    /// <summary>
    /// データ一覧をCSVファイルに書き出します
    /// </summary>
    /// <param name="file">出力ファイルパス</param>
    /// <param name="data">1行1データの一覧（列は先頭データの型から決めます）</param>
    /// <param name="header">見出し行を出力する場合true</param>
    /// <param name="mode">出力モード</param>
    public void Write(string file, object[] data, bool header, CsvInfoAttribute.OutputModes mode) {
      // Passing false for append replaces any existing file, and the using block disposes the
      // writer even when a row throws.
      using (StreamWriter writer = new StreamWriter(file, false, Encoding.GetEncoding(ENCODING))) {
        this.WriteBlock(writer, data, header, mode);
      }
    }

    /// <summary>
    /// 複数のデータをブロックごとにCSVファイルに書き出します
    /// </summary>
    /// <param name="file">出力ファイルパス</param>
    /// <param name="mode">出力モード</param>
    /// <param name="data">ブロック（1データで1行、一覧で複数行。nullは出力しません）</param>
    public void WriteParams(string file, CsvInfoAttribute.OutputModes mode, params object[] data) {
      using (StreamWriter writer = new StreamWriter(file, false, Encoding.GetEncoding(ENCODING))) {
        foreach (object block in data) {
          if (block == null) {
            continue;
          }
          IEnumerable list = block as IEnumerable;
          // A string is itself an IEnumerable of chars, so it is kept whole as one row; any other
          // collection gives one row per element, so a list of three objects yields three rows
          // under one header.
          object[] rows = (list != null && !(block is string)) ? list.Cast<object>().ToArray() : new object[] { block };
          // Each block gets its own header line, so blocks of different types can follow each
          // other in one file.
          this.WriteBlock(writer, rows, true, mode);
        }
      }
    }

    #endregion

    #region 内部メソッド

    /// <summary>
    /// 見出しとデータ行を書き出します
    /// </summary>
    private void WriteBlock(StreamWriter writer, object[] rows, bool header, CsvInfoAttribute.OutputModes mode) {
      // An empty array writes nothing, not even a header, because the columns come from the first
      // row.
      if (rows.Length == 0) {
        return;
      }
      List<KeyValuePair<PropertyInfo, CsvInfoAttribute>> columns = this.GetColumns(rows[0].GetType(), mode);
      CsvDataFormatter formatter = new CsvDataFormatter();

      if (header) {
        writer.WriteLine(formatter.SetData(columns.Select(c => c.Value.Label)).ToString());
      }
      foreach (object row in rows) {
        // Convert.ToString turns a null property value into an empty string, so the column is
        // still written.
        writer.WriteLine(formatter.SetData(columns.Select(c => System.Convert.ToString(c.Key.GetValue(row, null)))).ToString());
      }
    }

    /// <summary>
    /// 出力モードで出力する列を番号順に取得します
    /// </summary>
    private List<KeyValuePair<PropertyInfo, CsvInfoAttribute>> GetColumns(System.Type type, CsvInfoAttribute.OutputModes mode) {
      // Keeps only public properties that carry a CsvInfoAttribute whose OutputMode, compared as
      // an int, is no greater than the requested mode, then sorts them by Id. For example, with a
      // requested mode of value 1, columns of value 0 and 1 are written and columns of value 2 are
      // left out.
      return type.GetProperties()
        .Select(p => new KeyValuePair<PropertyInfo, CsvInfoAttribute>(p, (CsvInfoAttribute)p.GetCustomAttributes(typeof(CsvInfoAttribute), true).FirstOrDefault()))
        .Where(c => c.Value != null && (int)c.Value.OutputMode <= (int)mode)
        .OrderBy(c => c.Value.Id)
        .ToList();
    }

    #endregion
  }
}
