/*
 * Puller state after authentication: constructing it marks the puller Initialized and, when a
 * reply command code is given, schedules a packet holding only that code. Next dequeues at most
 * one request and makes that request's state the next one before deferring to the base Next.
 */
using System.Collections.Generic;
using Dalvato.Go.Services.DataTransfer.Common;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    /// <summary>
    /// Provide authentication of datatransfer client.
    /// </summary>
    public class AuthenticatedClient : PullerState
    {
        #region Constructors

        public AuthenticatedClient(AbstractDataPuller puller, byte? replyCommandCode)
            : base(puller)
        {
            Puller.Initialized = true;
            if (replyCommandCode.HasValue)
            {
                ScheduleSending(replyCommandCode.Value);
            }
        }
        
        public AuthenticatedClient(AbstractDataPuller puller)
            : this(puller, null)
        {
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Switch to the state of the next queued request, if any.
        /// </summary>
        /// <returns>Next protocol state.</returns>
        public override Services.Common.ProtocolState Next()
        {
            // IsThereARequest removes the request, so each queued request yields one state;
            // request states such as ClockUpdate return a new AuthenticatedClient on acknowledge,
            // bringing the puller back here.
            var request = Puller.IsThereARequest();
            if (request != null)
            {
                SetNext(request.GetProtocolState(Puller));
            }
            return base.Next();
        }

        #endregion
        #region Protected methods

        /// <summary>
        /// No supported command.
        /// </summary>
        protected override List<Dalvato.Go.Common.DataTypes.Pair<byte, SpecializedCommandProcessor>> GetCommandProcessors()
        {
            return null;
        }

        #endregion
    }
}
