/*
 * A base view model that raises PropertyChanged; CallerMemberName supplies the calling property's
 * name, so a setter can call RaisePropertyChanged() with no argument.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Views {
  public class BaseViewModel : INotifyPropertyChanged {
    #region プロパティ変更通知
    public event PropertyChangedEventHandler PropertyChanged;

    public virtual void RaisePropertyChanged([CallerMemberName] string propertyName = "") {
      if (PropertyChanged != null) {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }
    #endregion プロパティ変更通知
  }
}
