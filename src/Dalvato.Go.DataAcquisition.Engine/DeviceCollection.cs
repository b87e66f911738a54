/*
 * Concrete dictionary of Device objects keyed by uint. All lookup and conversion behavior comes
 * from DeviceCollectionCore, and its only addition is the ArchiveType attribute on the class.
 */
namespace Dalvato.Go.DataAcquisition.Engine
{
    #region Namespaces

    using Binarization;
    using Dalvato.Go.Constants.Enums;
    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Common.Interfaces;
    using Dalvato.Go.DataAcquisition.Engine.DataModels;
    using Dalvato.Go.DataAcquisition.Engine.Drivers;

    using Requests;
    using Dalvato.Go.Trace;
    using Dalvato.Go.BusinessObjects.Ids;

    #endregion Namespaces

    [ArchiveType(33100u)]
    public class DeviceCollection : DeviceCollectionCore<Device>
    {
    	public DeviceCollection()
        {
        }
    }
}
