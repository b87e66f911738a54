using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Dalvato.Tools.LayoutObjectsLibrary.Properties
{
    /// <summary>
    /// The resource manager of the designer's images. The image resources are not part of the
    /// sources: a name that is not found gives a blank (transparent) 16x16 placeholder, so every
    /// toolbox item, widget and menu still has an image.
    /// </summary>
    public class PlaceholderResourceManager : ResourceManager
    {
        public PlaceholderResourceManager(string baseName, Assembly assembly) : base(baseName, assembly)
        {
        }

        public override object GetObject(string name, CultureInfo culture)
        {
            object value = null;
            try
            {
                value = base.GetObject(name, culture);
            }
            catch (MissingManifestResourceException)
            {
            }
            return value ?? new Bitmap(16, 16);
        }

        /// <summary>
        /// count blank placeholders, for image lists whose image stream is not in the sources.
        /// </summary>
        public static Image[] Blanks(int count)
        {
            Image[] images = new Image[count];
            for (int i = 0; i < count; i++) images[i] = new Bitmap(16, 16);
            return images;
        }

        public override object GetObject(string name)
        {
            return GetObject(name, null);
        }
    }
}
