/*
 * Keeps detected devices keyed by target address, and Register copies the detected device for each
 * given address into the inherited registered collection, then passes it to
 * DeviceRegister.AddToBlackboardAndToDriverUsers. The detected list is filled by AddDetected, read
 * by GetDetectedByKey, and emptied by ClearDetectedByKeys, ClearDetected or CustomizedClear.
 * Register finds a device only if AddDetected ran for its address first.
 */
using System.Collections.Generic;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.DataAcquisition.Engine
{
    public class DeviceRegisterForLegacyWay : DeviceRegister
    {
        private DeviceOldWayCollection detectedCollection;

        public DeviceRegisterForLegacyWay() : base()
        {
            this.DetectedCollection = new DeviceOldWayCollection();
        }

        public DeviceOldWayCollection DetectedCollection
        {
            get { return detectedCollection; }
            private set { detectedCollection = value; }
        }

        public void Register(IList<uint> deviceAddresses, Blackboard blackboard)
        {
            // The whole batch is unregistered before any address is registered again.
            this.UnregisterDevices(deviceAddresses, blackboard);
            for (int i = 0; i < deviceAddresses.Count; i++)
            {
                DeviceOldWay device;
                uint deviceAddress = deviceAddresses[i];
                device = this.DetectedCollection[deviceAddress];

                if (null != device)
                {
                    // Removing before adding means a device already registered at this address is
                    // replaced by the detected one.
                    this.RegisteredCollection.Remove(deviceAddress);
                    this.RegisteredCollection.Add(deviceAddress, device);
                }

                DeviceRegister.AddToBlackboardAndToDriverUsers(device, blackboard);
            }
        }

        /// <summary>
        /// Returns false and keeps the existing entry when a device with the same target address
        /// was already detected. The check and the insert share one lock on the collection.
        /// </summary>
        public bool AddDetected(DeviceOldWay device)
        {
            lock (this.DetectedCollection)
            {
                if (this.DetectedCollection.ContainsKey(device.NetworkCoordinates.TargetAddress) == true)
                    return false;

                this.DetectedCollection.Add(device.NetworkCoordinates.TargetAddress, device);
            }
            return true;
        }

        /// <summary>
        /// Addresses with no detected entry are skipped, so unknown or repeated keys do nothing.
        /// </summary>
        public void ClearDetectedByKeys(List<uint> deviceAddresses)
        {
            foreach (uint deviceAddress in deviceAddresses)
            {
                if (this.DetectedCollection.ContainsKey(deviceAddress))
                    this.DetectedCollection.Remove(deviceAddress);
            }
        }

        public void ClearDetected()
        {
            this.DetectedCollection.Clear();
        }

        /// <summary>
        /// Returns null instead of failing when the key was never detected.
        /// </summary>
        public DeviceOldWay GetDetectedByKey(uint key)
        {
            DeviceOldWay device = null;
            if (true == this.DetectedCollection.ContainsKey(key))
            {
                device = this.DetectedCollection[key];
            }
            return device;
        }

        protected override void CustomizedClear()
        {
            this.DetectedCollection.Clear();
        }
    }
}
