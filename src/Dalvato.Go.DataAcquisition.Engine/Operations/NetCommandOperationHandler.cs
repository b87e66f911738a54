using System;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.DataModels;
using Dalvato.Go.DataAcquisition.Engine.Requests;

namespace Dalvato.Go.DataAcquisition.Engine.Operations 
{
    /// <summary>
    /// Operation handler for network commands (write on device)
    /// </summary>
    public class NetCommandOperationHandler : OperationHandler, INetCommandOperationHandler
    {
        #region Private members

        // The network command model
        private NetworkCommandModel networkCommandModel;

        #endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="networkCommandModel"></param>
        /// <param name="opId">ID of operation</param>
        /// <param name="parentDevice">Reference to parent device</param>
        public NetCommandOperationHandler(NetworkCommandModel networkCommandModel, int opId, Device parentDevice) 
            : base(opId, parentDevice)
        {
            this.networkCommandModel = networkCommandModel;
        }

        #endregion

        #region Invocation

        /// <summary>
        /// Execution of the Network command operation
        /// </summary>
        /// <param name="args">Type-safe arguments</param>
        /// <returns>True if Network Command is in execution</returns>
        public bool Execute(ICommandArgumentCollection args)
        {
            // If not safe to write drop the request immediately
            if (!ParentDevice.IsSafeToWrite)
            {
                // Completion is reported with true even though nothing was written, and the false
                // return tells the caller no command is running.
                NotifyExecutionComplete(true);
                return false;
            }

            // Only NetCommandArgumentCollection is accepted; any other implementation, or null, is
            // dropped the same way as an unsafe write.
            var arguments = args as NetCommandArgumentCollection;
            if (arguments == null)
            {
                NotifyExecutionComplete(true);
                return false;
            }

            var req = new NetworkCommandRequest(ParentDevice, networkCommandModel, arguments);
            // The request's result value is forwarded unchanged as the operation's completion
            // value.
            req.ExecutionComplete += (_, e) => NotifyExecutionComplete(e.Value);
            ParentDevice.SendDamRequest(req);

            // Network Command is running.
            return true;
        }

        #endregion

        #region Public events

        /// <summary>
        /// This event will be notified when the operation is complete
        /// </summary>
        public event EventHandler<NetworkCommandExecutionEventArgs> OperationComplete;

        #endregion

        #region Event invocation

        // Let the others now that we're done.
        private void NotifyExecutionComplete(bool value)
        {
            // With no subscribers, the completion is silently dropped.
            if (OperationComplete != null)
            {
                // The event carries OperationID so listeners can match the completion to the
                // operation that started it.
                OperationComplete(this, new NetworkCommandExecutionEventArgs(OperationID, value));
            }
        }

        #endregion
    }
}
