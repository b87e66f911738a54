/*
 * Lets a property-grid user pick an image file through a modal OpenFileDialog. For
 * digital-resource or device-status instances, the dialog opens with no file name and Cancel
 * returns the previous path. For other instances, Cancel hands the value to the base editor.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DigitalWidget;
using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DeviceWidget;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.TypeEditors
{
    internal class PatternEditor : UITypeEditor
    {
        /// <summary>
        /// The dialog is reused across calls, so each call reapplies the file name, filter and
        /// folder.
        /// </summary>
        readonly OpenFileDialog fileDialog = new OpenFileDialog();

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var isDigitalComponent = context?.Instance != null &&
                                     (LayoutHelper.IsATypeOf<DigitalResourceData>(context.Instance)
                                      || LayoutHelper.IsATypeOf<DeviceStatusData>(context.Instance));

            object oldValue = null;

            if (value == null)
                value = string.Empty;

            // The current path is set aside and the dialog starts blank. An empty value leaves
            // oldValue null, so Cancel then returns null.
            if (isDigitalComponent && !string.IsNullOrEmpty((string)value))
            {         
                    oldValue = value;
                    value = string.Empty;    
            }

            fileDialog.FileName = value.ToString();
            fileDialog.Filter = LayoutHelper.FILE_IMAGES_FILTER;
            fileDialog.InitialDirectory = LayoutHelper.PATH_IMAGES;
            fileDialog.RestoreDirectory = true;
            

            switch (fileDialog.ShowDialog())
            {
                case DialogResult.OK:
                    return fileDialog.FileName;
                case DialogResult.Cancel:

                    if (isDigitalComponent)
                    {
                         return oldValue;
                    }
                    
                    break;
            }

            // Reached on Cancel for other instances and on any other dialog result. The base
            // editor returns the value passed in, which is an empty string when the property was
            // null.
            return base.EditValue(context, provider, value);
        }
    }
}
