/*
 * Message filter, built on a Form, that watches resize and window-position messages in the
 * application's message loop. On each of them it reapplies the designer's size settings to the
 * host form it was given. After each message it records in FormResized whether the last message
 * was one of them. BlockingAction decides whether a handled message is swallowed or still
 * delivered.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;


namespace Dalvato.Tools.LayoutDesigner.EnvironmentHost
{
    /// <summary>
    /// Unlike the other filters it inherits Form rather than MessageFilterBase, so it declares its
    /// own BlockingAction property.
    /// </summary>
    public class FormResizeMessageFilter : Form, IMessageFilter
    {
        private const int WM_SIZE = 0x0005;
        private const int WM_GETMINMAXINFO = 36;
        private const int WM_NCCALCSIZE = 131;
        private const int WM_SIZING = 532;
        private const int WM_WINDOWPOSCHANGING = 70;
        private const int WM_WINDOWPOSCHANGED = 71;
        private const int SIZE_MAXIMIZED = 2;
        private Form _form;

        /// <summary>
        /// The form is passed by ref, but only the reference is stored; reassigning the caller's
        /// variable later does not change which form is adjusted.
        /// </summary>
        public FormResizeMessageFilter(bool blockingAction, ref Form formHost)
        {
            _form = formHost;
            this.BlockingAction = blockingAction;
        }

        public bool FormResized { get; set; }
        public bool BlockingAction { get; set; }

        /// <summary>
        /// Every watched message takes the same path: reset the host form's size settings, set
        /// FormResized, and return BlockingAction. The six branches differ only in the constant
        /// they test.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == WM_SIZE)
            {
                System.Console.WriteLine(" ==> [resizing window] !");
                this.ChangeSettings();
                this.FormResized = true;
                return this.BlockingAction;
            }
            else if (m.Msg == WM_GETMINMAXINFO)
            {
                System.Console.WriteLine(" ==> [resizing window] !");
                this.ChangeSettings();
                this.FormResized = true;
                return this.BlockingAction;
            }
            else if (m.Msg == WM_NCCALCSIZE)
            {
                System.Console.WriteLine(" ==> [resizing window] !");
                this.ChangeSettings();
                this.FormResized = true;
                return this.BlockingAction;
            }
            else if (m.Msg == WM_SIZING)
            {
                System.Console.WriteLine(" ==> [resizing window] !");
                this.ChangeSettings();
                this.FormResized = true;
                return this.BlockingAction;
            }
            else if (m.Msg == WM_WINDOWPOSCHANGED)
            {
                System.Console.WriteLine(" ==> [resizing window] !");
                this.ChangeSettings();
                this.FormResized = true;
                return this.BlockingAction;
            }
            else if (m.Msg == WM_WINDOWPOSCHANGING)
            {
                System.Console.WriteLine(" ==> [resizing window] !");
                this.ChangeSettings();
                this.FormResized = true;
                return this.BlockingAction;
            }

            // FormResized reflects only the latest message, so any other message clears it;
            // callers must read it straight after the filter runs.
            this.FormResized = false;
            return false;
        }

        private struct MINMAXINFO
        {
            public POINT ptReserved;
            public POINT ptMaxSize;
            public POINT ptMaxPosition;
            public POINT ptMinTrackSize;
            public POINT ptMaxTrackSize;
        }

        private struct POINT
        {
            public Int32 X;
            public Int32 Y;
        }

        /// <summary>
        /// Runs only for this filter's own window handle, not for the host form, and always passes
        /// the message on to the base Form handling afterwards.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_SIZE)
            {

                // For WM_SIZE, a WParam of SIZE_MAXIMIZED means the window was maximized; the host
                // form's maximum size is then raised so it can fill the screen.
                if (m.WParam == new IntPtr(SIZE_MAXIMIZED))
                {
                    // the window is maximized                    
                    _form.MaximumSize = new System.Drawing.Size(9999, 9999);
                    MINMAXINFO newMINMAXINFO = new MINMAXINFO { ptMaxSize = new POINT { X = (int)((long)m.LParam & 0xFFFF), Y = (int)(((long)m.LParam >> 16) & 0xFFFF) } };
                }
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Width and height both come from the DesignerMaximumSize settings, so ClientSize is set
        /// to the same size as MaximumSize. AutoSize and AutoScroll let content beyond that size
        /// scroll.
        /// </summary>
        private void ChangeSettings()
        {
            _form.MaximumSize = new System.Drawing.Size(Properties.Settings.Default.DesignerMaximumSizeWidth, Properties.Settings.Default.DesignerMaximumSizeHeight);
            _form.ClientSize = new System.Drawing.Size(Properties.Settings.Default.DesignerMaximumSizeWidth, Properties.Settings.Default.DesignerMaximumSizeHeight);
            _form.AutoSize = true;
            _form.AutoScroll = true;
        }
    }
}
