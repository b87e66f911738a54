/*
 * Puller state tied to the typed request it serves, which the constructor sets and which can be
 * set again later.
 */
using Dalvato.Go.Common.DataTypes;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public abstract class PullerRequestState<T> : PullerState where T : PullerRequest
    {
        public T Request { get; set; }

        protected PullerRequestState(AbstractDataPuller puller, T request)
            : base(puller)
        {
            Request = request;
        }
    }
}
