/*
 * Maintains a development-only test virtual device on the system interface of a LeanEquipment. For
 * each device id, Setup removes any device already at those coordinates and makes sure the system
 * network exists. It then creates the virtual device from a fixed template and syncs its resources
 * with GetDescriptors: it adds new ones, copies the order index onto existing ones and removes the
 * rest. Each change stains the device's editing state. Clean removes the devices on the system
 * interface other than the system device.
 */
using Dalvato.Go.Business.Lean;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums.Legacy;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Supervisor.LogicalParts
{
    /// <summary>
    /// Extends <see cref="LeanEquipment"/> with test virtual device methods.
    /// </summary>
    internal static class TestVirtualDevice
    {
        /// <summary>
        /// Only coordinates on the system interface are removed, and the system device is excluded,
        /// so devices on other interfaces are untouched.
        /// </summary>
        public static void Clean(LeanEquipment equipment)
        {
            // remove all previous virtual resources, if devices were removed correctly, this does nothing.
            foreach (var coordinates in equipment.GetAllCoordinates().Where(c => c != DeviceCoordinates.SystemDeviceCoordinates && c.InterfaceCoordinates == InterfaceCoordinates.SystemInterfaceCoordinates))
            {
                equipment.RemoveDevice(coordinates);
            }
        }

        public static void Setup(LeanEquipment equipment, params DeviceId[] deviceIds)
        {
            // Outside the development environment Setup returns at once, so it removes nothing and
            // adds nothing.
            if (DebugHelper.IsDevEnvironment == false)
                return;

            foreach (var deviceId in deviceIds)
            {
                TestVirtualDeviceSetup(equipment, deviceId);
            }
        }

        #region Private Methods

        /// <summary>
        /// Yields two fixed descriptors lazily. Every enumeration builds new instances, so edits to
        /// a yielded descriptor never reach a later call.
        /// </summary>
        private static IEnumerable<LeanResourceDescriptor> GetDescriptors()
        {
            // These values are the high and low alarm thresholds of the first descriptor, matching
            // the limits written in the aliases.
            var s30 = 30;
            var s10 = 10;
            var d1 = new LeanResourceDescriptor
            {
                Id = ResourceId.Parse("INP99000"),
                Acquired = true,

                Alias = "Current seconds",
                Computed = new VirtualResourceComputation("seconds", Array.Empty<string>()),
                OrderIndex = 0,
                Unit = "s",
                LoggedHistorical = true,
                LoggedQuick = true,
                Pinned = true,
                VirtualAlarm = new LeanVirtualAlarm
                {
                    High = new LeanAlarmLimit { Alias = "High seconds (>30)", Threshold = s30 },
                    Low = new LeanAlarmLimit { Alias = "Low seconds (<10)", Threshold = s10 }
                },
            };
            // The first descriptor gets the tags of the Analog resource type plus the extra
            // "energy" tag.
            d1.AddSystemTags(
                LeanTranspositions.GetResourceTypesTags(ResourceType.Analog).ToList()
            );
            d1.AddSystemTag("energy");

            yield return d1;

            // The second descriptor uses the "random" computation with two string arguments, has
            // no virtual alarm, and gets the same tags as the first.
            var d2 = new LeanResourceDescriptor
            {
                Id = ResourceId.Parse("INP99001"),
                Acquired = true,

                Alias = "Big number",
                Computed = new VirtualResourceComputation("random", new string[] { "999500", "1000500" }),
                OrderIndex = 1,
                Unit = "🐘",
                LoggedHistorical = true,
                LoggedQuick = true,
                Pinned = true,
            };
            d2.AddSystemTags(
                LeanTranspositions.GetResourceTypesTags(ResourceType.Analog).ToList()
            );
            d2.AddSystemTag("energy");

            yield return d2;
        }

        /// <summary>
        /// Builds a new template on each call with ReleaseDate set to the current UTC time, so two
        /// calls give different release dates. Its Id equals TestVirtualDeviceGuid, which the
        /// device also stores as OriginalTemplateId.
        /// </summary>
        private static LeanDeviceTemplate GetTestVirtualDeviceTemplate()
        {
            var template = new LeanDeviceTemplate
            {
                Id = TestVirtualDeviceGuid,
                AuthoringNotes = new AuthoringNotes
                {
                    Author = "Dalvato Controls",
                    ReleaseDate = DateTime.UtcNow,
                },
                Model = new ModelIdentification
                {
                    MaskId = ModelID.VirtualDeviceMaskId,
                    PolyId = ModelID.TestVirtualDevicePolyId,
                    ModelName = "Test Virtual Device",
                }
            };

            return template;
        }

        // tests virtual device
        private static readonly Guid TestVirtualDeviceGuid = new("C4FF0F11-857F-47A9-8878-31BE82ACFBAB");

        private static void TestVirtualDeviceSetup(LeanEquipment equipment, DeviceId deviceId)
        {
            // The device coordinates are the system interface coordinates combined with the given
            // device id.
            DeviceCoordinates dc = InterfaceCoordinates.SystemInterfaceCoordinates + deviceId;

            // remove existing device
            equipment.RemoveDevice(dc);

            // Repeats the environment check from Setup. The removal above has already happened by
            // the time this runs.
            if (!DebugHelper.IsDevEnvironment)
                return;

            // If the system network is missing, it is created with a null second argument before
            // any device is added.
            var network = equipment[InterfaceCoordinates.SystemInterfaceCoordinates];

            if (network is null)
            {
                network = new LeanNetworkDefinition(InterfaceCoordinates.SystemInterfaceCoordinates, null);
                equipment.AddNetwork(network);
            }

            // add virtual device
            var theVirtualDevice = equipment[dc];

            // A newly created device is added with the test template and stained as changed.
            if (theVirtualDevice is null)
            {
                theVirtualDevice = new LeanDevice
                {
                    IsVirtual = true,
                    Coordinates = dc,
                    Template = GetTestVirtualDeviceTemplate(),
                    OriginalTemplateId = TestVirtualDeviceGuid,
                };

                equipment.AddDevice(theVirtualDevice);
                theVirtualDevice.EditingState.Stain();
            }

            // add new resources
            var newResources = new HashSet<ResourceId>();

            // Descriptors are processed in order of TheoreticalResourceType. Their ids are
            // collected so the removal pass below knows which resources to keep.
            foreach (var theResourceTemplate in GetDescriptors().OrderBy(r => r.TheoreticalResourceType))
            {
                newResources.Add(theResourceTemplate.Id);

                // When the id already exists in the template, only OrderIndex is copied onto it
                // and its other fields stay as they are.
                var existingResource = theVirtualDevice.Template[theResourceTemplate.Id];

                if (existingResource is null)
                {
                    theVirtualDevice.Template.AddResource(theResourceTemplate);
                }
                else // copy the order index
                {
                    existingResource.OrderIndex = theResourceTemplate.OrderIndex;
                }

                // The device is stained for every descriptor, whether or not anything changed.
                theVirtualDevice.EditingState.Stain();
            }

            // remove resources that have been removed
            var resourcesToRemove = theVirtualDevice.Template.GetResources().Select(r => r.Id).ToHashSet();
            // Leftovers are the template ids minus the descriptor ids. For example, a template
            // holding INP99000, INP99001 and a third id leaves only the third one to remove.
            resourcesToRemove.ExceptWith(newResources);

            foreach (var resourceToRemove in resourcesToRemove)
            {
                // Each removed resource stains the device again.
                theVirtualDevice.Template.RemoveResource(resourceToRemove);
                theVirtualDevice.EditingState.Stain();
            }
        }

        #endregion Private Methods
    }
}
