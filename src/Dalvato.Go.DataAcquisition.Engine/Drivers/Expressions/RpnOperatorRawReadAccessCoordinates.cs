/*
 * Raw access-coordinate operator for reads. The address it builds is read-only: it sends the send
 * pattern, and the receive pattern supplies both the validation part and the data part.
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
    [ArchiveType(15219)]
    public class RpnOperatorRawReadAccessCoordinates : RpnOperatorRawAccessCoordinates
    {
        public RpnOperatorRawReadAccessCoordinates() : base()
        {

        }

        protected override VirtualMemoryAddress GetNewVirtualMemoryAddress(NetworkProtocol protocol,
                                                                           CustomPattern sendingPattern,
                                                                           CustomPattern receivingPattern)
        {
            // Unlike the write variant, the data pattern comes from the receive pattern, and the
            // receive pattern also supplies the validation pattern.
            return new ReadOnlyVirtualMemoryAddress(protocol, sendingPattern, receivingPattern.GetValidationPattern(),
                                                    receivingPattern.GetDataPattern());
        }
    }
}
