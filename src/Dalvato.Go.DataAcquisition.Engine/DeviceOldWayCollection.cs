/*
 * Concrete dictionary of DeviceOldWay objects keyed by uint. It adds nothing to
 * DeviceCollectionCore, so lookup and the IDaDevice conversion come from the base. Unlike
 * DeviceCollection, it carries no ArchiveType attribute.
 */
namespace Dalvato.Go.DataAcquisition.Engine
{
    using System.Diagnostics.CodeAnalysis;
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

    public class DeviceOldWayCollection : DeviceCollectionCore<DeviceOldWay>
    {
        public DeviceOldWayCollection()
        {
        }
    }
}
