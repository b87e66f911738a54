namespace Dalvato.Go.DataAcquisition.Engine
{
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Serialization;
    using Binarization;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Common.Interfaces;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;
    using Dalvato.Go.DataAcquisition.Engine.Drivers;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;

    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
    using Dalvato.Go.DataAcquisition.Engine.Requests;
    using Dalvato.Go.Constants.Enums.Legacy;
    using Dalvato.Go.Trace;
    using global::Conversion;

    #endregion Namespaces

    /// <summary>
    /// Device whose resources and commands are built from the driver's auto acquisition body, with
    /// driver parameters mapped onto resource ids above the highest driver resource id.
    /// </summary>
    public class DeviceNewWay : Device
    {
        public DeviceNewWay(NetworkInterface networkInterface, bool wasThereCommunication)
            : base(networkInterface, wasThereCommunication)
        {
            IsMismatched = false;
            IsPartiallyMismatched = false;
        }

        [XmlIgnore]
        public override bool IsNewWayDevice
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Rebuilds ResourceCollection from the requested ids and replaces it as a whole. The clash
        /// flag is set when an id is both a driver resource and a parameter; the missing flag is
        /// set when an id is neither.
        /// </summary>
        public void AddResourcesToAutoAcquisitions(List<ResourceId> ids, out bool isThereClientVSParameterClash, out bool isThereMissingResource)
        {
            Dictionary<ResourceId, ResourceSpecification> tmpAutoAcqResources = new Dictionary<ResourceId, ResourceSpecification>();
            Dictionary<ResourceId, ParameterSpecification> tmpAutoAcqParameters = new Dictionary<ResourceId, ParameterSpecification>();

            Driver driver = Driver;
            DataModelCollection resourceCollection = new DataModelCollection();

            uint maxId = 0;

            // Looking for MaxId for the AutoAcquisition resources
            isThereClientVSParameterClash = false;
            isThereMissingResource = false;
            if (!driver.IsAutoAcquisitionBodyLoaded)
            {
                // The body is loaded on demand because its Resources are read just below.
                bool dummy = driver.LoadBinaryDriverParts(DriverParts.AutoAcquisitionBody);
            }

            foreach (ResourceSpecification resource in driver.AutoAcquisitionBody.Resources.Values)
            {
                // Performs a check on the consistency of the Driver. If two Resources have
                // the same resourceId a critical error is launched but the loading of the
                // Driver is not stopped. This error could brake down the execution of the Engine.
                ResourceId resId = resource.ResourceId.ResourceId;
                // The first resource with a given ResourceId wins; later duplicates are only
                // logged and ignored.
                if (!tmpAutoAcqResources.ContainsKey(resId))
                {
                    tmpAutoAcqResources.Add(resId, resource);
                }
                else
                {
                    EngineLog.AddMessage(EngineLogClass.Error, new string[] { "The ResourceId: " + resId.ToString() });
                }

                // maxId tracks the highest resource Id whether or not the resource was a
                // duplicate.
                if (resource.Id > maxId)
                {
                    maxId = resource.Id;
                }
            }

            // maxId becomes one past the highest resource Id, so a parameter with Id 0 maps to a
            // resource Id that no driver resource uses. With resource Ids 3 and 7, maxId is 8.
            maxId++;

            // Looking for MaxId for the Parameters
            if (!driver.IsParametersBodyLoaded)
            {
                driver.LoadBinaryDriverParts(DriverParts.ParametersBody);
            }

            foreach (ParameterSpecification param in driver.Parameters.Values)
            {
                // Performs a check on the consistency of the Driver. If two Parameters have
                // the same resourceId a critical error is launched but the loading of the
                // Driver is not stopped. This error could brake down the execution of the Engine.
                ResourceId resId = param.ResourceId.ResourceId;
                // As with resources, the first parameter with a ResourceId wins and duplicates are
                // only logged.
                if (!tmpAutoAcqParameters.ContainsKey(resId))
                {
                    tmpAutoAcqParameters.Add(resId, param);
                }
                else
                {
                    EngineLog.AddMessage(EngineLogClass.Error, new string[] { "The ResourceId: " + resId.ToString() });
                }
            }

            foreach (ResourceId id in ids)
            {
                ResourceSpecification resourceSpecification = null;

                if (tmpAutoAcqResources.ContainsKey(id))
                {
                    resourceSpecification = tmpAutoAcqResources[id];
                }

                // A driver resource takes priority over a parameter with the same id; a parameter
                // is converted only when no resource exists.
                if (tmpAutoAcqParameters.ContainsKey(id))
                {
                    if (resourceSpecification == null)
                    {
                        ParameterSpecification parameterSpecification = tmpAutoAcqParameters[id];
                        resourceSpecification = MakeResourceSpecificationFromParameter(parameterSpecification, maxId);
                    }
                    else
                    {
                        // Client request contains a resource that is compatible 
                        // with a parameter defined in the driver.
                        // This identifies a problem in the creation of driver.
                        // We do not write on the engine log beacause this event is already
                        // detected and written in the driver's creation.
                        isThereClientVSParameterClash = true;
                    }
                }
                else
                {
                    // Continue: resource requested but the resource is not defined in driver.
                    // Possibily we do not log anything
                }

                if (resourceSpecification != null)
                {
                    resourceSpecification.ExtractResource(out ResourceDataModel resDataModel, this);
                    if (resDataModel != null)
                    {
                        // Duplicate data model ids keep the first model extracted.
                        if (!resourceCollection.ContainsKey(resDataModel.Id))
                        {
                            resourceCollection.Add(resDataModel.Id, resDataModel);
                        }
                    }
                }
                else
                {
                    // Other resources are not analyized
                    isThereMissingResource = true;
                }
            }

            ResourceCollection = resourceCollection;
            // The new collection needs its addresses resolved again before it can be read.
            NeedsResourcesAddressesRefresh = true;
        }

        /// <summary>
        /// Adds the resource collection to the no-link engine.
        /// </summary>
        /// <param name="numberOfResources"></param>
        public void AddVirtualResourcesToAutoAcquisitions(int numberOfResources)
        {
            // Zero or a negative count leaves the no-link engine untouched.
            if (numberOfResources > 0)
            {
                NoLinkEngine.Add(ResourceCollection);
            }

        }

        /// <summary>
        /// Check the driver and make visible for the program the requested net commands.
        /// </summary>
        /// <param name="ids">all resources</param>
        /// <param name="isThereMissingNetCommand">is Network command found </param>
        public void AddCommands(List<ResourceId> ids, out bool isThereMissingNetCommand)
        {
            // Create temp dictionary of net commands without duplicates
            Dictionary<ResourceId, NetCommandSpecification> tmpAutoAcqNetCommands = new Dictionary<ResourceId, NetCommandSpecification>();

            Driver driver = Driver;
            DataModelCollection ncCollection = new DataModelCollection();
            isThereMissingNetCommand = false;

            if (!driver.IsAutoAcquisitionBodyLoaded)
            {
                bool dummy = driver.LoadBinaryDriverParts(DriverParts.AutoAcquisitionBody);
            }

            foreach (NetCommandSpecification netCommandSpecification in driver.AutoAcquisitionBody.NetCommands.Values)
            {
                // Performs a check on the consistency of the Driver.
                // If two Resources have same resourceId, critical error is launched but the
                // loading of the Driver is not stopped.
                // This error could brake down the execution of the Engine.
                ResourceId resId = netCommandSpecification.ResourceId.ResourceId;

                // The first net command with a given ResourceId wins; duplicates are only logged.
                if (!tmpAutoAcqNetCommands.ContainsKey(resId))
                {
                    tmpAutoAcqNetCommands.Add(resId, netCommandSpecification);
                }
                else
                {
                    EngineLog.AddMessage(EngineLogClass.Error, new string[] { "The NetworkCommandId: " + resId.ToString() });
                }
            }

            {
                {
                    foreach (ResourceId id in ids)
                    {
                        NetCommandSpecification netCommandSpecification = null;

                        if (tmpAutoAcqNetCommands.ContainsKey(id))
                        {
                            netCommandSpecification = tmpAutoAcqNetCommands[id];
                        }

                        if (netCommandSpecification != null)
                        {
                            // ask to driver to make a net command object
                            netCommandSpecification.ExtractNetCommand(out NetworkCommandModel ncModel, new EWorkspace(this), driver, true);
                            if (ncModel != null)
                            {
                                if (!ncCollection.ContainsKey(ncModel.Id))
                                {
                                    ncCollection.Add(ncModel.Id, ncModel);
                                }
                            }
                        }
                        else
                        {
                            // user request for the command but there is no net command definition
                            isThereMissingNetCommand = true;
                        }
                    }
                }
            }

            NetworkCommandsCollection = ncCollection;
        }


        /// <summary>
        /// Search if driver has the net command and returns it 
        /// </summary>
        /// <param name="resId">res network command</param>
        /// <returns>IDaNetworkCommand</returns>
        public IDaNetworkCommand GetCommand(ResourceId resId)
        {
            Driver driver = Driver;
            if (!driver.IsAutoAcquisitionBodyLoaded)
            {
                bool dummy = driver.LoadBinaryDriverParts(DriverParts.AutoAcquisitionBody);
            }
            NetworkCommandModel ncModel = null;
            foreach (NetCommandSpecification netCommandSpecification in driver.AutoAcquisitionBody.NetCommands.Values)
            {
                ResourceId resIdDefinition = netCommandSpecification.ResourceId.ResourceId;
                if (resIdDefinition != null)
                {
                    if (resIdDefinition.Equals(resId))
                    {
                        netCommandSpecification.ExtractNetCommand(out ncModel, new EWorkspace(this), driver, true);
                    }
                }
            }
            return ncModel;
        }

        /// <summary>
        /// Compare the parameters of the instrument with the parameters of the instrument as the same instrument
        /// was flashed for the first time.
        /// </summary>
        /// <param name="memoryMap">device memory map</param>
        /// <returns></returns>
        internal InstrumentMismatchResult CheckInstrumentMismatch2(MemoryMap memoryMap)
        {
            DataModelCollection oldResourceCollection = ResourceCollection;
            // The memory map must be set on the workspace before ExtractResources reads through
            // it.
            GlobalWorkspace.MemoryMap = memoryMap;
            if (!Driver.ExtractResources(out DataModelCollection newResourceCollection, GlobalWorkspace))
            {
                return InstrumentMismatchResult.NoLink;
            }
            else
            {
                InstrumentMismatchResult result = InstrumentMismatchResult.Successful;

                foreach (KeyValuePair<uint, IdCoreModel> kvp in oldResourceCollection)
                {
                    ResourceDataModel oldResource = (ResourceDataModel)kvp.Value;
                    // Virtual and forged resources are not compared, since they are skipped here.
                    if (!oldResource.IsVirtual && !oldResource.IsForged)
                    {
                        if (!newResourceCollection.ContainsKey(kvp.Key))
                        {
                            result = InstrumentMismatchResult.Failed;
                            break;
                        }
                        else if (!((ResourceDataModel)newResourceCollection[kvp.Key]).Equals(oldResource))
                        {
                            result = InstrumentMismatchResult.Failed;
                            break;
                        }
                    }
                }

                return result;
            }
        }

        internal override VerifyIntegrityRequestCore CreateVerifyIntegrityRequest()
        {
            return new ClientCompatibilityIntegrityRequest(ParentNetworkInterface,this,true,true);
        }

        /// <summary>
        /// Gets the auto acquisition action set to be performed for the device.
        /// </summary>
        internal override AccessFlags AutoAcquisitionAction
        {
            get
            {
                AccessFlags result = AccessFlags.None;

                if (IsEnabled == true)
                {
                    // Start engine for "Mismatched" instruments or "Not communicating" instruments (since its last config read!)

                    if (IsMismatched == true || WasThereCommunication == false || ResourceCollection.Count == 0)
                    {
                        result = result | AccessFlags.Readable;
                    }

                    // Start engine for "Ok" instruments ONLY if there is not an ongoing configuration read!

                    if (ResourceCollection.Count > 0)
                    {
                        result = result | AccessFlags.Writable;
                    }
                }

                return result;
            }
        }


        /// <summary>
        /// Converts a legacy parameter into a resource specification whose Id is parameter Id plus
        /// maxId. Returns null for an unsupported parameter type or an Id that would overflow.
        /// </summary>
        private ResourceSpecification MakeResourceSpecificationFromParameter(ParameterSpecification parameterSpecification, uint maxId)
        {
            ResourceSpecification resourceSpecification = null;
            // This is the largest parameter Id that can be shifted by maxId without uint overflow.
            // With maxId 8 the limit is UInt32.MaxValue minus 8.
            uint validMaxOldParameterIdReceived = UInt32.MaxValue - maxId;

            if (parameterSpecification is BooleanParameterSpecification)
            {
                resourceSpecification = new BooleanResourceSpecification(true);
            }
            else
            {
                NumericParameterSpecification numericParam = parameterSpecification as NumericParameterSpecification;
                if (numericParam != null)
                {
                    resourceSpecification = new NumericResourceSpecification(true)
                    {
                        MultiplicatorCondition = numericParam.MultiplicatorCondition
                    };
                }
                else
                {
                    // Okkio non aggiungo nessun param al resourceSpectification per i "quadri"
                    // per questo motivo un BooleanParameterSpecification restituirà in resourceSpecification
                    // sempre un BooleanResourceSpecification
                    StringParameterSpecification str = parameterSpecification as StringParameterSpecification;
                    if (str != null)
                    {
                        resourceSpecification = new StringResourceSpecification(true)
                        {
                            StringLength = str.StringLength
                        };
                    }
                }
            }

            // Rejecting the parameter here keeps Id + maxId from wrapping around onto low resource
            // Ids.
            if (parameterSpecification.Id > validMaxOldParameterIdReceived)
            {
                EngineLog.AddMessage(EngineLogClass.Error
                    , new string[] { "Exception in compatibility mode (inside method MakeResourceSpecificationFromParameter) - Parameter:" + parameterSpecification.Id.ToString() + " >" + validMaxOldParameterIdReceived.ToString() });
                resourceSpecification = null;
            }

            if (resourceSpecification != null)
            {
                resourceSpecification.Category = ResourceCategory.None;
                resourceSpecification.ErrorCondition = null;
                resourceSpecification.MeasurementUnitCondition = parameterSpecification.MeasurementUnitCondition;
                resourceSpecification.Number = 0;
                resourceSpecification.ResourceType = ResourceType.AnalogInput;
                resourceSpecification.ValueEvaluationCondition = null;

                // Transform id from legacy to id new way
                resourceSpecification.Id = parameterSpecification.Id + maxId;

                resourceSpecification.Label = parameterSpecification.Label;
                resourceSpecification.ExistenceCondition = null;
                resourceSpecification.CompatibleWith = Tool.AllExisting;

                resourceSpecification.ResourceId = parameterSpecification.ResourceId;
                resourceSpecification.Description = parameterSpecification.Description;
                resourceSpecification.ValueAccessCoordinates = parameterSpecification.ValueAccessCoordinates;

                resourceSpecification.ValueLookup = parameterSpecification.ValueLookup;

            }

            return resourceSpecification;
        }
    }
}
