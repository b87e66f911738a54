/*
 * Carries a device and its network coordinates as the payload of device events, such as
 * DeviceCoordinatesPolled and ResourceFound on a network interface. Both properties have public
 * setters, so a handler can change what later handlers of the same event see.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    using System;

    public class DeviceEventArgs : EventArgs
    {
        #region Fields

        protected IDaDevice _device;
        protected uint _networkCoordinates;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Neither argument is checked; a null device is stored as given.
        /// </summary>
        public DeviceEventArgs(IDaDevice device, uint networkCoordinates)
        {
            this.Device = device;
            this.NetworkCoordinates = networkCoordinates;
        }
        #endregion

        #region Properties

        public IDaDevice Device
        {
            get
            {
                return _device;
            }

            set
            {
                _device = value;
            }
        }

        public uint NetworkCoordinates
        {
            get
            {
                return _networkCoordinates;
            }

            set
            {
                _networkCoordinates = value;
            }
        }

        #endregion
    }
}
