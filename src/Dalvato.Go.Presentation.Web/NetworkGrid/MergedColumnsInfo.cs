namespace Dalvato.Go.Presentation.Web.NetworkGrid {
    /// <summary>
    /// Contains the informations about the additional space of an already rendered cell, which is "stolen" from a (different) follower column.
    /// </summary>
    public class MergedColumnsInfo {
        /// <summary>
        /// Initializes a new instance of the <see cref="MergedColumnsInfo"/> class.
        /// </summary>
        public MergedColumnsInfo() {
            // None marks that no cell has taken extra colspan yet, so a default instance describes
            // no merge and ColSpan stays at its default of zero.
            LeaderColumn = ColumnType.None;
        }

        /// <summary>
        /// Gets or sets the leader column, indicating the info about the cell that gets additional colspan from another cell in the follower column.
        /// </summary>
        public ColumnType LeaderColumn { get; set; }

        /// <summary>
        /// Gets or sets the total additional colspan coming from the merge with the original cell in the follower column.
        /// </summary>
        public short ColSpan { get; set; }
    }
}
