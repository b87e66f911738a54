/*
 * A shared static flag; the Space key filter clears it on key-up.
 */
namespace Dalvato.Tools.LayoutObjectsLibrary.EnvironmentHost
{
    public static class DragDropState
    {
        public static bool isAction { get; set; } = false;
    }
}
