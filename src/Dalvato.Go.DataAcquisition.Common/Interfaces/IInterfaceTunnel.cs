namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    /// <summary>
    /// Exposes reply bytes and liveness only; no member here sends a tunnelling command.
    /// </summary>
    public interface IInterfaceTunnel
    {
        #region Properties

        /// <summary>
        /// Gets the response bytes of the tunneling command.
        /// </summary>
        byte[] TunnelResponseBytes { get; }

        /// <summary>
        /// Gets a value indicating whether this driver tunnel is alive, because a driver was loaded that is using it.
        /// </summary>
        bool IsAlive { get; }

        #endregion
    }
}
