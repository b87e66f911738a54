/*
 * Queued request carrying a time; GetProtocolState turns it into a ClockUpdate state, which sends
 * that time as a 7-byte date under command 0x30.
 */
using System;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class ClockUpdateRequest : PullerRequest
    {
        #region Constructors

        public ClockUpdateRequest(DateTime time)
        {
            Time = time;
        }

        #endregion
        #region Public methods

        public override Services.Common.ProtocolState GetProtocolState(AbstractDataPuller puller)
		{
			return new ClockUpdate(puller, this);
		}

        #endregion
        #region Public properties

        public DateTime Time { get; private set; }

        #endregion
    }
}
