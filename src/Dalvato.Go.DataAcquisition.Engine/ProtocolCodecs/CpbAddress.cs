/*
 * Abstract brick that writes or checks one network-address byte in a custom command pattern.
 * Subclasses supply the byte through GetAddressByte from the command's environment args. They name
 * the coordinate type through AddressType and produce copies through SpecializedClone, which Clone
 * forwards to. AddByte and CheckByte follow the same rule: when no address byte is available the
 * brick fails without moving the position, and otherwise it consumes exactly one byte.
 */
using System;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    using Binarization;
    using static Binarization.BinarizationImplementationCoverage;
    using static DataAcquisition.Constants.CPB;
    using Common;
    using System.Xml.Serialization;

    [Serializable]
    [ArchiveType(16101u)]
    [XmlInclude(typeof(CpbSourceAddress))]
    [XmlInclude(typeof(CpbTargetAddress))]
    public abstract class CpbAddress : CustomPatternBrick
    {
        #region Private constants

        private const int SIZE_OF_MICRONET_NETWORK_COORDINATES = 1;

        private const int SIZE_OF_MODBUS_NETWORK_COORDINATES = 1;

        #endregion

        #region Protected Abstract Methods

        protected abstract CpbAddress SpecializedClone();

        /// <summary>
        /// Returns null when the args cannot yield an address byte, which makes both AddByte and
        /// CheckByte return false.
        /// </summary>
        protected abstract byte? GetAddressByte(CustomCommandEnvironmentArgs args);

        protected abstract Type AddressType { get; }

        #endregion

        #region Public methods

        public override CustomPatternBrick Clone()
        {
            return SpecializedClone();
        }

        public override bool AddByte(byte[] underConstructionStream, ref int position, CustomCommandEnvironmentArgs args)
        {
            byte? aa = GetAddressByte(args);
            if(aa == null) return false;
            underConstructionStream[position++] = (byte)aa;
            return true;
        }

        /// <summary>
        /// Position advances by one even when the received byte differs from the expected address.
        /// </summary>
        public override bool CheckByte(byte[] underEvaluationStream, ref int position, CustomCommandEnvironmentArgs args)
        {
            byte? aa = GetAddressByte(args);
            if(aa == null) return false;
            return underEvaluationStream[position++] == (byte)aa;
        }

        #endregion

        #region Properties

        [XmlIgnore]
        public override int? BrickLength
        {
            // Yields 1 for Micronet or Modbus coordinate types; any other coordinate type logs an
            // error and returns null.
            get
            {
                if (AddressType == typeof(MicronetNetworkCoordinates))
                {
                    return SIZE_OF_MICRONET_NETWORK_COORDINATES;
                }
                if (AddressType == typeof(ModbusNetworkCoordinates))
                {
                    return SIZE_OF_MODBUS_NETWORK_COORDINATES;
                }
                EngineLog.AddMessage(EngineLogClass.Error, EngineLogStrings.MissingTypeHandling(AddressType.GetType(), this.GetType().FullName));
                return null;
            }            
        }

        [XmlIgnore]
        public override BrickType BrickType { get { return BrickType.ValidationPatternRequired; } }
        
        #endregion

        #region Protected methods

        /// <summary>
        /// Two address bricks count as equal when they declare the same coordinate type; the cast
        /// requires other to be a CpbAddress.
        /// </summary>
        protected override bool SpecializedEquals(CustomPatternBrick other)
        {
            return this.AddressType == ((CpbAddress)other).AddressType;
        }

        #endregion
    }
}
