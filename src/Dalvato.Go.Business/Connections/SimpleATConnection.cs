using Dalvato.Go.Routing.Common.ATModems;

namespace Dalvato.Go.Business.Connections
{
    /// <summary>
    /// This Connection represents the Logical Connection for a modem.
    /// It is mostly a placeholder.
    /// </summary>
    public class SimpleATConnection : ModemConnection
    {
        private bool _isConnected = false;

        /// <summary>
        /// Gets the connection status.
        /// </summary>
        /// <returns></returns>
        protected override bool GetConnectionStatus()
        {
            return _isConnected;
        }

        /// <summary>
        /// Starts the AT modem handler on the modem's COM port with its port settings.
        /// </summary>
        /// <returns></returns>
        protected override bool SpecializedConnect()
        {
            // The flag is set to true before the handler starts, so a status query while Start
            // runs already reports connected. Start's result then overwrites it.
            this._isConnected = true;
            ATModemHandler modemHandler = new ATModemHandler(this.Modem.ComName);
            this._isConnected = modemHandler.Start(this.Modem.PortSettings);
            // The handler is only used to test and start the modem and is discarded right away.
            // The connection keeps only the resulting flag.
            modemHandler.DiscardModem();
            return this._isConnected;
        }

        /// <summary>
        /// Just sets the connection status to Not Connected.
        /// </summary>
        /// <returns></returns>
        protected override bool SpecializedDisconnect()
        {
            _isConnected = false;
            return true;
        }
    }
}
