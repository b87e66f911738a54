/*
 * Exposes the COM port name of a wrapped SerialInterface as an archivable property. XmlInclude
 * lists the two concrete proxies so that XmlSerializer can handle them when they appear where this
 * abstract type is expected.
 */
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using System;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Engine.Proxies
{
    [Serializable]
    [XmlInclude(typeof(NativeInterfaceProxy))]
    [ArchiveType(40006)]
    [XmlInclude(typeof(PCInterfaceProxy))]
    public abstract class SerialInterfaceProxy : InterfaceTypeProxy
    {
        #region Constants

        /// <summary>
        /// Archive id under which ComName is stored.
        /// </summary>
        private const uint COM_NAME_PID = 1;

        #endregion

        #region Constructor

        public SerialInterfaceProxy(SerialInterface serialInterface)
            : base(serialInterface)
        {

        }

        #endregion

        #region Properties

        /// <summary>
        /// Reads and writes go straight through to the wrapped interface, so the proxy holds no
        /// copy of the name.
        /// </summary>
        [ArchiveProperty(COM_NAME_PID)]
        public string ComName
        {
            get
            {
                return SerialInterface.ComName;
            }
            set
            {
                SerialInterface.ComName = value;
            }
        }

        #endregion

        #region Private Methods

        private SerialInterface SerialInterface
        {
            get
            {
                // The as cast yields null when InterfaceType is not a SerialInterface, and ComName
                // then throws a NullReferenceException.
                return InterfaceType as SerialInterface;
            }
        }

        #endregion
    }
}
