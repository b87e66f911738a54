/*
 * Fixes the text of each of the thirteen initialization module aliases. The values are PascalCase
 * and differ from the upper-case constant names, so the text to write is the value, for example
 * SerialPortSet, not SERIAL_PORT_SET.
 */
namespace Dalvato.Go.Constants {

    /// <summary>
    /// These are the aliases used in the application configuration file for initialization modules
    /// </summary>
    public static class InitializationAliases {

        public const string ALARM_TEMPLATES     = "AlarmTemplates";
        public const string DATA_ACQUISITION    = "DataAcquisition";
        public const string DICTIONARY          = "Dictionary";
        public const string FIELDBUS            = "Fieldbus";
        /// <summary>
        /// The value keeps the casing LcdGui.
        /// </summary>
        public const string LCD_GUI             = "LcdGui";
        public const string PERSISTENCE         = "Persistence";
        public const string SERIAL_PORT_SET     = "SerialPortSet";
        public const string SUPERVISOR          = "Supervisor";
        public const string SERVICES            = "Services";
        public const string SYSTEM_SCHEDULER    = "SystemScheduler";
        public const string TRACER              = "Tracer";
        public const string WEB_SERVER          = "WebServer";
        public const string BUSINESS_LOGIC      = "BusinessLogic";
    }
}
