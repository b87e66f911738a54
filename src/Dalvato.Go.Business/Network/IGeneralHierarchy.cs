using System;
using System.Collections.Generic;
using Dalvato.Go.Business.Commands;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Business.Network
{
    /// <summary>
    /// A plant hierarchy (compact site, lean hierarchy or a composition of both) valid over a time
    /// span; its elements are reached through <see cref="LogicalSpace"/>.
    /// </summary>
    public interface IGeneralHierarchy
    {
        AlarmCount AlarmCount { get; }
        IEnumerable<DeviceCommandDescriptor> Commands { get; }
        DataAcquisitionStatus DataAcquisitionStatus { get; }
        ReadOnlyList<DeviceCoordinates> DeviceCoordinates { get; }
        ReadOnlyList<InterfaceCoordinates> InterfaceCoordinates { get; }
        bool IsCurrent { get; }
        IGeneralLogicalSpace LogicalSpace { get; }
        IEnumerable<IGeneralNetwork> Networks { get; }
        SiteProjection OnLine { get; }
        ReadOnlySortedList<ResourceCoordinates> ResourceCoordinates { get; }
        int SurrogateId { get; }
        Set<ResourceCoordinates> SynchronousSet { get; }
        DateTime ValidEndTime { get; }
        DateTime ValidStartTime { get; }

        IGeneralResource GetResource(ResourceCoordinates coordinates);
    }
}
