using System.Collections.Generic;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.Business.Parameters;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.Business.Network
{
    /// <summary>
    /// A device of the plant as every hierarchy (compact, lean, composite) shows it.
    /// </summary>
    public interface IGeneralDevice
    {
        AlarmCount AlarmCount { get; }
        bool AreOperationsUnsafe { get; }
        DeviceCoordinates Coordinates { get; }
        bool HasCommands { get; }
        bool HasModbusProtocol { get; }
        bool HasParameters { get; }
        bool HasRvd { get; }
        bool HideResourceValue { get; }
        DeviceIdentificationInformation IdentificationInformation { get; }
        bool IsAlgorithm { get; }
        bool IsChanged { get; }
        bool IsInMaintenanceMode { get; }
        bool IsModbus { get; }
        bool IsNoLink { get; }
        bool IsOnline { get; set; }
        bool IsPhysical { get; }
        string LongAlias { get; set; }
        string LongName { get; }
        string ModelName { get; }
        IGeneralNetwork Network { get; }
        string ParamManagerName { get; }
        DeviceParameterSession ParameterSession { get; }
        IEnumerable<IGeneralResource> Resources { get; }
        string ShortAlias { get; set; }
        string ShortName { get; }
        DeviceStatus Status { get; }
        bool UsesShortAlias { get; }

        IRVDHandler GetCachedRvdHandler();
        IEnumerable<DeviceCommandDescriptor> GetCommandDescriptors();
        DeviceCommandInstance GetCommandInstance(DeviceCommandDescriptor keyDescriptor);
        DeviceCommandInstance GetCommandInstance(ResourceId keyDescriptorId);
        IRVDHandler GetNewRvdHandler();
        DeviceParameterAbstractInstance GetParameter(string label);
        DeviceParameterSession GetParameterSession();
        IEnumerable<IGeneralResource> ResourcesOfCategory(ResourceCategory category);
        void StopRvd();
        void UpdateResources();
    }
}
