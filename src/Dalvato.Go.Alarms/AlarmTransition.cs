using System;
using Dalvato.Go.Alarms.Persistence;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Alarms
{
    /// <summary>
    /// Combines the <see cref="AlarmInternalState"/> and <see cref="ResourceExternalState"/> into one object representing
    /// a transition of them both before/after.
    /// </summary>
    public struct AlarmTransition : IEquatable<AlarmTransition>
    {
        #region Constructors
        /// <summary>
        /// Creates an <see cref="AlarmTransition"/> with the information defined in the constructor arguments.
        /// </summary>
        /// <param name="internalBefore">Previous internal state of the transition.</param>
        /// <param name="externalBefore">Previous external state of the transition.</param>
        /// <param name="internalAfter">New, current internal state of the transition.</param>
        /// <param name="externalAfter">New, current external state of the transition.</param>
        public AlarmTransition(AlarmInternalState internalBefore, ResourceExternalState externalBefore, AlarmInternalState internalAfter, ResourceExternalState externalAfter)
            : this()
        {
            // The instance is left null because this overload is used only to classify states, as
            // Edge does, and not to manage an occurrence.
            Before = new AlarmValue(internalBefore, externalBefore);
            After = new AlarmValue(internalAfter, externalAfter);
            AlarmInstance = null;
        }

        /// <summary>
        /// Initializes a new <see cref="AlarmTransition"/> with the parameters defined in the function arguments.
        /// </summary>
        /// <param name="before">The <see cref="AlarmValue"/> that defines the state of the <see cref="Alarm"/> before the transition.</param>
        /// <param name="after">The <see cref="AlarmValue"/> that defines the current state of the <see cref="Alarm"/>.</param>
        /// <param name="instance">A reference to the <see cref="AlarmInstance"/> managed to support this transition or <b>null</b> if no instance was managed (shouldn't happen, instances are always sent, but the reference on the owner object could be local so the instance can be <b>null</b>),</param>
        public AlarmTransition(AlarmValue before, AlarmValue after, AlarmInstance instance) : this()
        {
            Before = before;
            After = after;
            AlarmInstance = instance;
        }
        #endregion

        #region Public Properties

        /// <summary>Gets the state representation of the <see cref="Alarm"/> after the transition occurs.</summary>
        public AlarmValue After { get; private set; }

        /// <summary>Gets or sets the instance of this transition, if supported. May be <b>null</b>.</summary>
        public AlarmInstance AlarmInstance { get; set; }

        /// <summary>Gets the state representation of the <see cref="Alarm"/> before the transition occurs.</summary>
        public AlarmValue Before { get; private set; }

        /// <summary>Delta value of this transition, meaning (-1 : Falling, 0 : None, 1 : Rising)</summary>
        public int Delta
        {
            get
            {
                // Rising and falling cannot both be true, since each needs the opposite activeness
                // before and after, so the check order does not change the result.
                if (IsRising)
                    return 1;
                if (IsFalling)
                    return -1;
                // Zero covers active to active (for example Active to AckReset) and any move among
                // the non-active states, including into or out of PhysicalReset.
                return 0;
            }
        }

        /// <summary>
        /// Indicates if this <see cref="AlarmTransition"/> is a no link transition for the <see cref="ResourceExternalState"/>,
        /// that is, exactly one of the two external states is <see cref="ResourceExternalState.NoLink"/>.
        /// </summary>
        public bool IsExternalNoLinkTransition => (Before.External == ResourceExternalState.NoLink) != (After.External == ResourceExternalState.NoLink);

        /// <summary>
        /// Gets a <see cref="Boolean"/> indicating if this transition is falling. That is, it occurs when the <see cref="Alarm"/>
        /// goes from a recognized alarm state to a non-active state.
        /// </summary>
        public bool IsFalling => Before.Internal.IsActive() && !After.Internal.IsActive();

        /// <summary>
        /// Gets a <see cref="Boolean"/> indicating if this transition is rising. That is, it occurs when the <see cref="Alarm"/>
        /// goes from a non-active state to a recognized, active alarm state.
        /// </summary>
        public bool IsRising => !Before.Internal.IsActive() && After.Internal.IsActive();
        #endregion

        #region Static Methods
        /// <summary>
        /// Calculates the <see cref="TransitionEdge"/> value for the transition defined by the provided state information.
        /// </summary>
        /// <param name="internalBefore">Previous internal state of the transition.</param>
        /// <param name="externalBefore">Previous external state of the transition.</param>
        /// <param name="internalAfter">New, current internal state of the transition.</param>
        /// <param name="externalAfter">New, current external state of the transition.</param>
        /// <returns>A <see cref="TransitionEdge"/> value indicating the edge of the transition defined by the
        /// argument parameters.</returns>
        public static TransitionEdge Edge(AlarmInternalState internalBefore, ResourceExternalState externalBefore, AlarmInternalState internalAfter, ResourceExternalState externalAfter)
        {
            // Anything that is not rising is reported as Falling, including transitions with no
            // change at all; callers must test IsRising or IsFalling themselves if "no edge"
            // matters.
            AlarmTransition transition = new AlarmTransition(internalBefore, externalBefore, internalAfter, externalAfter);
            return transition.IsRising ? TransitionEdge.Rising : TransitionEdge.Falling;
        }
        #endregion

        #region IEquatable<AlarmTransition> Members
        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(AlarmTransition other)
        {
            // AlarmInstance is ignored, so two transitions over the same states but different
            // instances compare equal.
            return Before.Equals(other.Before) && After.Equals(other.After);
        }

        /// <summary>
        /// String representation of the data composing this transition.
        /// </summary>
        /// <returns>Current transition's data in a human-readable string.</returns>
        public override string ToString()
        {
            // Example output: "Inactive/NoLink -> Active/NoLink", built from the two AlarmValue
            // strings.
            return $"{Before} -> {After}";
        }
        #endregion

        #region Internal Helpers

        /// <summary>
        /// Indicates if a transition goes from an active status to <see cref="AlarmInternalState.Inactive"/>, or from an
        /// inactive or unknown status to <see cref="AlarmInternalState.Active"/>.
        /// </summary>
        /// <remarks><note>
        /// This helper property is an helper simplifying logic when some other status is transitioning to some kind of "alerting" value set.
        /// </note></remarks>
        internal bool IsAlerting
        {
            get
            {
                // The && terms bind tighter than ||, so this reads as two whole cases.
                // PhysicalReset to Active counts, because PhysicalReset is in the
                // inactive-or-unknown set, but AckReset to Active does not.
                return Before.Internal.IsActive() && After.Internal == AlarmInternalState.Inactive || Before.Internal.IsInactiveOrUnknown() && After.Internal == AlarmInternalState.Active;
            }
        }
        /// <summary>
        /// Indicates if a transition is from a status implying a previously open instance to <see cref="AlarmInternalState.Inactive"/>,
        /// or to <see cref="ResourceExternalState.OutOfNetwork"/>, that means this transitions shows that an alarm was previously OPEN and will now be CLOSED.
        /// </summary>
        /// <remarks><note>
        /// This helper property is an helper simplifying logic when checking if a previously open instance is now being closed.
        /// </note></remarks>
        internal bool IsInstanceClosing
        {
            get
            {
                // A resource that was already out of network has closed its occurrence before, so
                // no further transition may close it again.
                if (Before.External == ResourceExternalState.OutOfNetwork)
                    return false;
                // Any move out of network closes an occurrence whatever the internal states, even
                // Unknown to Unknown.
                return (Before.Internal == AlarmInternalState.AckReset && After.Internal == AlarmInternalState.Inactive)
                       || (Before.Internal == AlarmInternalState.Active && After.Internal == AlarmInternalState.Inactive)
                       || (Before.Internal == AlarmInternalState.PhysicalReset && After.Internal == AlarmInternalState.Inactive)
                       || After.External == ResourceExternalState.OutOfNetwork;
            }
        }
        /// <summary>
        /// Indicates if this transition is from any other status to either <see cref="AlarmInternalState.PhysicalReset"/> or <see cref="AlarmInternalState.Active"/>,
        /// that is, to a managed stated which previously had no open <see cref="AlarmInstance"/>.
        /// </summary>
        /// <remarks><note>
        /// This helper property is used to see if this transition corresponds to the creation of a new alarm instance.
        /// </note></remarks>
        internal bool IsInstanceCreating
        {
            get
            {
                // An occurrence is never opened on a transition into out of network, since that
                // same transition would close it.
                if (After.External == ResourceExternalState.OutOfNetwork)
                    return false;
                // Only Unknown or Inactive starting points open an occurrence; PhysicalReset to
                // Active continues the existing one instead of creating another.
                return (Before.Internal == AlarmInternalState.Unknown && After.Internal == AlarmInternalState.PhysicalReset)
                       || (Before.Internal == AlarmInternalState.Unknown && After.Internal == AlarmInternalState.Active)
                       || (Before.Internal == AlarmInternalState.Inactive && After.Internal == AlarmInternalState.PhysicalReset)
                       || (Before.Internal == AlarmInternalState.Inactive && After.Internal == AlarmInternalState.Active);
            }
        }

        #endregion
    }
}
