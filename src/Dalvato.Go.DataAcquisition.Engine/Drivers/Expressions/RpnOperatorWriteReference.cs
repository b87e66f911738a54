/*
 * Cross-reference operator marked as a write. Both constructors set IsWriteOperation, and one of
 * them also stores a reference string directly.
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
    [ArchiveType(15244)]
    public class RpnOperatorWriteReference : RpnOperatorAccessCoordinatesCrossReference
    {
        /// <summary>
        /// This constructor chains to the parameterless one first, so the write flag is set before
        /// the reference is stored.
        /// </summary>
        public RpnOperatorWriteReference(string reference) : this()
        {
            this.Reference = reference;
        }

        public RpnOperatorWriteReference() : base()
        {
            // The constructor that takes a reference also runs this line, so it produces a write
            // operation too.
            this.IsWriteOperation = true;
        }
    }
}
