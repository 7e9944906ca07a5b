/*
 * Holds the text that CSV output writes for a measured value outside the detection range.
 */
namespace PeltaLio.XaiConnect.CommonXaiConnect.Class {

    /// <summary>
    /// CSV出力で使う定数です。
    /// </summary>
    public class CsvCoefficient {

        public const string OUT_OF_DETECTION_FORMAT = "オーバーレンジ";                              // 検知範囲外の測定値表示（Data333.ShowMeasuredValueと同じ）
    }
}
