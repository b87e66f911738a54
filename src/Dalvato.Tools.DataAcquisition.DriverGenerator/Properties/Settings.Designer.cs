using System.Configuration;
using System.CodeDom.Compiler;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Properties {
	[GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
	sealed class Settings : ApplicationSettingsBase {
		public Settings() { }

		private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default {
			get {
				return defaultInstance;
			}
		}
	}
}
