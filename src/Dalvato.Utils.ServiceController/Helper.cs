using System;
using System.Windows.Forms;

namespace Dalvato.Utils.ServiceController {
  static class Helper {
    /// <summary>
    /// Shows the error to the user.
    /// </summary>
    public static void NotifyError(Exception ex) {
      MessageBox.Show(ex.Message, Properties.Settings.Default.BallonTipTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
  }
}
