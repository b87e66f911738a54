using System;
using System.Collections.Generic;
using System.Linq;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Requests;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace Dalvato.Go.DataAcquisition.Engine.Operations
{
    /// <summary>
    /// Handler for a device's resources.
    /// </summary>
    public class ResourcesHandler
    {
        #region Private members

        // The addresses of all device resources
        private MemoryAddressCollection resourceAddresses;

        // The resources of this device.
        private DataModelCollection resources;

        // Reference to my parent device.
        private readonly Device parentDevice;

        // Trace scope for acquisition activity (debug only)
        private static readonly TraceScope AcquisitionsTraceScope =
            TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.AcquisitionsActivity).AsDebugOnly();

        #endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentDevice">Parent device</param>
        /// <param name="resources">List of available resources</param>
        public ResourcesHandler(Device parentDevice, DataModelCollection resources)
        {
            // InitializeResources must run first: CreateResourceAddresses reads the filtered
            // this.resources, so only enabled, visible resources get addresses.
            this.parentDevice = parentDevice;
            InitializeResources(resources);
            CreateResourceAddresses(this.resources);
        }

        #endregion

        #region Invocation

        #region Network services

        /// <summary>
        /// Get the values of the resources that may be polled from the device.
        /// </summary>
        /// <param name="memMap">Memory map identifying device</param>
        /// <returns>List of Resources</returns>
        internal ResourceDataValueList GetResourceValues(MemoryMap memMap)
        {
            // Keyed by specification Id, so each specification contributes at most one value per
            // poll.
            var byteArrays = new Dictionary<uint, ResourceDataValue>();

            uint numErrValues = 0;
            uint numWrSkipped = 0;

            // The shared device workspace is pointed at this snapshot before any extraction, so
            // every ExtractValue call below reads the same memory map.
            EWorkspace ws = parentDevice.GlobalWorkspace;
            ws.MemoryMap = memMap;

            // ResourcesList discovery
            foreach (var item in resources)
            {
                // Get resource as a ResourceDatamodel
                ResourceDataModel rm = (ResourceDataModel) item.Value;
                // Go through non "debug" resources only
                if (rm.IsVirtual) continue;

                // A true result counts toward numWrSkipped and a false one toward numErrValues;
                // both counters only feed the link status update below.
                if (PollResource(byteArrays, ws, rm))
                    numWrSkipped++;
                else
                {
                    Tracer.Trace(AcquisitionsTraceScope,
                        string.Format(Conversion.EmbeddedStringTable.ReadString(9362), rm.ResourceCoordinates));
                    numErrValues++;
                }
            }

            // The output order follows the dictionary's enumeration, not the order of the
            // resources collection.
            var ret = new ResourceDataValueList();
            foreach (var item in byteArrays)
            {
                ret.Add(item.Value);
            }

            // Update the device link status
            parentDevice.UpdateNoLink(ret, numErrValues != 0, numWrSkipped != 0, NoLinkSource.Acquisition);

            return ret;
        }

        private bool PollResource(Dictionary<uint, ResourceDataValue> byteArrays, EWorkspace ws, ResourceDataModel rm)
        {
            // Get the resource specification
            ResourceSpecification spec = rm.Specification;
            // A resource without a specification adds no value and is not counted as an error.
            if (spec == null)
            {
                // This shouldn't happen
                return true;
            }

            // Try to extract data from Workspace using the ResourceSpecification
            DataValue dv = spec.ExtractValue(ws, rm);

            // A null value means extraction failed for this snapshot; the caller counts and traces
            // it as an error.
            if (dv != null)
            {
                // Discover resources error
                if (rm.ResourceCoordinates.ResourceId.TypeCode == Conversion.EmbeddedStringTable.ReadString(9435))
                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Verbose, TraceScopes.AcAndDam), 
                        string.Format(Conversion.EmbeddedStringTable.ReadString(9452), rm.ResourceCoordinates , dv, dv.ValueStatus));

                // Add the raw value to the list
                var r = new ResourceDataValue(rm) {DataValue = dv};
                // Dictionary.Add throws ArgumentException if two resources share the same
                // specification Id.
                byteArrays.Add(spec.Id, r);
                return true;
            }

            return false;

        }

        /// <summary>
        /// Evaluate if a certain resource is valid for polling
        /// (enabled state and user visibility)
        /// </summary>
        /// <param name="rm">Data model for required data</param>
        /// <returns>True if required data is valid for polling</returns>
        private static bool ConditionsMet(ResourceDataModel rm)
        {
            // Null is rejected first, which also drops collection entries that are not
            // ResourceDataModel instances. Visibility is a flag test, so any value that includes
            // Visible passes.
            return rm != null && 
                rm.IsEnabled && (rm.UserVisibility & UserVisibility.Visible) == UserVisibility.Visible;
        }

        #endregion


        #region Private support request methods

        /// <summary>
        /// Create addresses of all resources.
        /// </summary>
        /// <param name="resources">Available resources</param>
        private void CreateResourceAddresses(DataModelCollection resources)
        {
            // The resulting collection of addresses
            var addresses = new MemoryAddressCollection();
                    
            // Evaluate each device resource...
            if (resources == null)
            {
                // A null input yields an empty collection rather than null, so MemoryAddresses is
                // never null after construction.
                resourceAddresses = addresses;
                return;
            }

            // Virtual resources are kept here, so their addresses are still created even though
            // GetResourceValues skips them.
            foreach (KeyValuePair<uint,IdCoreModel> pair in resources)
            {
                ResourceDataModel rm = ((ResourceDataModel) pair.Value);
                ResourceSpecification spec = rm.Specification;
                // Create the address(es) of the resource
                if (spec != null) spec.AddResourceAddresses(addresses);

            }

            resourceAddresses = addresses;
        }

        /// <summary>
        /// Initialize the list of resources by removing the ones that should not be polled.
        /// </summary>
        /// <param name="resources">List of resources to initialize</param>
        private void InitializeResources(DataModelCollection resources)
        {
            // Capacity is twice the unfiltered count, for example 40 for 20 resources, regardless
            // of how many pass the filter.
            var filtered = new DataModelCollection(resources.Count * 2);
            foreach (var item in resources)
            {
                // Get resource as a ResourceDatamodel
                var resource = item.Value as ResourceDataModel;
                if (ConditionsMet(resource))
                {
                    filtered.Add(item.Key, resource);
                }
            }

            // The field is replaced with a new collection; the caller's collection is left
            // untouched.
            this.resources = filtered;
        }

        /// <summary>
        /// Gets the memory addresses of the resources of this device.
        /// </summary>
        /// <value>
        /// The resource addresses.
        /// </value>
        internal MemoryAddressCollection MemoryAddresses
        {
            // Reflects only the resources that passed ConditionsMet at construction; it is not
            // rebuilt later.
            get { return resourceAddresses; }
        }

        #endregion

        #endregion
    }
}
