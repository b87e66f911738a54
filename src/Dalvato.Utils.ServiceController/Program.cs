using System;
using System.Windows.Forms;

namespace Dalvato.Utils.ServiceController {
  /// <summary>
  /// Starts the tray controller; a controller that can't reach its service is reported and the tool
  /// ends.
  /// </summary>
  static class Program {
    [STAThread]
    static void Main() {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      try {
        Application.Run(new FrmServiceController());
      } catch (Exception ex) {
        Helper.NotifyError(ex);
      }
    }
  }
}
