/*
 * Keeps the registered devices, keyed by uint address, and offers paired static helpers that keep
 * a Blackboard and each driver's user count in step with a device. Adding publishes every resource
 * of the device, whatever its visibility, and increments Driver.DriverUsers. Removing withdraws
 * the same resources and decrements that count, so each add should be matched by one remove.
 * UnregisterDevices drops entries and then runs the remove helper, while Clear empties the
 * collection and hands further cleanup to subclasses.
 */
namespace Dalvato.Go.DataAcquisition.Engine
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Xml.Serialization;
    using System.Runtime.CompilerServices;

    using Binarization;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Common.Interfaces;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;
    using Dalvato.Go.DataAcquisition.Engine.Drivers;

    using Dalvato.Go.Trace;
    using Dalvato.Go.BusinessObjects.Ids;

    /// <summary>
    /// Contains the registered device collection and provides methods for working with the resource collections of
    /// the devices.
    /// </summary>
    public abstract class DeviceRegister
    {
        private DeviceCollection registeredCollection;

        /// <summary>
        /// Called by Clear after the collection is emptied; subclasses clear their own state here.
        /// </summary>
        protected abstract void CustomizedClear();

        public DeviceRegister()
        {
            RegisteredCollection = new DeviceCollection();
        }

        public DeviceCollection RegisteredCollection
        {
            get
            {
                return registeredCollection;
            }

            private set
            {
                registeredCollection = value;
            }
        }

        public void UnregisterDevices(IList<uint> deviceAddresses, Blackboard blackboard)
        {
            for (int i = 0; i < deviceAddresses.Count; i++)
            {
                if (RegisteredCollection.ContainsKey(deviceAddresses[i]))
                {
                    // The device is fetched before Remove so it can still be withdrawn from the
                    // blackboard once its entry is gone. Addresses absent from the collection,
                    // including a repeated address already removed, are skipped.
                    Device device = RegisteredCollection[deviceAddresses[i]];
                    bool success = RegisteredCollection.Remove(deviceAddresses[i]);
                    RemoveFromBlackboardAndFromDriverUsers(device, blackboard);
                }
            }
        }

        public void Clear()
        {
            RegisteredCollection.Clear();
            CustomizedClear();
        }

        public static void AddToBlackboardAndToDriverUsers(Device device, Blackboard blackboard)
        {
            if (device.ResourceCollection != null)
            {
                DataModelList dataModels = device.ResourceCollection.ToList(UserVisibility.All);
                for (int i = 0; i < dataModels.Count; i++)
                {
                    blackboard.AddResource((ResourceDataModel)dataModels[i]);
                }
            }

            if (device.Driver != null)
            {
                // Balanced by the decrement in RemoveFromBlackboardAndFromDriverUsers; a null
                // ResourceCollection or Driver simply skips that half.
                device.Driver.DriverUsers++;
            }
        }

        /// <summary>
        /// Replaces the collection reference outright; the devices in it are neither added to the
        /// blackboard nor counted as driver users here.
        /// </summary>
        public void LoadRegisteredCollection(DeviceCollection registeredCollection)
        {
            RegisteredCollection = registeredCollection;
        }

        public static void RemoveFromBlackboardAndFromDriverUsers(Device device, Blackboard blackboard)
        {
            if (device.ResourceCollection != null)
            {
                DataModelList rdModels = device.ResourceCollection.ToList(UserVisibility.All);
                for (int i = 0; i < rdModels.Count; i++)
                {
                    blackboard.RemoveResource((ResourceDataModel)rdModels[i]);
                }
            }

            if (device.Driver != null)
            {
                device.Driver.DriverUsers--;
            }
        }
    }
}
