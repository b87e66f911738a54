/*
 * Holds the firmware family, firmware release, licence number and alive state reported for an
 * interface key. The internal setters mean only code in this assembly can fill these values, while
 * other code reads them through IInterfaceKey.
 */
using Dalvato.Go.DataAcquisition.Common.Interfaces;


namespace Dalvato.Go.DataAcquisition.Engine
{
    public class InterfaceKey : IInterfaceKey
    {
        public InterfaceKey()
        {
            // A new key starts as not alive until engine code sets IsAlive.
            _isAlive = false;
        }

        private uint _firmwareFamily;
        public uint FirmwareFamily
        {
            get { return _firmwareFamily; }
            internal set { _firmwareFamily = value; }
        }

        private uint _firmwareRelease;
        public uint FirmwareRelease
        {
            get { return _firmwareRelease; }
            internal set { _firmwareRelease = value; }
        }

        private uint _licenceNumber;
        public uint LicenceNumber
        {
            get { return _licenceNumber; }
            internal set { _licenceNumber = value; }
        }

        private bool _isAlive;
        public bool IsAlive
        {
            get { return _isAlive; }
            internal set { _isAlive = value; }
        }
    }
}
