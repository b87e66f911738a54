/*
 * Message filter that turns a Delete key press in the application's message loop into the host's
 * delete command. BlockingAction, set at construction, decides whether the key press then stops
 * there.
 */
using System;
using System.Windows.Forms;


namespace Dalvato.Tools.LayoutDesigner.EnvironmentHost
{
    public class DeleteKeyDownMessageFilter : MessageFilterBase, IMessageFilter
    {
        private const int WM_KEYDOWN = 0x0100;
        private LayoutSurfaceHost _service;

        public DeleteKeyDownMessageFilter(bool blockingAction, LayoutSurfaceHost service)
        {
            this._service = service;
            this.BlockingAction = blockingAction;
        }

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_KEYDOWN)
            {
                if (m.WParam.ToInt32() == (int)Keys.Delete)
                {
                    System.Console.WriteLine(" ==> [DeleteKeyDownMessageFilter] key down delete pressed!");
                    _service.ExecuteDeleteCommand();
                    // Returning true keeps the key-down from reaching the focused control, so
                    // Delete both runs the command and is swallowed.
                    return this.BlockingAction;
                }
            }

            return false;
        }
    }
}
