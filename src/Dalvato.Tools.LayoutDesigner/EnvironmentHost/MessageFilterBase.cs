/*
 * Holds the flag telling derived message filters whether to swallow messages they handle.
 */
using System.Windows.Forms;

namespace Dalvato.Tools.LayoutDesigner.EnvironmentHost
{
    public class MessageFilterBase
    {
        public bool BlockingAction { get; set; }
    }
}
