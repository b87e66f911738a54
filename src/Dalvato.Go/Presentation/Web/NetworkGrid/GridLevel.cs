namespace Dalvato.Go.Presentation.Web.NetworkGrid
{
    /// <summary>
    /// The grid's level
    /// </summary>
    public enum GridLevel
    {
        /// <summary>
        /// Level1
        /// </summary>
        One,

        /// <summary>
        /// Level2
        /// </summary>
        Two,

        /// <summary>
        /// Level3
        /// </summary>
        Three
    }
}
