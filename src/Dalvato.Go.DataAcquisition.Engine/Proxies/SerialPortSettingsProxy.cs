namespace Dalvato.Go.DataAcquisition.Engine.Proxies
{
    using System;
    using System.Xml.Serialization;
    using Dalvato.Go.BusinessObjects.Settings;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    /// <summary>
    /// Base of the archivable proxies of <see cref="Dalvato.Go.BusinessObjects.Settings.SerialPortSettings"/>:
    /// it holds the wrapped settings, which the derived proxies read and write.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(BasicSerialPortSettingsProxy))]
    [ArchiveType(40007U)]
    public abstract class SerialPortSettingsProxy
    {
        private readonly SerialPortSettings _serialPortSettings;

        protected SerialPortSettingsProxy(SerialPortSettings serialPortSettings)
        {
            _serialPortSettings = serialPortSettings;
        }

        /// <summary>
        /// The wrapped settings.
        /// </summary>
        [XmlIgnore]
        public SerialPortSettings SerialPortSettings => _serialPortSettings;
    }
}
