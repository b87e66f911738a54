/*
 * Three message kinds: information, stop, and a state still in progress.
 */
namespace Dalvato.Go.Presentation.Web.UC
{
    public enum GeneralMessageType
    {
        Info,
        Stop,
        InProgress
    }
}
