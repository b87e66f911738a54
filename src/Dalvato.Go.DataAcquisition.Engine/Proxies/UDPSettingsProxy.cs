/*
 * Puts archive ids on the IP address bytes and the two ports of a UDPSettings object. Every
 * property reads from and writes to that wrapped object, so changes made through the proxy show up
 * in the UDPSettings instance exposed by the last property.
 */
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using System;

namespace Dalvato.Go.DataAcquisition.Engine.Proxies
{
    [Serializable]
    [ArchiveType(40009)]
    public class UDPSettingsProxy
    {
        #region Members

        /// <summary>
        /// Holds the only state in this class; every property delegates to it.
        /// </summary>
        private UDPSettings _udpSettings;

        #endregion

        /// <summary>
        /// Each constant tags one property below through ArchiveProperty.
        /// </summary>
        private const uint IP_ADDRESS_BYTES_PID = 1;
        private const uint TELEVIS_PORT_PID = 2;
        private const uint TRANSPARENT_PORT_PID = 3;
        
        #region Constructor

        /// <summary>
        /// Creates a default UDPSettings so that the setters have an object to write into when no
        /// settings are supplied.
        /// </summary>
        public UDPSettingsProxy()
        {
            _udpSettings = new UDPSettings();
        }

        /// <summary>
        /// The given instance is used as it is; if it is null, every property access throws.
        /// </summary>
        public UDPSettingsProxy(UDPSettings udpSettings)
        {
            _udpSettings = udpSettings;
        }

        #endregion

        #region Properties

        [ArchiveProperty(IP_ADDRESS_BYTES_PID)]
        public byte[] IpAddressBytes
        {
            get
            {
                return _udpSettings.IpAddressBytes;
            }
            set
            {
                _udpSettings.IpAddressBytes = value;
            }
        }

        [ArchiveProperty(TELEVIS_PORT_PID)]
        public UInt16 TelevisPort
        {
            get
            {
                return _udpSettings.TelevisPort;
            }
            set
            {
                _udpSettings.TelevisPort = value;
            }
        }

        [ArchiveProperty(TRANSPARENT_PORT_PID)]
        public UInt16 TransparentPort
        {
            get
            {
                return _udpSettings.TransparentPort;
            }
            set
            {
                _udpSettings.TransparentPort = value;
            }
        }

        /// <summary>
        /// Returns the wrapped instance itself, including any values set through this proxy.
        /// </summary>
        public UDPSettings UDPSettings
        {
            get
            {
                return _udpSettings;
            }
        }

        #endregion
    }
}
