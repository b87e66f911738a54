using Dalvato.Go.DataAcquisition.Common;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    /// <summary>
    /// Class used to send 'MicronetIdentificationFamilyAndReleaseCommand' command. Input frame.
    /// </summary>
    public class MicronetIdentificationFamilyAndReleaseCommand : MicronetIdentificationCommand
    {
        #region Members

        /// <summary>
        /// Position of the octet high in the input frame.
        /// This octet is the Micronet device family. 
        /// </summary>
        public const int FamilyHighPosition = 0;

        /// <summary>
        /// Position of the octet low in the input frame.
        /// This octet is the Micronet device family.
        /// </summary>
        public const int FamilyLowPosition = 1;

        /// <summary>
        /// Position of the octet high in the input frame.
        /// This octet is the Micronet device release.
        /// </summary>
        public const int ReleaseHighPosition = 2;

        /// <summary>
        /// Position of the octet low in the input frame. 
        /// This octet is the Micronet device release.
        /// </summary>
        public const int ReleaseLowPosition = 3;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new instance of <see cref="MicronetIdentificationFamilyAndReleaseCommand"/> class. 
        /// </summary>
        /// <param name="networkCoordinates">Network coordinates of the remote device.</param>
        public MicronetIdentificationFamilyAndReleaseCommand(NetworkCoordinates networkCoordinates) : base(networkCoordinates, MicronetIdentificationCommandInfoType.FamilyAndRelease)
        {

        }

        #endregion
    }
}
