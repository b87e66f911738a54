using Dalvato.Go.DataAcquisition.Common;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    /// <summary>
    /// Class used to send 'MicronetIdentificationPCHCommand' command. Input frame.
    /// </summary>
    public class MicronetIdentificationPCHCommand : MicronetIdentificationCommand
    {
        #region Members
        /// <summary>
        /// Position of the octet high in the input frame.
        /// This octet is the Micronet device PCH(Basic Code Printed Circuit).
        /// </summary>
        public const int PCHHighPosition = 1;

        /// <summary>
        /// Position of the octet low in the input frame.
        /// This octet is the Micronet device PCH (Basic Code Printed Circuit).
        /// </summary>
        public const int PCHLowPosition = 2;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of <see cref="MicronetIdentificationPCHCommand"/> class. 
        /// </summary>
        /// <param name="networkCoordinates">Network coordinates of the remote device.</param>
        public MicronetIdentificationPCHCommand(NetworkCoordinates networkCoordinates) : base(networkCoordinates, MicronetIdentificationCommandInfoType.PCH)
        {

        }

        #endregion
    }
}
