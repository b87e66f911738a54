using System.Drawing;
using System.Windows.Forms;

namespace Dalvato.Tools.LayoutDesigner.EnvironmentHost
{
    /// <summary>
    /// The designer's message strip: the image and name of the selected object and the messages
    /// about it.
    /// </summary>
    public class MessageWindow : UserControl
    {
        public PictureBox ControlImage { get; }
        public Label ControlName { get; }
        public RichTextBox RichTbxMessages { get; }

        public MessageWindow()
        {
            ControlImage = new PictureBox { Dock = DockStyle.Left, Width = 32, SizeMode = PictureBoxSizeMode.CenterImage };
            ControlName = new Label { Dock = DockStyle.Left, Width = 160, TextAlign = ContentAlignment.MiddleLeft };
            RichTbxMessages = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true, BorderStyle = BorderStyle.None };
            Controls.Add(RichTbxMessages);
            Controls.Add(ControlName);
            Controls.Add(ControlImage);
        }
    }
}
