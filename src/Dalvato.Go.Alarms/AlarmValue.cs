using System;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Alarms
{
    /// <summary>
    /// Data structure representing the combined internal/external value of alarms in a specified moment in their
    /// transitioning evolution.
    /// </summary>
    public struct AlarmValue : IEquatable<AlarmValue>
    {
        /// <summary>
        /// Defines a new <see cref="AlarmValue"/> with the specified internal and external parameters.
        /// </summary>
        /// <param name="internalState">Internal state defining this alarm value.</param>
        /// <param name="externalState">External state defining this alarm value.</param>
        public AlarmValue(AlarmInternalState internalState, ResourceExternalState externalState)
            : this()
        {
            // Both setters are internal, so outside the assembly a value can change only by
            // building a new AlarmValue.
            Internal = internalState;
            External = externalState;
        }
        #region Public Properties

        /// <summary>
        /// Gets a value that indicates  what is the resource's external communication state, at the time of this alarm,
        /// under the resource to whom this alarm is bound to.
        /// </summary>
        public ResourceExternalState External { get; internal set; }
        /// <summary>
        /// Gets a value that indicates what is the internal state of this alarm that shows us that the data values
        /// for it show an active, suppressed or inactive alarm.
        /// </summary>
        public AlarmInternalState Internal { get; internal set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets a new string holding the textual representation of the current alarm status.
        /// </summary>
        /// <returns>A <b>string</b> holding alarm status information.</returns>
        public override string ToString()
        {
            // Internal state comes first, then external, separated by a slash, for example
            // "Active/NoLink".
            return $"{Internal}/{External}";
        }

        #endregion

        #region IEquatable<AlarmValue> Members
        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(AlarmValue other)
        {
            // Equals(object) and GetHashCode are not overridden here, so only this typed overload
            // compares by the two states.
            return External == other.External && Internal == other.Internal;
        }
        #endregion        
    }
}
