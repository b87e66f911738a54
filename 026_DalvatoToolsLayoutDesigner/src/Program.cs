using System;
using System.Windows.Forms;

namespace Dalvato.Tools.LayoutDesigner
{
    /// <summary>
    /// Starts the layout designer: its main window, LayoutSurfaceHost.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new LayoutSurfaceHost());
        }
    }
}
