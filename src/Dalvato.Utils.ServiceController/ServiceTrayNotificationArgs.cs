using System;

namespace Dalvato.Utils.ServiceController {
  /// <summary>
  /// The tray menu entry chosen: 1 start, 2 stop, 3 status, 5 exit, 6 browser.
  /// </summary>
  public class ServiceTrayNotificationArgs : EventArgs {
    public ServiceTrayNotificationArgs(int menuItem) {
      MenuItem = menuItem;
    }
    public int MenuItem { get; private set; }
  }
}
