using System;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine.Requests;

namespace Dalvato.Go.DataAcquisition.Engine.Operations 
{
    /// <summary>
    /// Operation handler for polling interface key
    /// </summary>
    public class KeyPollingOperationHandler : IKeyPollingOperationHandler
    {
        #region Private members

        /// <summary>
        /// Reference to my parent network interface
        /// </summary>
        private NetworkInterface parentNetworkInterface;

        #endregion

        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentNetworkInterface">Reference to my parent network interface</param>
        public KeyPollingOperationHandler(NetworkInterface parentNetworkInterface)
        {
            this.parentNetworkInterface = parentNetworkInterface;
        }

        #endregion

        #region Invocation

        /// <summary>
        /// Poll the interface key
        /// </summary>
        public void PollKey()
        {
            // Create and execute the request
            if(parentNetworkInterface.InterfaceKey != null)
            {
                // Completion arrives asynchronously through DiscoveryComplete once the request has
                // been sent.
                var kdr = new KeyDiscoveryRequest(parentNetworkInterface);
                // The handler is subscribed before the request is sent, so a completion raised
                // during SendDamRequest is not missed.
                kdr.DiscoveryComplete += (_, __) => NotifyPollCompletion();
                parentNetworkInterface.SendDamRequest(kdr);
            }
            else
            {
                //se non ho un interconnettore fingo che la pollign sia andata a buon fine cosi gestisco l'informazione di pin non valido nella barra di stato del boot
                NotifyPollCompletion();
            }

        }

        #endregion

        #region Public events

        /// <summary>
        /// This event will be raised when the polling is complete
        /// </summary>
        public event EventHandler<EventArgs<IInterfaceKey>> InterfaceKeyPinged;

        #endregion

        #region Event invocation

        /// <summary>
        /// Raised on both paths of PollKey, so subscribers always receive one notification per
        /// poll. When no key exists, the argument carries a null key.
        /// </summary>
        private void NotifyPollCompletion()
        {
            // Notify 
            if (InterfaceKeyPinged != null)
            {
                // The key is read again at notification time, so it reflects any change made by
                // the discovery request.
                InterfaceKeyPinged(this, new EventArgs<IInterfaceKey>(parentNetworkInterface.InterfaceKey));
            }
        }

        #endregion
    }
}
