using System.Configuration;

namespace Dalvato.Utils.ServiceController.Properties {
  /// <summary>
  /// The controller's settings, read from its .exe.config; the defaults point at this machine.
  /// </summary>
  internal sealed class Settings : ApplicationSettingsBase {
    public static Settings Default { get; } = (Settings)Synchronized(new Settings());

    [ApplicationScopedSetting, DefaultSettingValue("Dalvato.Go")]
    public string ServiceName => (string)this[nameof(ServiceName)];

    [ApplicationScopedSetting, DefaultSettingValue("Dalvato Go")]
    public string BallonTipTitle => (string)this[nameof(BallonTipTitle)];

    [ApplicationScopedSetting, DefaultSettingValue("3000")]
    public int BallonTipDuration => (int)this[nameof(BallonTipDuration)];

    [ApplicationScopedSetting, DefaultSettingValue("5000")]
    public int BallonTipDurationCheckingStatus => (int)this[nameof(BallonTipDurationCheckingStatus)];

    [ApplicationScopedSetting, DefaultSettingValue("10000")]
    public long TimerIntervalStartedStoppedStatus => (long)this[nameof(TimerIntervalStartedStoppedStatus)];

    [ApplicationScopedSetting, DefaultSettingValue("1000")]
    public long TimerIntervalChangingStatus => (long)this[nameof(TimerIntervalChangingStatus)];

    [ApplicationScopedSetting, DefaultSettingValue("http://localhost/Login.aspx")]
    public string TelevisGoUrl => (string)this[nameof(TelevisGoUrl)];
  }
}
