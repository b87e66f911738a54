/*
 * Describes one acquisition device: its identity numbers, communication limits, resources and
 * network commands. It also has factory methods that return handlers for parameter,
 * resource-reading and RVD operations. Callers get a separate handler per operation, passing an
 * operation id, and subscribe to ResourceValuesUpdated to learn when resource values change.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
using System;
using System.Collections.Generic;

using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;

public interface IDaDevice
{
    NetworkProtocol BasicNetworkProtocol { get; }

    DetectionInfo DetectionInfo { get; }

    DriverInfo DriverInfo { get; }

    bool HasRVD { get; }

    DeviceId Id { get; }

    bool IsEnabled { get; set; }

    uint? MaskNumber { get; }

    uint? ModelNumber { get; }

    string Name { get; }

    IList<IDaNetworkCommand> NetworkCommands { get; }

    uint? NoLinkLimit { get; }

    string ParamManagerName { get; }

    IDaNetworkInterface ParentNetworkInterface { get; }

    uint? PolycarbonateNumber { get; }

    IList<IDaResource> Resources { get; }

    uint? RetryCount { get; }

    uint? RevisionNumber { get; }

    uint? SurrogateMask { get; }

    uint? SurrogatePoly { get; }

    uint? Timeout { get; }

    /// <summary>
    /// Reading and writing levels are passed separately here, while HowManyParameters takes a
    /// single level.
    /// </summary>
    IParameterOperationHandler GetParameterOperationHandler(int parametersReadingLevel, int parametersWritingLevel, int opId);

    IRVDHandler GetRVDOperationHandler();

    IDeviceReadResourcesOperationHandler GetReadResourcesOperationHandler(int opId);

    int HowManyParameters(int level);

    event EventHandler ResourceValuesUpdated;
}
}
