/*
 * Sorts a WPF CollectionView by one primary property and any number of secondary properties.
 * Clicking the same primary property again flips its direction.
 */
using System.ComponentModel;
using System.Windows.Data;

namespace PeltaLio.XaiConnect.Common.Class {
  public class CommonWpfUtil {
    /// <summary>
    /// sortPropertyNames must hold at least one name, because index 0 is read unconditionally. For
    /// example, if sort is (Name, Ascending) and names[0] is "Name", the primary becomes
    /// Descending. Any other primary property uses defDirection1.
    /// </summary>
    public static void SortView(CollectionView view, SortDescription sort,string[] sortPropertyNames, ListSortDirection defDirection1, ListSortDirection defDirection2) {
      ListSortDirection sortDr = defDirection1;
      if (sort.PropertyName == sortPropertyNames[0]) {
        // 前回と同じプロパティでソート＝ソート方向を逆順にする
        if (sort.Direction == ListSortDirection.Ascending)
          sortDr = ListSortDirection.Descending;
        else
          sortDr = ListSortDirection.Ascending;
        // 1つ目のソートプロパテを追加
        view.SortDescriptions.Clear();
        view.SortDescriptions.Add(new SortDescription(sortPropertyNames[0], sortDr));
      } else {
        // 前回と違うプロパティでソート＝ソート方向をデフォルトにする
        view.SortDescriptions.Clear();
        view.SortDescriptions.Add(new SortDescription(sortPropertyNames[0], sortDr));
      }
      // 2つ目以降のソートプロパティを追加(単一でのソート方向はdefDirection2指定に)
      for (int i = 1; i < sortPropertyNames.Length; i++) {
        // Null or empty secondary names are skipped. All secondaries share defDirection2.
        if (!string.IsNullOrEmpty(sortPropertyNames[i]) ) {
          view.SortDescriptions.Add(new SortDescription(sortPropertyNames[i], defDirection2));
        }
      }
      return;
    }

  }
}
