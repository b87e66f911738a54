using Dalvato.Go.DataAcquisition.Common;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    /// <summary>
    /// Class used to send 'MicronetIdentificationReleaseDateCommand' command. Input frame.
    /// </summary>
    public class MicronetIdentificationReleaseDateCommand : MicronetIdentificationCommand
    {
        #region Constructors

        /// <summary>
        /// Creates a new instance of <see cref="MicronetIdentificationReleaseDateCommand"/> class. 
        /// </summary>
        /// <param name="networkCoordinates">Network coordinates of the remote device.</param>
        public MicronetIdentificationReleaseDateCommand(NetworkCoordinates networkCoordinates) : base(networkCoordinates, MicronetIdentificationCommandInfoType.EmissionDate)
        {

        }

        #endregion
    }
}
