using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Dalvato.Tools.LayoutDesigner.LayoutServices
{
    /// <summary>
    /// Class that provides the service pertaining to the local verbs factory
    /// </summary>
    public class LocalVerbsFactory
    {
        /// <summary>
        /// The class holds no state and has no behaviour.
        /// </summary>
        public LocalVerbsFactory()
        {
        }
    }
}
