using System;
using System.IO;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Xunit;

namespace Dalvato.Tests
{
    public class GenericSettingsTests
    {
        // Runs in its own application domain whose program folder is a temp folder, so the
        // settings file the program reads (Paths.ForcedSettingsFilePath) lies there.
        public sealed class Loader : MarshalByRefObject
        {
            public string Load(string settingsFileText)
            {
                File.WriteAllText(Paths.ForcedSettingsFilePath, settingsFileText);
                GenericSettings.Initialize(null);
                return GenericSettings.DefaultAlarmDelay.Value + "|" + GenericSettings.UserSessionTimeout.Value;
            }
        }

        [Fact]
        public void SettingReadsItsStoredValueAndKeepsItsDefaultWhenOutOfRange()
        {
            string folder = Path.Combine(Path.GetTempPath(), "dalvato-settings-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var domain = AppDomain.CreateDomain("settings", null, new AppDomainSetup { ApplicationBase = folder });
            try
            {
                var loader = (Loader)domain.CreateInstanceFromAndUnwrap(typeof(Loader).Assembly.Location, typeof(Loader).FullName);
                // DefaultAlarmDelay takes 0..1440; UserSessionTimeout takes 5 minutes..24 hours.
                Assert.Equal("30|00:20:00", loader.Load("* forced settings\nDefaultAlarmDelay: 30\nUserSessionTimeout: 2.00:00:00\n"));
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }
    }
}
