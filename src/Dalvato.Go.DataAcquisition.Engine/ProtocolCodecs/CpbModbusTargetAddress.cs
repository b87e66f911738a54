/*
 * Modbus form of the target address brick, which ties the base address handling to
 * ModbusNetworkCoordinates.
 */
using Dalvato.Go.DataAcquisition.Engine.Binarization;
using System;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    [Serializable]
    [ArchiveType(16114)]
    public class CpbModbusTargetAddress : CpbTargetAddress
    {
        #region Constructor

        public CpbModbusTargetAddress()
        {

        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The new instance gets no state; any shared fields are left to the base class's clone
        /// logic.
        /// </summary>
        protected override CpbAddress SpecializedClone()
        {
            return new CpbModbusTargetAddress();
        }

        #endregion

        #region Protected Properties

        protected override Type AddressType
        {
            get { return typeof(ModbusNetworkCoordinates); }
        }

        #endregion
    }
}
