/*
 * Four label placements numbered 0 to 3 in declaration order, so reordering members changes their
 * values.
 */
namespace Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget
{
    public enum LabelVisible 
    {
        LabelBottom,
        LabelTop,
        LabelLeft,
        LabelRight
    }
}
