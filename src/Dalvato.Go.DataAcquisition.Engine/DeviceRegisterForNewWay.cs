/*
 * Registers one device at a time under its target address. Any registration at that address is
 * undone first. The device is then stored in the inherited registered collection and passed to
 * DeviceRegister.AddToBlackboardAndToDriverUsers.
 */
using System.Collections.Generic;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.DataAcquisition.Engine
{
    public class DeviceRegisterForNewWay : DeviceRegister
    {
        public DeviceRegisterForNewWay()
            : base()
        {
        }

        public void Register(Device device, Blackboard blackboard)
        {
            uint deviceAddress = device.NetworkCoordinates.TargetAddress;
            this.UnregisterDevices(new List<uint>() { deviceAddress }, blackboard);

            this.RegisteredCollection.Add(deviceAddress, device);

            DeviceRegister.AddToBlackboardAndToDriverUsers(device, blackboard);
        }

        protected override void CustomizedClear()
        {
            // nothing to do
        }
    }
}
