/*
 * Supplies the sender address byte for a custom command pattern from the command's network
 * coordinates. GetAddressByte accepts the coordinates only when their runtime type is exactly
 * AddressType, and then reads SenderAddress only from MicronetNetworkCoordinates. Every other
 * outcome logs a message and returns null, meaning no byte was obtained.
 */
using System;
using System.Linq;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using System.Xml.Serialization;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    [Serializable]
    [ArchiveType(16108u)]
    [XmlInclude(typeof(CpbMicronetSourceAddress))]
    public abstract class CpbSourceAddress : CpbAddress
    {
        #region Protected Constructors

        protected CpbSourceAddress()
        {
        }

        #endregion // Protected Constructors

        #region Protected Methods

        /// <summary>
        /// Extracts the propery address byte from the CustomPatternEnvironment.
        /// </summary>
        protected override byte? GetAddressByte(CustomCommandEnvironmentArgs args)
        {
            // This is an exact runtime type comparison, so a subclass of AddressType is rejected
            // too, and the mismatch is logged as an error.
            if (args.NetworkCoordinates.GetType() != AddressType)
            {
                EngineLog.AddMessage(
                    EngineLogClass.Error,
                    EngineLogStrings.ItemOfTheWrongType(AddressType, args.NetworkCoordinates.GetType(), GetType().FullName));
                return null;
            }

            if (args.NetworkCoordinates.GetType() == typeof(MicronetNetworkCoordinates))
            {
                return (byte)((MicronetNetworkCoordinates)args.NetworkCoordinates).SenderAddress;
            }

            // Reached when AddressType names a coordinates type that has no sender handling here,
            // so this case is logged as a warning rather than an error.
            EngineLog.AddMessage(
                EngineLogClass.Warning,
                EngineLogStrings.MissingTypeHandling(args.NetworkCoordinates.GetType(), GetType().FullName));
            return null;
        }

        #endregion // Protected Methods
    }
}
