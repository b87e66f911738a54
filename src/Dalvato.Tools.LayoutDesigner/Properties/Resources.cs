using System.Drawing;
using Dalvato.Tools.LayoutObjectsLibrary.Properties;

namespace Dalvato.Tools.LayoutDesigner.Properties
{
    /// <summary>
    /// The designer's own images, looked up by name. The image files are not part of the sources,
    /// so each name gives the blank placeholder of PlaceholderResourceManager.
    /// </summary>
    internal static class Resources
    {
        private static readonly PlaceholderResourceManager resourceManager = new PlaceholderResourceManager("Dalvato.Tools.LayoutDesigner.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap noimagesource => (Bitmap)resourceManager.GetObject("noimagesource");
        internal static Bitmap model_label => (Bitmap)resourceManager.GetObject("model_label");
        internal static Bitmap contact_new => (Bitmap)resourceManager.GetObject("contact_new");
        internal static Bitmap applications_system => (Bitmap)resourceManager.GetObject("applications_system");
    }
}
