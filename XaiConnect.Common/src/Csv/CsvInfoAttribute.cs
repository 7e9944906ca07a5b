/*
 * An attribute placed on a property that gives its CSV column id, header label and output mode.
 * The two-argument constructor defaults the mode to Standalone.
 */
using System;

namespace PeltaLio.XaiConnect.Common.Class.Csv {
  /// <summary>
  /// CSV属性
  /// </summary>
  [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
  public class CsvInfoAttribute : Attribute {
    /// <summary>
    /// The members have explicit values that are not consecutive, so their numbers are fixed and do
    /// not follow declaration order.
    /// </summary>
    public enum OutputModes {
      Standalone = 0,
      Normal = 1,
      Manager = 5,
      Mente = 8,
      Admin = 9,
    }

    private int _id;
    public int Id {
      get { return _id; }
      set { _id = value; }
    }

    private string _label;
    public string Label {
      get { return _label; }
      set { _label = value; }
    }

    private OutputModes _outputMode;
    public OutputModes OutputMode {
      get { return _outputMode; }
      set { _outputMode = value; }
    }

    public CsvInfoAttribute(int id, string label) {
      Id = id;
      Label = label;
      OutputMode = OutputModes.Standalone;
    }
    public CsvInfoAttribute(int id, string label, OutputModes outputMode) {
      Id = id;
      Label = label;
      OutputMode = outputMode;
    }
  }

}
