/*
 * Event data naming a toolbar button; the constructor sets the value once and it is read-only
 * afterwards.
 */
using System;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class ToolbarEventArgs : EventArgs
    {
        public readonly ToolbarButtonType ToolbarButtonType;

        public ToolbarEventArgs(ToolbarButtonType fbt)
        {
            this.ToolbarButtonType = fbt;
        }
    }
}
