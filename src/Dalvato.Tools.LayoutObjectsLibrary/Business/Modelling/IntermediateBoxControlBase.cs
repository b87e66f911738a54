namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// Base class for an intermediate control, used commonly by boxes controls and derivated. 
    /// Intermediate means: control between a resource data and concrete box control
    /// </summary>
    public class IntermediateBoxControlBase : BoxControlBase
    {
        #region API
        /// <summary>
        /// Base class for an intermediate control, used commonly by boxes controls and derivated. 
        /// Intermediate means: control between a resource data and concrete box control
        /// </summary>
        protected override void RefreshContainerSize()
        {
        }
        #endregion

        #region Events
        /// <summary>
        /// Refresh the different caption visibility (texts) of the associated control
        /// </summary>
        public override void RefreshData(string propertyChanged)
        {
        }
        #endregion
    }
}
