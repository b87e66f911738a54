/*
 * Raw access-coordinate operator for writes. The address it builds is write-only: the send pattern
 * supplies the data layout, and the receive pattern supplies only validation.
 */
namespace Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions
{
    using System;

    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.Common.Helpers;

    using Dalvato.Go.Constants;
    using Dalvato.Go.Constants.Enums;

    using Dalvato.Go.DataAcquisition.Common;
    using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
    using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    [Serializable]
    [ArchiveType(15220)]
    public class RpnOperatorRawWriteAccessCoordinates : RpnOperatorRawAccessCoordinates
    {
        public RpnOperatorRawWriteAccessCoordinates() : base()
        {

        }

        protected override VirtualMemoryAddress GetNewVirtualMemoryAddress(NetworkProtocol protocol,
                                                                           CustomPattern sendingPattern,
                                                                           CustomPattern receivingPattern)
        {
            // Unlike the read variant, the data pattern is taken from the send pattern, while the
            // reply is used only through its validation pattern.
            return new WriteOnlyVirtualMemoryAddress(protocol, sendingPattern, 
                                                     receivingPattern.GetValidationPattern(),
                                                     sendingPattern.GetDataPattern());
        }
    }
}
