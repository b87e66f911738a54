/*
 * Supplies the target address byte for a custom command pattern from the command's network
 * coordinates, after checking that their runtime type is exactly AddressType. A mismatch logs an
 * error and yields null.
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
    [ArchiveType(16109u)]
    [XmlInclude(typeof(CpbModbusTargetAddress))]
    [XmlInclude(typeof(CpbMicronetTargetAddress))]
    public abstract class CpbTargetAddress : CpbAddress
    {
        protected CpbTargetAddress()
        {
        }

        /// <summary>
        /// Extracts the propery address byte from the CustomPatternEnvironment.
        /// </summary>
        protected override byte? GetAddressByte(CustomCommandEnvironmentArgs args)
        {
            if (args.NetworkCoordinates.GetType() != AddressType)
            {
                EngineLog.AddMessage(
                    EngineLogClass.Error,
                    EngineLogStrings.ItemOfTheWrongType(AddressType, args.NetworkCoordinates.GetType(), GetType().FullName));
                return null;
            }

            // Unlike the source variant, any coordinates type that passes the check is accepted,
            // because TargetAddress is read without a cast.
            return (byte)args.NetworkCoordinates.TargetAddress;
        }
    }
}
