/*
 * Four sides where a title can be placed, numbered 0 to 3.
 */
namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Enums
{
    public enum TitleLocation
    {
        Bottom = 0,
        Top = 1,
        Left = 2,
        Right = 3
    }
}
