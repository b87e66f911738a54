using System;
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    /// <summary>
    /// Manages the driver cache, whose drivers are found in DriversFolder and copied to
    /// DriversOfflineFolder.
    /// </summary>
    public interface IDriverKeeper
    {
        /// <summary>
        /// The folder where new drivers are searched.
        /// </summary>
        String DriversFolder { get; }

        /// <summary>
        /// The folder where drivers will be copied to make them available to the DriverKeeper.
        /// </summary>
        String DriversOfflineFolder { get; }

        /// <summary>
        /// Removes any not in-use driver from cache.
        /// </summary>
        /// <param name="force">
        /// When set to true, all cached driving objects (in-use or not) will be deleted.
        /// </param>
        /// <returns>True if some in-cache driver has been deleted; otherwise false.</returns>
        Boolean ClearCache(Boolean force = false);

        /// <summary>
        /// Consider drivers as external (that is, copied without supervision by DriverKeeper) changed.
        /// Resets the last-check point, and consider any driver as a new one.
        /// </summary>
        void MarkChange();

        /// <summary>
        /// Mark drivers as (externally) in-use or not.
        /// </summary>
        /// <param name="inUse">Gives the list of the driver's GUID to be explicitly marked as in-use.</param>
        void MarkDriversInUse(ICollection<Guid> inUse);
    }
}
