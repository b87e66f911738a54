/*
 * The three ways an idle state may reply, including Mute.
 */
namespace Dalvato.Go.Services.DataTransfer.Pull
{
    public enum IdleReply
    {
        PositiveAcknowledge,
        NegativeAcknowledge,
        Mute
    }
}
