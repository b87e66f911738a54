using Dalvato.Go.DataAcquisition.Common;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    /// <summary>
    /// Class used to send 'MicronetIdentificationPolycarbonateCommand' command. Input frame.
    /// </summary>
    public class MicronetIdentificationPolycarbonateCommand : MicronetIdentificationCommand
    {
        #region Members
        /// <summary>
        /// Position of the octet high in the input frame.
        /// This octet is the Micronet device polycarbonate. 
        /// </summary>
        public const int PolycarbonateHighPosition = 0;

        /// <summary>
        /// Position of the octet low in the input frame.
        /// This octet is the Micronet device polycarbonate.
        /// </summary>
        public const int PolycarbonateLowPosition = 1;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of <see cref="MicronetIdentificationPolycarbonateCommand"/> class. 
        /// </summary>
        /// <param name="networkCoordinates">Network coordinates of the remote device.</param>
        public MicronetIdentificationPolycarbonateCommand(NetworkCoordinates networkCoordinates) : base(networkCoordinates, MicronetIdentificationCommandInfoType.Polycarbonate)
        {

        }

        #endregion
    }
}
