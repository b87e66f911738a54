/*
 * Base for requests that act on a single device of type T. The request's network interface is
 * taken from the device itself, and the device is fixed once in the constructor.
 */
using Dalvato.Go.DataAcquisition.Engine;

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    ////////////////////////////////////////////////////
    // Generic (templated) devices request abstraction
    //   based on: DamRequest

    public abstract class DeviceRequest<T> : DamRequest where T : Device
    {
        /////////////////////
        // CONSTRUCTOR WORK

        public DeviceRequest(T parentDevice) : base(parentDevice.ParentNetworkInterface)
        {
            // The base call above already reads parentDevice.ParentNetworkInterface, so a null
            // device fails before this line runs.
            this.ParentDevice = parentDevice;
        }

        protected override string ExtraToString()
        {
            return "Device [" + this.ParentDevice.Id;
        }

        /////////////////////
        // DEVICE PROPERTIES

        public T ParentDevice
        {
            get { return this.parentDevice; }
            private set { this.parentDevice = value; }
        }

        ////////////
        // METHODS

        protected override void CustomizedKill()
        {
        }
        
        /////////////
        // FIELDS #1

        private T parentDevice;
    }
}
