/*
 * Edits an integer property in the property grid through a drop-down vertical TrackBar. EditValue
 * builds the slider and seeds it from the current value. It then blocks in DropDownControl until
 * the drop-down closes and returns the slider's position.
 */
using System;
using System.Windows.Forms;
using Dalvato.Go.Constants;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.TypeEditors
{
    public class AreaEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            // Without the editor service no drop-down can be shown, so null is returned instead of
            // an edited value.
            if (service == null)
            {
                return null;
            }


            TrackBar trackBar = new TrackBar();
            trackBar.Orientation = Orientation.Vertical;
            trackBar.Size = new Size(15, 200);
            trackBar.TickFrequency = 100;
            trackBar.TickStyle = TickStyle.BottomRight;
            // The range runs from 50 to the smaller of Helper's designer maximum width and height.
            trackBar.SetRange(50, Math.Min(Helper.DesignerMaximumSizeWidth, Helper.DesignerMaximumSizeHeight));
            trackBar.SmallChange = 100;
            trackBar.LargeChange = 500;

            try
            {
                // A value that is not an int fails the unbox, and an int outside the range throws.
                // Both cases fall back to the minimum, so 30 becomes 50.
                trackBar.Value = (int)value;
            }
            catch (Exception)
            {
                trackBar.Value = trackBar.Minimum;
            }

            service.DropDownControl(trackBar);

            return trackBar.Value;
        }

        void trackBar_Scroll(object sender, EventArgs e)
        {
            TrackBar trackBar = (TrackBar)sender;
            trackBar.Text = trackBar.Value.ToString();
        }
    }
}
