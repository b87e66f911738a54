using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace Dalvato.Tools.ModbusTcpConfigurator.Properties
{

    [CompilerGenerated]
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.7.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {

        private static Settings defaultInstance = ((Settings)(SettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [DebuggerNonUserCode]
        [ApplicationScopedSetting]
        [DefaultSettingValue("1")]
        public int ModbusStartAddress
        {
            get
            {
                return ((int)(this["ModbusStartAddress"]));
            }
        }

        [DebuggerNonUserCode]
        [ApplicationScopedSetting]
        [DefaultSettingValue("1")]
        public int ResourceStartAddress
        {
            get
            {
                return ((int)(this["ResourceStartAddress"]));
            }
        }

        [DebuggerNonUserCode]
        [ApplicationScopedSetting]
        [DefaultSettingValue("C:\\Dalvato\\Televis\\bin\\")]
        public string LoadInitialDirectory
        {
            get
            {
                return ((string)(this["LoadInitialDirectory"]));
            }
        }

        [DebuggerNonUserCode]
        [ApplicationScopedSetting]
        [DefaultSettingValue("C:\\Dalvato\\Televis\\bin\\")]
        public string ExportInitialDirectory
        {
            get
            {
                return ((string)(this["ExportInitialDirectory"]));
            }
        }

        [DebuggerNonUserCode]
        [UserScopedSetting]
        [DefaultSettingValue("C:\\Dalvato\\Tools\\ModbusTcpConfigurator\\Projects\\")]
        public string ProjectInitialDirectory
        {
            get
            {
                return ((string)(this["ProjectInitialDirectory"]));
            }
            set
            {
                this["ProjectInitialDirectory"] = (value);
            }
        }

        [DebuggerNonUserCode]
        [ApplicationScopedSetting]
        [DefaultSettingValue("C:\\Dalvato\\Televis\\bin\\AutomaticBackupNetworkNamingSnapshot.xml")]
        public string NetworkLoadFilePath
        {
            get
            {
                return ((string)(this["NetworkLoadFilePath"]));
            }
        }

        [DebuggerNonUserCode]
        [ApplicationScopedSetting]
        [DefaultSettingValue("ModbusTcpMap.xml")]
        public string ExportDefaultFileName
        {
            get
            {
                return ((string)(this["ExportDefaultFileName"]));
            }
        }

        [DebuggerNonUserCode]
        [ApplicationScopedSetting]
        [DefaultSettingValue("247")]
        public int MaxDeviceAddress
        {
            get
            {
                return ((int)(this["MaxDeviceAddress"]));
            }
        }

        [DebuggerNonUserCode]
        [ApplicationScopedSetting]
        [DefaultSettingValue("65535")]
        public int MaxResourcesAddress
        {
            get
            {
                return ((int)(this["MaxResourcesAddress"]));
            }
        }

        [DebuggerNonUserCode]
        [UserScopedSetting]
        [DefaultSettingValue(",")]
        public string CsvFieldSeparator
        {
            get
            {
                return ((string)(this["CsvFieldSeparator"]));
            }
            set
            {
                this["CsvFieldSeparator"] = value;
            }
        }

        [DebuggerNonUserCode]
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool GenerateCsvReport
        {
            get
            {
                return ((bool)(this["GenerateCsvReport"]));
            }
            set
            {
                this["GenerateCsvReport"] = value;
            }
        }

        [DebuggerNonUserCode]
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool WizardCopiesOfflineItems
        {
            get
            {
                return ((bool)(this["WizardCopiesOfflineItems"]));
            }
            set
            {
                this["WizardCopiesOfflineItems"] = value;
            }
        }
    }
}
