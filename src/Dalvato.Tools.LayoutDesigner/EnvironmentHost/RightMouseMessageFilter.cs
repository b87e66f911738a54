/*
 * Message filter that notices right mouse button presses in the application's message loop. It
 * marks them both on itself and on the shared selection service, so the selection service can tell
 * a right click from a left one.
 */
using System;
using System.Windows.Forms;


namespace Dalvato.Tools.LayoutDesigner.EnvironmentHost
{
    public class RightMouseMessageFilter : MessageFilterBase, IMessageFilter
    {
        private const int WM_LBUTTONDOWN = 0x0201;
        private LayoutSelectionService _service;
        private int WM_RBUTTONDOWN = 0x0204;

        public RightMouseMessageFilter(bool blockingAction, LayoutSelectionService service)
        {
            this._service = service;
            this.BlockingAction = blockingAction;
        }

        public bool RightMousePressed { get; set; }

        public bool PreFilterMessage(ref Message m)
        {
            // Only the service's flag is set here and never cleared, while the filter's own
            // RightMousePressed is reset by the next message of any kind.
            if (m.Msg == WM_RBUTTONDOWN)
            {
                System.Console.WriteLine(" ==> [RightMouseMessageFilter] Mouse Right Click!");

                _service.RightMousePressed = true;
                RightMousePressed = true;

                return this.BlockingAction;
            }
            else
            {
                RightMousePressed = false;
            }

            return false;
        }
    }
}
