namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Common
{
    /// <summary>
    /// Progress note. It is never an error, so it does not count as a failure wherever IsError is
    /// checked.
    /// </summary>
    public class Milestone : Notification
    {
        // F I E L D S
        // ===========

        private const string MILESTONE_DESCRIPTION = "MILESTONE";

        // P U B L I C   M E T H O D S
        // ===========================

        public Milestone(string milestoneDescription)
            : base(milestoneDescription)
        {
        }

        /// <summary>
        /// The arguments are inserted with String.Format, so braces in the description must match
        /// the arguments.
        /// </summary>
        public Milestone(string milestoneDescription, params string[] arg)
            : base(milestoneDescription, arg)
        {
        }

        public override bool IsError
        {
            get { return false; }
        }

        protected override string TypeDescription
        {
            get { return MILESTONE_DESCRIPTION; }
        }
    }
}
