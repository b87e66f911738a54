using System.Linq;

namespace Dalvato.Tools.LayoutDesigner.Managers
{
    /// <summary>
    /// Different calls possible in the LayoutHelper (Duplicating or Disaggregating)
    /// </summary>
    public enum FunctionType
    {
        /// <summary>
        /// The LayoutHelper was called from the Duplicate functionnality
        /// </summary>
        DuplicateFunction = 0,
        /// <summary>
        /// The LayoutHelper was called from the Disaggregate functionnality
        /// </summary>
        DisaggregateFunction = 1
    }
}
