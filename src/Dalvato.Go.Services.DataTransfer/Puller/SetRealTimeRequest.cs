/*
 * Internal class with no members beyond a parameterless constructor.
 */
namespace Dalvato.Go.Services.DataTransfer.Puller
{
    internal class SetRealTimeRequest
    {
        public SetRealTimeRequest()
        {
        }
    }
}
