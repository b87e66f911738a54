using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dalvato.Utils.ServiceController {
  /// <summary>
  /// The tray icon of the controller, with its menu; while the service changes state the icon
  /// blinks between the busy icon and no-state icon.
  /// </summary>
  public class ServiceTrayNotificationIcon : IDisposable {
    readonly NotifyIcon _notifyIcon;
    readonly Timer _animationTimer;
    readonly System.ServiceProcess.ServiceController _serviceController;
    bool _animationFrame;

    public event EventHandler<ServiceTrayNotificationArgs> OnMenuItemChanged;

    public ServiceTrayNotificationIcon(bool visible, string title, Icon icon, string text, System.ServiceProcess.ServiceController serviceController) {
      _serviceController = serviceController;
      var menu = new ContextMenuStrip();
      AddMenuItem(menu, "Start service", 1);
      AddMenuItem(menu, "Stop service", 2);
      AddMenuItem(menu, "Status", 3);
      AddMenuItem(menu, "Open browser", 6);
      menu.Items.Add(new ToolStripSeparator());
      AddMenuItem(menu, "Exit", 5);
      _notifyIcon = new NotifyIcon {
        Icon = icon,
        Text = string.IsNullOrEmpty(text) ? title : text,
        ContextMenuStrip = menu,
        Visible = visible
      };
      _animationTimer = new Timer { Interval = 500 };
      _animationTimer.Tick += (sender, e) => {
        _animationFrame = !_animationFrame;
        _notifyIcon.Icon = _animationFrame ? Properties.Resources.ServiceStartedBusy : Properties.Resources.ServiceNone;
      };
    }

    void AddMenuItem(ContextMenuStrip menu, string text, int code) {
      menu.Items.Add(text, null, (sender, e) => OnMenuItemChanged?.Invoke(this, new ServiceTrayNotificationArgs(code)));
    }

    public Icon ManageTrayNotifyIcon {
      get { return _notifyIcon.Icon; }
      set { _notifyIcon.Icon = value; }
    }

    public string TrayNotifyIconTooltipText {
      get { return _notifyIcon.Text; }
      set { _notifyIcon.Text = value; }
    }

    /// <summary>True while the icon is blinking.</summary>
    public bool KeepAnimationAlive => _animationTimer.Enabled;

    public void StartAnimation() {
      _animationTimer.Start();
    }

    public void StopAnimation() {
      _animationTimer.Stop();
    }

    public void ShowBallonTipInfo(int timeout, string title, string text) {
      _notifyIcon.ShowBalloonTip(timeout, title, text, ToolTipIcon.Info);
    }

    public void ShowBallonTipError(int timeout, string title, string text) {
      _notifyIcon.ShowBalloonTip(timeout, title, text, ToolTipIcon.Error);
    }

    public void Dispose() {
      _animationTimer.Dispose();
      _notifyIcon.Visible = false;
      _notifyIcon.Dispose();
    }
  }
}
