using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Common.Interfaces;
using System.Collections;
using System.Collections.Generic;
using System;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Business.Profiles;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Business.Data.Historical
{
    /// <summary>
    /// <para>
    /// Represents a data request from the historical data for a particular hierarchy, which is usually
    /// composed by a series of sites. A request selects one or many resources in that hierarchy and start
    /// receiving a stream of values after which these math the filtering conditions.
    /// </para>
    /// </summary>
    public interface IHistoricalDataRequest: IDeepCloneable<IHistoricalDataRequest>
    {
        /// <summary>
        /// Contains the aggregate hierarchy among all the sites corresponding to the profile.
        /// </summary>
        IGeneralHierarchy AggregatedHierarchy { get; }
        /// <summary>
        /// Gets or sets the base profile that defines the start and end intervals.
        /// </summary>
        HistoricalDataProfile BaseProfile { get; set; }
        /// <summary>
        /// Gets the computed historical profile with the plain interval.
        /// </summary>
        HistoricalDataProfile ComputedProfile { get; }
        /// <summary>
        /// The list of the selected devices.
        /// </summary>
        IEnumerable<DeviceCoordinates> DeviceSet { get; }
        /// <summary>
        /// Gets the condition at which the acquisition of values is stopped, independently
        /// to the filtering condition.
        /// </summary>
        Func<bool> EndingCondition { get; }
        /// <summary>
        /// Gets whether the historical data request has been started.
        /// </summary>
        bool IsRunning { get; }
        /// <summary>
        /// Gets the structure options that define how to aggregate, what values to keep and how to filter.
        /// Setting the options will not affect the results until a <see cref="Invalidate"/> call ignites the
        /// restart of the acquisition.
        /// </summary>
        HistoricalDataRequestOptions Options { get; set; }
        /// <summary>
        /// Should not be used.
        /// </summary>
        int SynchronousSkip { get; set; }
        /// <summary>
        /// Gets the number of coalescences that have been viewed through Pull/Peek methods.
        /// </summary>
        int Viewed { get; }
        /// <summary>
        /// <para>
        /// Gets the hierarchy of a particular coalescence. At the moment obtaining an older 
        /// hierarchy makes the object unavailable to serve the requests for the following values.
        /// This happens because to retrieve the hierarchy from the database this object needs to invalidate
        /// the latest recordset obtained from the database (for perforamnce and memory optimization purposes).
        /// This situation could be easily overcame although it has not been implemented yet because it is of little use.
        /// </para>
        /// </summary>
        /// <param name="id">Id of the coalescence.</param>
        /// <returns>The hierarchy or null if the coalescence does not exists.</returns>
        IGeneralHierarchy GetHierarchyAt(int id);

        /// <summary>
        /// <para>
        /// Invalidates the query either by stopping it or by forcing a synchronous skip.
        /// This method mustr be invoked whether a filter condition of the profile has been changed.
        /// </para>
        /// </summary>
        void Invalidate();

        /// <summary>
        /// Invalidates the options data. This must be called whether an option has been changed in 
        /// the instance <see cref="HistoricalDataRequestOptions"/>
        /// </summary>
        void InvalidateOptions();
        /// <summary>
        /// Enumerates coalescences backward starting from the last one that coincides with the profile's end interval 
        /// (See <see cref="HistoricalDataProfile.Interval"/>) until the stop method is called or the first state is met. The stop can be called 
        /// at any time either anywhere in the program or within the block (if the interface is being enumerated within a 
        /// foreach instruction knowing that it can be interrupted with a break clause).
        /// The reason of this is that the process of enumerating a state, and in particular while enough usable history exist, is not threaded 
        /// and hence all the history must be retrieved before mthe enumeration starts.
        /// This way the enumaretion of states could be interrupted at any time because the process is not actually interruptible.
        /// This method only returns coalescences that match the profile's filtering condition (<see cref="HistoricalDataProfile.FilteringCondition"/>).
        /// </summary>
        /// <param name="condition">A condition to further filter each your of the data and retrieve the last coalescence
        /// when this condition is true. Each coalescence tested must still match the profile's filter condition.</param>
        /// <returns>The last matching the condition or null if none matches.</returns>
        IHistoricalCoalescence Last(Func<IHistoricalCoalescence, bool> condition);

        /// <summary>
        /// <para>
        /// Pulls a coalescence from the historical data. Once the coalescence has been returned is it not possible
        /// to access again. This instance of IHistoricalDataRequest works like a queue that is constantly been filled
        /// by a backbround task that retrieves the data from the historical. A typical implementation of the usage of this method
        /// is the following.
        /// </para>
        /// It is possible to alternate pulls and peeks even though the suggested usage is: Start -> n * Pull -> Stop.
        /// </summary>
        /// <returns>A coalescence stored in historical data that matches the choosen resources and a valuable status value, or null if no further data exists (because of a device or the site being offline, or the historical reaching its starting point).</returns>
        IHistoricalCoalescence Pull();

        /// <summary>
        /// Takes a peek at the last coalescence in data.
        /// </summary>
        /// <returns>The last coalescence of the historical data.</returns>
        IHistoricalCoalescence Peek();

        /// <summary>
        /// Pulls a fixed number of coalescences and return once they are ready. This method implicitly calls start if it has not been yet called forcing a historical load (not live).
        /// Whether the method returns less than the specified amount means that the end of the historical has been reached.
        /// </summary>
        /// <param name="n">Number of coalescence to pull.</param>
        /// <param name="continuingCondition">Condition to the pulling. Once the condition is met the method fails.</param>
        /// <returns>List of coalescences.</returns>
        IEnumerable<IHistoricalCoalescence> Pull(int n, Func<bool> continuingCondition = null);
        /// <summary>
        /// <para>
        /// Rewinds the historical data request so that further coalescences are obtained from the data
        /// starting from the end of the profile's interval. This method must be called whether any of
        /// the request's options have changed.
        /// </para>
        /// </summary>
        void Rewind();

        /// <summary>
        /// <para>
        /// Sets a list of resources to be monitored. The start methos must have been previously called.
        /// The resource must be set before the method start is finally called otherwise no resource
        /// value is returned.
        /// </para>
        /// </summary>
        /// <param name="coordinates">List of resource or subset of resource coordinates.</param>
        void SetCoordinates(IEnumerable<ResourceCoordinates> coordinates);
        /// <summary>
        /// Sets a condition to ending the value retrieval. This condition is checked in addition to the
        /// historical exhaustion condition.
        /// </summary>
        /// <param name="endingCondition">A condition to evalute to stop requiring data.</param>
        void SetEndingCondition(Func<bool> endingCondition);

        /// <summary>
        /// Sets the label to filter with.
        /// </summary>
        /// <param name="label">The resource label.</param>
        void SetLabelAndRefinement(ResourceLabel label);
        /// <summary>
        /// <para>
        /// Gets a list of uniquela chosen resources that are monitored (returned as values).
        /// The sorting is made on a per device basis meaning that even if the resource is only one (e.g. c0
        /// these will be sorted on the device's address.
        /// </para>
        /// </summary>
        /// <param name="sorting">Sorting to apply in order to obtain the resources.</param>
        IEnumerable<IGeneralResource> SortedResources(ResourceSorting sorting);
        /// <summary>
        /// Starts the background process that retrieves the values from the historical data.
        /// Before calling this method it is necessary to call SetCoordinates at least once otherwise no
        /// data will be served.
        /// </summary>
        void Start();
        /// <summary>
        /// Only stops listening to the background process that is retrieving the values, without a failing.
        /// The measure types are still retained in memory.
        /// </summary>
        void Stop();
    }

    /// <summary>
    /// Exposes a single lookup of the hierarchy that applies to a time range. Unlike
    /// IHistoricalDataRequest it involves no options, resource coordinates, streaming state or
    /// Start/Stop ordering, so it can be called without setting up a request first.
    /// </summary>
    public interface ILeanDataFinder
    {
        /// <summary>
        /// Returns the hierarchy that applies to the given interval. What happens when the interval
        /// covers no data, or spans several configurations, is up to the implementation, so callers
        /// should be ready for either a null or an empty result.
        /// </summary>
        IGeneralHierarchy GetHierarchy(TimeInterval interval);
    }
}
