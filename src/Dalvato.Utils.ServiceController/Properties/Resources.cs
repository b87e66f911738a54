using System.Drawing;

namespace Dalvato.Utils.ServiceController.Properties {
  /// <summary>
  /// The tray icons, one per service state. The product's icon images are absent: each is a blank
  /// 16x16 placeholder.
  /// </summary>
  internal static class Resources {
    public static Icon ServiceNone { get; } = Blank();
    public static Icon ServiceStopped { get; } = Blank();
    public static Icon ServiceStartedBusy { get; } = Blank();
    public static Icon ServiceStartedDataAcquisitionRunning { get; } = Blank();
    public static Icon ServiceStartedWithErrors { get; } = Blank();

    static Icon Blank() {
      using (var bitmap = new Bitmap(16, 16)) {
        return Icon.FromHandle(bitmap.GetHicon());
      }
    }
  }
}
