/*
 * Image layout choices with explicit numeric values; no member is defined as 1.
 */
namespace Dalvato.Tools.LayoutObjectsLibrary.FormSurface
{
    public enum ImageLayoutValues 
    {
		None = 0,
		Center = 2,
		Stretch = 3
    }
}
