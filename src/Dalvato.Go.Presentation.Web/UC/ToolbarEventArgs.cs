/*
 * Event data naming which toolbar button type a toolbar event concerns.
 */
using System;

namespace Dalvato.Go.Presentation.Web.UC
{
    public class ToolbarEventArgs : EventArgs
    {
        public readonly ToolbarButtonType ToolbarButtonType;  

        public ToolbarEventArgs(ToolbarButtonType fbt) => ToolbarButtonType = fbt;
    }
}
