using System;
using System.Windows.Forms;
using Dalvato.Tools.LayoutObjectsLibrary.EnvironmentHost;

namespace Dalvato.Tools.LayoutObjectsLibrary.EnvironmentHost
{
    /// <summary>
    /// Application-level message filter that catches the Space key release during a drag and
    /// records it in SpaceKeyPressed.
    /// </summary>
    public class SpaceKeyMessageFilter : IMessageFilter
    {
        /// <summary>
        /// Win32 message identifiers for key down and key up.
        /// </summary>
        private const int WM_KEYDOWN = 0x0100;
        private const int WM_KEYUP = 0x0101;

        private bool _blockingAction;
        private BoxControlBase _boxControlBase;

        /// <summary>
        /// blockingAction decides whether Space key-up messages are swallowed or passed on to the
        /// focused control.
        /// </summary>
        public SpaceKeyMessageFilter(bool blockingAction, BoxControlBase boxControlBase)
        {
            _boxControlBase = boxControlBase;

            _blockingAction = blockingAction;
        }

        public bool PreFilterMessage(ref Message m)
        {


            // Check if it's a key up message and the key is the Space key
            if (m.Msg == WM_KEYUP && (int)m.WParam == (int)Keys.Space)
            {

                // Only a Space release during a drag counts; releases at other times are still
                // subject to blocking but set no flag.
                if (DragDropState.isAction)
                {
                    Console.WriteLine(" ==> [SpaceKeyMessageFilter] Space key pressed !! ");
                    // Set the flag to indicate the Space key was pressed
                    SpaceKeyPressed = true;
                    // Clearing the shared flag means one Space release is recorded once per drag
                    // action.
                    DragDropState.isAction = false;
                }

                // Returning true stops the message from reaching any control, so with blocking on,
                // no control sees Space key-up.
                return _blockingAction;
            }


            // All other messages, including Space key-down, always go through unchanged.
            return false;
        }

        /// <summary>
        /// Never reset here; the owner has to clear it after handling.
        /// </summary>
        public bool SpaceKeyPressed { get; set; }
    }
}
