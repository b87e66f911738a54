using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Windows.Forms;
using Dalvato.Go.Constants;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.TypeEditors
{
    /// <summary>
    /// Modal picker for the layout page a widget links to: one of the exported layouts. The link is
    /// the layout's name (its file name without extension), which is what the viewer matches.
    /// Cancel keeps the current link.
    /// </summary>
    internal class LinkEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                fileDialog.Filter = LayoutHelper.FILE_XML_FILTER;
                fileDialog.InitialDirectory = LayoutHelper.PATH_EXPORT;
                fileDialog.RestoreDirectory = true;
                if (fileDialog.ShowDialog() == DialogResult.OK)
                {
                    return Path.GetFileNameWithoutExtension(fileDialog.FileName);
                }
            }
            return value;
        }
    }
}
