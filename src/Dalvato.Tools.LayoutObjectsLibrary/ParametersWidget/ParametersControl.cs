/*
 * Handles drag-and-drop onto the parameter grid built in the designer, whose drag events are wired
 * there as well. While data is dragged over the control, text or file data gets a Copy effect, and
 * on drop any text replaces the first row's label box. A ParametersData instance is created in the
 * constructor and its property changes are listened to.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace Dalvato.Tools.LayoutObjectsLibrary.ParametersWidget
{
    public partial class ParametersControl : UserControl
    {
        /// <summary>
        /// Created once in the constructor, which also subscribes to its PropertyChanged event.
        /// </summary>
        ParametersData _parametersData;

        #region Initialize Settings

        public ParametersControl()
        {
            InitializeComponent();

            // Without AllowDrop on the control itself, WinForms raises none of its drag events.
            this.AllowDrop = true;

            tbx1Label.AllowDrop = true;
            tbx2Label.AllowDrop = true;
            tbx3label.AllowDrop = true;
            this.DragEnter += new DragEventHandler(ParametersControl_DragEnter);
            this.DragDrop += new DragEventHandler(ParametersControl_DragDrop);

            _parametersData = new ParametersData();
            _parametersData.PropertyChanged += new PropertyChangedEventHandler(ParametersData_PropertyChanged);
        }

        void ParametersData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        #endregion

        #region Drop ReadValue

        private void ParametersControl_DragEnter(object sender, DragEventArgs e)
        {
            CustomDragEnter(e);
        }

        /// <summary>
        /// Shared by DragEnter and DragOver, so the effect is re-evaluated on every move.
        /// </summary>
        private void CustomDragEnter(DragEventArgs e)
        {
            // If the data has no formats, or has neither file nor text data, the effect is left
            // untouched.
            if (e.Data.GetFormats().Length > 0)
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
                else if (e.Data.GetDataPresent(DataFormats.Text))
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
            }
        }

        private void ParametersControl_DragLeave(object sender, EventArgs e)
        {
        }

        private void ParametersControl_DragDrop(object sender, DragEventArgs e)
        {
            CustomDragDrop(e);
        }

        private void ParametersControl_DragOver(object sender, DragEventArgs e)
        {
            Point tempDropPoint = this.PointToClient(new Point(e.X, e.Y));
            // This only sets the drag effect on each drag move; the label changes on drop.
            CustomDragEnter(e);
        }

        /// <summary>
        /// Only text is read here, so a file drop gets the Copy cursor but changes no box.
        /// </summary>
        private void CustomDragDrop(DragEventArgs e)
        {
            if (e.Data.GetFormats().Length > 0)
            {
                if (e.Data.GetDataPresent(DataFormats.Text))
                {
                    String myDragDropText = (String)e.Data.GetData(DataFormats.Text);
                    // The text always goes to row 1's label box, whatever the drop point.
                    tbx1Label.Text = myDragDropText;
                }
            }
        }

        private void ParametersControl_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
        }

        private void ParametersControl_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
        }

        #endregion
    }
}
