/*
 * Holds a page's DataContext as custom journal state and, when navigation replays it, assigns it
 * back to the displayed content if that content is a FrameworkElement.
 */
using System;
using System.Windows;
using System.Windows.Navigation;

namespace PeltaLio.XaiConnect.CommonXaiConnect.Class.Info {

  [Serializable]
  class BasePageContentState : CustomContentState {
    private readonly object state;
    public BasePageContentState(object state) {
      this.state = state;
    }

    public override void Replay(NavigationService navigationService, NavigationMode mode) {             // ページ遷移時にDataContextの値が消えないようにする
			if (navigationService.Content is FrameworkElement content) {
				content.DataContext = state;
			}
		}
  }
}
