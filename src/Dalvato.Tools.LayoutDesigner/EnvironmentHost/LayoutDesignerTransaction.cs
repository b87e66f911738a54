/*
 * Nested design transaction that reports its end back to the host. DesignerTransaction invokes
 * OnCommit or OnCancel, and each calls the host's closing and then closed notifications with the
 * matching commit flag. That order matters because the closed step pops the host's transaction
 * stack.
 */
using System.ComponentModel.Design;

namespace Dalvato.Tools.LayoutDesigner.EnvironmentHost
{
    internal class LayoutDesignerTransaction : System.ComponentModel.Design.DesignerTransaction
    {
        private LayoutDesignerHost _designerHost;

        public LayoutDesignerTransaction(LayoutDesignerHost designerHost)
        {
            _designerHost = designerHost;
        }

        public LayoutDesignerTransaction(LayoutDesignerHost designerHost, string description) : base(description)
        {
            _designerHost = designerHost;
        }

        protected override void OnCancel()
        {
            _designerHost.OnTransactionClosing(commit: false);
            _designerHost.OnTransactionClosed(commit: false);
        }

        protected override void OnCommit()
        {
            _designerHost.OnTransactionClosing(commit: true);
            _designerHost.OnTransactionClosed(commit: true);
        }
    }
}
