using System;
using Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Alarms
{
    /// <summary>
    /// Snapshot is a combined data block with an alarm, its instance, its transition and the moment where all was true at.
    /// </summary>
    public struct AlarmSnapshot
    {
        #region Constructors
        /// <summary>
        /// Creates an alarm snapshot with a valid alarm and its transition value.
        /// </summary>
        /// <param name="alarm">Alarm related with these information.</param>
        /// <param name="transition">Transition pointing the current alarm state in the snapshot moment.</param>
        public AlarmSnapshot(Alarm alarm, AlarmTransition transition)
            : this()
        {
            Alarm = alarm;
            Transition = transition;
            // The time is the moment this snapshot was built, not the time of the status change
            // itself.
            Timestamp = DateTime.Now;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the alarm linked with the current information embedded in the snapshot.
        /// </summary>
        public Alarm Alarm { get; private set; }
        /// <summary>
        /// Gets a method to test if this alarm snapshot is linked with a resource on which we want to execute a relogin (scommission) on.
        /// </summary>
        public bool GoesOutOfNetwork => Transition.After.External == ResourceExternalState.OutOfNetwork;
        /// <summary>
        /// Moment in which this transition was detected.
        /// </summary>
        public DateTime Timestamp { get; set; }

        /// <summary>
        /// Timestamp that must be used when command is sent to management server.
        /// </summary>
        public DateTime AlarmManagementTimestamp
        {
            // On a rising edge the occurrence's creation time is reported, so any suppression time
            // before Active is included; all other cases use the snapshot time.
            get { return Transition.IsRising && Transition.AlarmInstance != null ? Transition.AlarmInstance.Created : Timestamp; }
        }
        /// <summary>
        /// Transition of this alarm in a given moment of the history in this alarm.
        /// </summary>
        public AlarmTransition Transition { get; private set; }
        #endregion
        #region Public Methods
        /// <summary>
        /// Get snapshot string values.
        /// </summary>
        /// <returns>A readable string containing the snapshot values.</returns>
        public override string ToString()
        {
            // A null alarm gives "<no alarm>" in place of the coordinates, for example "<no
            // alarm>:Inactive/NoLink -> Active/NoLink".
            return $"{(Alarm != null ? Alarm.AlarmCoordinates : "<no alarm>")}:{Transition}";
        }
        #endregion
    }
}
