/*
 * Event arguments for a tunneling call, holding an alive flag and the raw response bytes as passed
 * in.
 */
using System;

namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    public class TunnelingExecutionEventArgs : EventArgs
    {
        private byte[] _tunnelResponseBytes;
        private bool _isAlive;

        public TunnelingExecutionEventArgs(bool isAlive, byte[] tunnelResponseBytes) : base()
        {
            _isAlive = isAlive;
            _tunnelResponseBytes = tunnelResponseBytes;
        }

        /// <summary>
        /// Returns the same array instance given to the constructor, not a copy.
        /// </summary>
        public byte[] TunnelResponseBytes { get { return _tunnelResponseBytes; } }

        public bool IsAlive { get { return _isAlive; } }
    }
}
