/*
 * Watches and controls one Windows service, named in the settings, from a tray icon and a small
 * form. The constructor builds the controller and tray icon, waits, and polls once. The form's
 * Load event then starts a 10 ms timer that hides the form and enables the polling timer. Every
 * poll, menu command and start or stop goes through UpdateServiceStatus. It refreshes the cached
 * status and sets the tray icon, tooltip, animation and polling interval. Because all handlers use
 * MyServiceController and TrayNotificationIcon, Initialize must finish before any timer tick or
 * menu event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.ServiceProcess;
using System.Windows.Forms;
using System.Diagnostics;

namespace Dalvato.Utils.ServiceController {
  public class FrmServiceController : Form {
    /// <summary>
    /// Set the first time a poll sees Running, so the browser opens at most once per process even
    /// though polls see Running over and over.
    /// </summary>
    bool _browserAlreadyOpenedOnStartup = false;
    NotifyIcon NotifyIconService;
    /// <summary>
    /// Shared by every status path: polls, start and stop errors, and menu handling all write its
    /// icon, tooltip and animation.
    /// </summary>
    ServiceTrayNotificationIcon TrayNotificationIcon;
    private IContainer components;
    private Label lblServiceName;
    private TextBox tbxServiceName;
    private Label lblServiceStatus;
    private TextBox tbxServiceStatus;
    private Button btnStart;
    private Button btnStop;
    private Button tbxRefreshStatus;
    private Timer tmrUpdateServiceStatus;
    private Timer trmHideForm;
    /// <summary>
    /// Built once in Initialize from the configured service name and reused for every query and
    /// command.
    /// </summary>
    System.ServiceProcess.ServiceController MyServiceController { get; set; }
    public FrmServiceController() {
      InitializeComponent();
      Initialize();
    }

    private void Initialize() {
      try {
        // The constructor does not check that the service exists; the Status read just below does,
        // and it throws InvalidOperationException if no such service is installed.
        MyServiceController = new System.ServiceProcess.ServiceController(Properties.Settings.Default.ServiceName);
        ServiceControllerStatus status = MyServiceController.Status;
        this.tbxServiceStatus.Text = status.ToString();
        this.tbxServiceName.Text = Properties.Settings.Default.ServiceName;
        InitializeTrayNotificationIcon();
        // Blocks the UI thread for five seconds, before the form is shown, so the first real poll
        // runs after the "Checking status..." balloon.
        System.Threading.Thread.Sleep(5000);
        UpdateServiceStatus(-1);
      } catch {
        // The tray icon may not exist yet if the failure came before
        // InitializeTrayNotificationIcon. Rethrowing makes the form's construction fail.
        if (TrayNotificationIcon != null) {
          TrayNotificationIcon.ManageTrayNotifyIcon = Properties.Resources.ServiceStartedWithErrors;
        }
        throw;
      }
    }
    private void InitializeTrayNotificationIcon() {
      this.TrayNotificationIcon = new ServiceTrayNotificationIcon(true, Properties.Settings.Default.BallonTipTitle, Properties.Resources.ServiceNone, "", MyServiceController);
      this.TrayNotificationIcon.ShowBallonTipInfo(10000, Properties.Settings.Default.BallonTipTitle, "Checking status...");
      // Start, stop, status, exit and browser commands from the tray menu arrive through this
      // event as numbered items.
      this.TrayNotificationIcon.OnMenuItemChanged += TrayNotificationIcon_OnMenuItemChanged;
    }
    private void IntitializeDirectlyNotifyIcon(ServiceControllerStatus status) {
      this.NotifyIconService = new NotifyIcon {
        Visible = true,
        Text = Properties.Settings.Default.BallonTipTitle
      };
      System.Drawing.Icon icon = Properties.Resources.ServiceNone;
      this.NotifyIconService.Icon = icon;
      this.NotifyIconService.ShowBalloonTip(2000, Properties.Settings.Default.BallonTipTitle, "Loading...", ToolTipIcon.Info);
      this.RefreshStatus(status);
    }

    private void FrmServiceController_Load(object sender, EventArgs e) {
      // Only arms the hide timer; the status timer stays disabled until that timer's first tick.
      this.trmHideForm.Enabled = true;
    }
    /// <summary>
    /// A duration of -1 means use the configured default balloon duration.
    /// </summary>
    private void UpdateServiceStatus(int duration) {
      try {
        // ServiceController caches Status until Refresh is called, so without this every poll
        // would report the same value.
        MyServiceController.Refresh();
        this.tbxServiceStatus.Text = MyServiceController.Status.ToString();
        if (duration == -1) {
          duration = Properties.Settings.Default.BallonTipDuration; 
        }
        switch (MyServiceController.Status) {
          case ServiceControllerStatus.Stopped:
            SetIntervalForUpdateStatusTimer();
            TrayNotificationIcon.ManageTrayNotifyIcon = Properties.Resources.ServiceStopped;
            TrayNotificationIcon.TrayNotifyIconTooltipText = string.Format("{0}: {1}", Properties.Settings.Default.ServiceName, MyServiceController.Status);
            TrayNotificationIcon.StopAnimation();
            break;
          case ServiceControllerStatus.Running:
            SetIntervalForUpdateStatusTimer();
            TrayNotificationIcon.ManageTrayNotifyIcon = Properties.Resources.ServiceStartedDataAcquisitionRunning;
            TrayNotificationIcon.TrayNotifyIconTooltipText = string.Format("{0}: {1}", Properties.Settings.Default.ServiceName, MyServiceController.Status);
            TrayNotificationIcon.StopAnimation();
            // On the first Running status seen, the flag is set before the call. A browser that
            // fails to open is then never retried, and the failure is ignored.
            if (!_browserAlreadyOpenedOnStartup) {
              _browserAlreadyOpenedOnStartup = true;
              try {
                OpenBrowser();
              } catch { }
            }
            break;
          case ServiceControllerStatus.StartPending:
          case ServiceControllerStatus.StopPending:
          case ServiceControllerStatus.ContinuePending:
          case ServiceControllerStatus.PausePending:
          case ServiceControllerStatus.Paused:
            SetIntervalForUpdateStatusTimer();
            // Swaps to the busy icon only while KeepAnimationAlive is false, then starts the
            // animation. Repeated polls during a long pending state therefore leave a running
            // animation alone.
            if (!TrayNotificationIcon.KeepAnimationAlive)
              TrayNotificationIcon.ManageTrayNotifyIcon = Properties.Resources.ServiceStartedBusy;
            TrayNotificationIcon.TrayNotifyIconTooltipText = string.Format("{0}: {1}", Properties.Settings.Default.ServiceName, MyServiceController.Status);
            TrayNotificationIcon.StartAnimation();
            break;
          default:
            break;
        }
      } catch (Exception ex) {
        TrayNotificationIcon.ManageTrayNotifyIcon = Properties.Resources.ServiceStartedWithErrors;
        TrayNotificationIcon.TrayNotifyIconTooltipText = Properties.Settings.Default.ServiceName + ": " + "Errors";
        TrayNotificationIcon.ShowBallonTipError(Properties.Settings.Default.BallonTipDurationCheckingStatus, Properties.Settings.Default.BallonTipTitle, "Errors");
        Helper.NotifyError(ex);
      }
    }
    /// <summary>
    /// Stop and Start run only when the interval actually differs, so a run of polls in the same
    /// state does not keep resetting the countdown. Example: the designer leaves it at 10000. On
    /// the first Running poll, if the setting for stable states is different, the timer is stopped,
    /// given that interval and restarted.
    /// </summary>
    private void SetIntervalForUpdateStatusTimer() {
      switch (MyServiceController.Status) {
        case ServiceControllerStatus.Stopped:
        case ServiceControllerStatus.Running:
          if (this.tmrUpdateServiceStatus.Interval != Properties.Settings.Default.TimerIntervalStartedStoppedStatus) {
            this.tmrUpdateServiceStatus.Stop();
            this.tmrUpdateServiceStatus.Interval = (int)Properties.Settings.Default.TimerIntervalStartedStoppedStatus;
            this.tmrUpdateServiceStatus.Start();
          }
          break;
        case ServiceControllerStatus.StartPending:
        case ServiceControllerStatus.StopPending:
        case ServiceControllerStatus.ContinuePending:
        case ServiceControllerStatus.PausePending:
        case ServiceControllerStatus.Paused:
          if (this.tmrUpdateServiceStatus.Interval != Properties.Settings.Default.TimerIntervalChangingStatus) {
            this.tmrUpdateServiceStatus.Stop();
            this.tmrUpdateServiceStatus.Interval = (int)Properties.Settings.Default.TimerIntervalChangingStatus;
            this.tmrUpdateServiceStatus.Start();
          }
          break;
        default:
          break;
      }
    }
    /// <summary>
    /// Start runs only from Stopped and stop only from Running. Any exception from a command is
    /// swallowed here, so a menu click never reaches the message loop.
    /// </summary>
    private void TrayNotificationIcon_OnMenuItemChanged(object sender, ServiceTrayNotificationArgs e) {
      try {
        switch (e.MenuItem) {
          case 1:
            //Start service
            if (MyServiceController.Status == ServiceControllerStatus.Stopped) {
              StartService();
            }
            break;
          case 2:
            //Stop service
            if (MyServiceController.Status == ServiceControllerStatus.Running) {
              StopService();
            }
            break;
          case 3:
            //Get Status
            this.UpdateServiceStatus(Properties.Settings.Default.BallonTipDurationCheckingStatus);
            break;
          case 5:
            // The form is closed first and the tray icon disposed after it.
            this.Close();
            TrayNotificationIcon.Dispose();
            break;
          case 6:
            //Open browser
            try {
              OpenBrowser();
            } catch (Exception ex) {
              MessageBox.Show("Failed to open browser " + ex.Message);
            }
            break;
        }
      } catch { }
    }
    /// <summary>
    /// Drives the separate NotifyIconService rather than TrayNotificationIcon. Every status other
    /// than Stopped or Running gets the busy icon.
    /// </summary>
    private void RefreshStatus(ServiceControllerStatus status) {
      this.tbxServiceStatus.Text = status.ToString();
      switch (status) {
        case ServiceControllerStatus.Stopped:
          this.NotifyIconService.Icon = Properties.Resources.ServiceStopped;
          break;
        case ServiceControllerStatus.Running:
          this.NotifyIconService.Icon = Properties.Resources.ServiceStartedDataAcquisitionRunning;
          break;
        default:
          this.NotifyIconService.Icon = Properties.Resources.ServiceStartedBusy;
          break;
      }
    }
    private void btnStart_Click(object sender, EventArgs e) {
      this.StartService();
    }
    private void StartService() {
      try {
        // Start is asynchronous, so the next poll usually reads StartPending, and
        // SetIntervalForUpdateStatusTimer switches to the faster changing-state interval.
        if (MyServiceController.Status == ServiceControllerStatus.Stopped) {
          MyServiceController.Start();
        }
        UpdateServiceStatus(-1);
      } catch (InvalidOperationException) {
        StartStopActionWithErrors();
      } catch {
        StartStopActionWithErrors();
      }
    }
    /// <summary>
    /// Polls first, then overrides the icon and tooltip with the error state. In the other order
    /// the poll's result would replace the error display. It then blocks the calling thread for
    /// five seconds.
    /// </summary>
    private void StartStopActionWithErrors() {
        UpdateServiceStatus(-1);
        TrayNotificationIcon.ManageTrayNotifyIcon = Properties.Resources.ServiceStartedWithErrors;
        TrayNotificationIcon.TrayNotifyIconTooltipText = Properties.Settings.Default.ServiceName + ": " + "Errors";
        TrayNotificationIcon.ShowBallonTipError(Properties.Settings.Default.BallonTipDurationCheckingStatus, Properties.Settings.Default.BallonTipTitle, "Errors");
        System.Threading.Thread.Sleep(5000);
    }
    private void btnStop_Click(object sender, EventArgs e) {
      this.StopService();
    }

    private void StopService() {
      try {
        if (MyServiceController.Status == ServiceControllerStatus.Running) {
          MyServiceController.Stop();
        }
        UpdateServiceStatus(-1);
      } catch (InvalidOperationException) {
        StartStopActionWithErrors();
      } catch {
        StartStopActionWithErrors();
      }
    }

    private void tbxRefreshStatus_Click(object sender, EventArgs e) {
      // Reads Status without calling Refresh, so it shows the value cached by the controller's
      // last query.
      this.tbxServiceStatus.Text = this.MyServiceController.Status.ToString();
    }
    private void tmrUpdateServiceStatus_Tick(object sender, EventArgs e) {
      this.UpdateServiceStatus(-1);
    }
    /// <summary>
    /// Runs once: it hides the form, restores it to fully opaque and normal size, disposes its own
    /// timer and enables polling at the changing-state interval.
    /// </summary>
    private void trmHideForm_Tick(object sender, EventArgs e) {
      this.Hide();
      this.Opacity = 1;
      this.WindowState = FormWindowState.Normal;
      this.trmHideForm.Enabled = false;
      this.trmHideForm.Dispose();
      this.tmrUpdateServiceStatus.Interval = (int)Properties.Settings.Default.TimerIntervalChangingStatus;
      this.tmrUpdateServiceStatus.Enabled = true;
    }
    private void OpenBrowser() {
      string browserUrl = Properties.Settings.Default.TelevisGoUrl;
      // An empty or missing setting falls back to a fixed local login page.
      if (string.IsNullOrEmpty(browserUrl)) {
        browserUrl = "https://localhost/Login.aspx";
      }      
      // The URL is handed to the shell, which opens it in the default handler for that scheme.
      Process.Start(new ProcessStartInfo(browserUrl));
    }

    protected override void Dispose(bool disposing) {
      // components owns the two timers, so disposing it stops both.
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. The status timer starts disabled with a 10000 ms interval, and the hide
    /// timer has a 10 ms interval so that it fires right after Load.
    /// </summary>
    private void InitializeComponent() {
      this.components = new Container();
      this.lblServiceName = new Label();
      this.tbxServiceName = new TextBox();
      this.lblServiceStatus = new Label();
      this.tbxServiceStatus = new TextBox();
      this.btnStart = new Button();
      this.btnStop = new Button();
      this.tbxRefreshStatus = new Button();
      this.tmrUpdateServiceStatus = new Timer(this.components);
      this.trmHideForm = new Timer(this.components);
      this.SuspendLayout();
      // 
      // lblServiceName
      // 
      this.lblServiceName.AutoSize = true;
      this.lblServiceName.Location = new Point(16, 16);
      this.lblServiceName.Name = "lblServiceName";
      this.lblServiceName.Size = new Size(77, 13);
      this.lblServiceName.TabIndex = 0;
      this.lblServiceName.Text = "Service Name:";
      // 
      // tbxServiceName
      // 
      this.tbxServiceName.Location = new Point(104, 12);
      this.tbxServiceName.Name = "tbxServiceName";
      this.tbxServiceName.Size = new Size(160, 20);
      this.tbxServiceName.TabIndex = 1;
      // 
      // lblServiceStatus
      // 
      this.lblServiceStatus.AutoSize = true;
      this.lblServiceStatus.Location = new Point(16, 44);
      this.lblServiceStatus.Name = "lblServiceStatus";
      this.lblServiceStatus.Size = new Size(79, 13);
      this.lblServiceStatus.TabIndex = 2;
      this.lblServiceStatus.Text = "Service Status:";
      // 
      // tbxServiceStatus
      // 
      this.tbxServiceStatus.Location = new Point(104, 40);
      this.tbxServiceStatus.Name = "tbxServiceStatus";
      this.tbxServiceStatus.Size = new Size(160, 20);
      this.tbxServiceStatus.TabIndex = 3;
      // 
      // btnStart
      // 
      this.btnStart.Location = new Point(408, 9);
      this.btnStart.Name = "btnStart";
      this.btnStart.Size = new Size(75, 23);
      this.btnStart.TabIndex = 4;
      this.btnStart.Text = "Start";
      this.btnStart.UseVisualStyleBackColor = true;
      this.btnStart.Click += new EventHandler(this.btnStart_Click);
      // 
      // btnStop
      // 
      this.btnStop.Location = new Point(408, 37);
      this.btnStop.Name = "btnStop";
      this.btnStop.Size = new Size(75, 23);
      this.btnStop.TabIndex = 5;
      this.btnStop.Text = "Stop";
      this.btnStop.UseVisualStyleBackColor = true;
      this.btnStop.Click += new EventHandler(this.btnStop_Click);
      // 
      // tbxRefreshStatus
      // 
      this.tbxRefreshStatus.Location = new Point(272, 37);
      this.tbxRefreshStatus.Name = "tbxRefreshStatus";
      this.tbxRefreshStatus.Size = new Size(75, 23);
      this.tbxRefreshStatus.TabIndex = 6;
      this.tbxRefreshStatus.Text = "Refresh";
      this.tbxRefreshStatus.UseVisualStyleBackColor = true;
      this.tbxRefreshStatus.Click += new EventHandler(this.tbxRefreshStatus_Click);
      // 
      // tmrUpdateServiceStatus
      // 
      this.tmrUpdateServiceStatus.Interval = 10000;
      this.tmrUpdateServiceStatus.Tick += new EventHandler(this.tmrUpdateServiceStatus_Tick);
      // 
      // trmHideForm
      // 
      this.trmHideForm.Interval = 10;
      this.trmHideForm.Tick += new EventHandler(this.trmHideForm_Tick);
      // 
      // FrmServiceController
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(552, 374);
      this.Controls.Add(this.tbxRefreshStatus);
      this.Controls.Add(this.btnStop);
      this.Controls.Add(this.btnStart);
      this.Controls.Add(this.tbxServiceStatus);
      this.Controls.Add(this.lblServiceStatus);
      this.Controls.Add(this.tbxServiceName);
      this.Controls.Add(this.lblServiceName);
      this.Name = "FrmServiceController";
      this.Text = "Service Controller";
      this.Load += new EventHandler(this.FrmServiceController_Load);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
