using System.Windows.Forms;

namespace Dalvato.Tools.LayoutDesigner
{
    /// <summary>
    /// The Options dialog: edits the designer's settings and saves them on OK.
    /// </summary>
    public class SettingsForm : Form
    {
        public SettingsForm()
        {
            PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = Properties.Settings.Default };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Controls.Add(grid);
            Controls.Add(ok);
            AcceptButton = ok;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(360, 300);
            Text = "Options";
            FormClosed += (sender, e) =>
            {
                if (DialogResult == DialogResult.OK) Properties.Settings.Default.Save();
                else Properties.Settings.Default.Reload();
            };
        }
    }
}
