using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Alarms
{
    /// <summary>
    /// Collection of shortcut extension methods related to <see cref="AlarmInternalState"/>.
    /// </summary>
    /// <remarks><note>
    /// 99.9% of this class was extracted from the <see cref="AlarmInternalState"/> enumeration since it was decided
    /// that <see cref="AlarmInternalState"/> should be moved to <c>Go.BusinessObjects</c>, but this extension methods are
    /// only useful to the <c>Go.Alarms</c> namespace.
    /// </note></remarks>
    public static class AlarmHelper
    {
        #region Public Methods
        /// <summary>
        /// Indicates if this <see cref="AlarmInternalState"/> is active (<see cref="AlarmInternalState.Active"/>
        /// or <see cref="AlarmInternalState.AckReset"/>).
        /// </summary>
        /// <returns><b>true</b> if the value of this <see cref="AlarmInternalState"/> is one of the enumeration
        /// members defined to be active.</returns>
        public static bool IsActive(this AlarmInternalState value)
        {
            // PhysicalReset is deliberately left out here: a suppressed alarm is not active, so
            // IsRising and IsFalling treat moving into or out of it as no edge.
            switch (value)
            {
                case AlarmInternalState.AckReset:
                case AlarmInternalState.Active:
                    return true;
            }

            // Every other member, including Unknown, Inactive and PhysicalReset, counts as not
            // active.
            return false;
        }

        /// <summary>
        /// Indicates if this <see cref="AlarmInternalState"/> is active or suppressed (<see cref="AlarmInternalState.PhysicalReset"/>,
        /// <see cref="AlarmInternalState.Active"/> or <see cref="AlarmInternalState.AckReset"/>).
        /// </summary>
        /// <returns><b>true</b> if the value of this <see cref="AlarmInternalState"/> is one of the enumeration
        /// members defined to be active or suppressed.</returns>
        public static bool IsActiveOrSuppressed(this AlarmInternalState value)
        {
            // Same as IsActive plus PhysicalReset, so a suppressed alarm still counts as holding
            // an open occurrence.
            switch (value)
            {
                case AlarmInternalState.PhysicalReset:
                case AlarmInternalState.AckReset:
                case AlarmInternalState.Active:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// PhysicalReset belongs to both this set and IsActiveOrSuppressed, so the two are not
        /// complements; only AckReset and Active fall outside this one.
        /// </summary>
        internal static bool IsInactiveOrUnknown(this AlarmInternalState value)
        {
            return value == AlarmInternalState.Unknown
                   || value == AlarmInternalState.Inactive
                   || value == AlarmInternalState.PhysicalReset;
        }
        #endregion
    }
}
