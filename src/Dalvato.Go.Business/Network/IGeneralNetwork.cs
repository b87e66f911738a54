using System;
using System.Collections.Generic;
using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Common;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Business.Network
{
    /// <summary>
    /// An acquisition interface (network) of the plant as every hierarchy shows it.
    /// </summary>
    public interface IGeneralNetwork
    {
        PhysicalInterfaceInfo AcquisitionLoopInfo { get; }
        DataAcquisitionStatus AcquisitionStatus { get; }
        InterfaceCoordinates Coordinates { get; }
        IEnumerable<IGeneralDevice> Devices { get; }
        TimeSpan? EstimatedLoopTime { get; }
        FieldBusCommunicationSettings? FieldBusSettings { get; set; }
        bool IsPhysical { get; }
        int? LoopCount { get; }
        string Name { get; }
        NetworkInterfaceStatus NetworkInterfaceStatus { get; }
        IGeneralHierarchy Parent { get; }
        InterfaceSettings Settings { get; }
    }
}
