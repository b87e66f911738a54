using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Common.Interfaces;
using System.Collections.Generic;
using System;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Business.Data.Historical
{
    /// <summary>
    /// <para>
    /// Defines a coalescence of values registered in the historical data at a certain places.
    /// In a coalescence the values stored are the ones of resources. This means that with this
    /// class it is not possible for example to get only a digital from the historical data.
    /// Instead all the resources from all the devices are given.
    /// </para>
    /// <para>
    /// This class holds the status of the coalescence and the values of the resources.
    /// In addition it gives the access to the status of the context change such as a power off
    /// or power on, a parameter change and a device being offline.
    /// The status of the context change is aggregated and during a coalescence there could be only one
    /// active context change. Devices that have not been saved (for the related configuration options)
    /// have the HistoricalStatus equal to NotToBeSaved and none of their resource is saved.
    /// </para>
    /// </summary>
    public interface IHistoricalCoalescence: IDeepCloneable<IHistoricalCoalescence>
    {

        /// <summary>
        /// Gets the current context change value. Only meaningful when <see cref="IHistoricalCoalescence.Type"/>
        /// is equal to <see cref="CoalescenceType.Environment"/>.
        /// </summary>
        HistoricalContextChangeValue ContextChange { get; }
        /// <summary>
        /// Tells whether in this coalescence there has been a fatal error while retrieving the values.
        /// In this can all the resource values are set as error.
        /// </summary>
        bool FatalError { get; }
        /// <summary>
        /// Returns true if at least on of the devices has resource data.
        /// </summary>
        bool HasData { get; }
        /// <summary>
        /// Gets the accumulated hierarchy
        /// </summary>
        IGeneralHierarchy Hierarchy { get; }
        /// <summary>
        /// Gets the unique id of the coalescence.
        /// </summary>
        int Id { get; }
        /// <summary>
        /// Is the timestamp of the coalescence. This period is 
        /// in UTC format.
        /// </summary>
        DateTime Timestamp { get; }
        /// <summary>
        /// Gets the value of a resource in a coalescence.
        /// The returned value automatically has the HistoricalStatus
        /// flag equal to 'NotInConfiguration'.
        /// </summary>
        HistoricalDeviceValue this[DeviceCoordinates coordinates] { get; }
        /// <summary>
        /// Gets or sets the value of a resource in a coalescence.
        /// </summary>
        /// <param name="coordinates">List of coordinates containing the address of the resource.</param>
        /// <returns>The value of the resource in the coalescence.</returns>
        HistoricalResourceValue this[ResourceCoordinates coordinates] { get; set; }

        /// <summary>
        /// Gets the type of value stored in this coalescence. Right now the only value is <see cref="CoalescenceType.Default"/>
        /// because historical saves values for digital, analog, parameters and command.
        /// </summary>
        CoalescenceType Type { get; }

        /// <summary>
        /// Clears all the resource values setting the ResourceValueStatus flag
        /// to NotInConfiguration.
        /// This method does not clear the values of:
        /// <para>fans</para>
        /// <para>alarm delays</para>
        /// <para>polarities</para>
        /// <para>configuration flags</para>
        /// <para>output controls</para>
        /// <para>firmware release number</para>
        /// These do not clear because it is supposed that they stay the same across coalescence,
        /// apart in the case of a configuration have changed.
        /// </summary>
        void ClearResources();

        /// <summary>
        /// Returns true whether the resource coordinates are in the configurations associate to the coalscense.
        /// </summary>
        /// <param name="coordinates">Coordinates of the resouc elooked for.</param>
        /// <returns>True whether the resource is found.</returns>
        bool ContainsValue(ResourceCoordinates coordinates);

        /// <summary>
        /// Returns true whether there is at least a valid value
        /// for the chosen resources.
        /// </summary>
        /// <param name="filtered">List of resources.</param>
        /// <returns>True whether valid values are founds.</returns>
        bool HasResourceDataOn(IEnumerable<ResourceCoordinates> filtered);
    }
}
