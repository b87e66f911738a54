/*
 * Rotation choices for a picture element: none, right or left.
 */
namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Enums
{
    public enum PictureElementRotation
    {
        RotateNone = 0,
        RotateRight = 1,
        RotateLeft = 2,
    }
}
