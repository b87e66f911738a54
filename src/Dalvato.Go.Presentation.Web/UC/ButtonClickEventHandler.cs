/*
 * Delegate type for handlers taking a sender and toolbar event arguments.
 */
namespace Dalvato.Go.Presentation.Web.UC
{
    public delegate void ButtonClickEventHandler(object sender, ToolbarEventArgs ea);
}
