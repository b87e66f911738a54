using System.Windows.Forms;

namespace Dalvato.Tools.LayoutDesigner.Managers
{
    /// <summary>
    /// Asks the name of a new aggregated object; Name is the text entered, empty when cancelled.
    /// </summary>
    public class NamingForm : Form
    {
        private readonly TextBox _tbxName = new TextBox { Dock = DockStyle.Top };

        public NamingForm()
        {
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(_tbxName);
            Controls.Add(ok);
            AcceptButton = ok;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(260, 60);
            Text = "Name";
        }

        public new string Name
        {
            get { return DialogResult == DialogResult.OK ? _tbxName.Text.Trim() : string.Empty; }
        }
    }
}
