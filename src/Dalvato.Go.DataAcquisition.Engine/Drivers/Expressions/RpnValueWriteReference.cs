/*
 * Value item that carries one reference string next to the data inherited from RpnValue; the
 * string can be given to the constructor or set later through the archived Reference property, and
 * both write the same field.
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
    using Dalvato.Go.DataAcquisition.Engine.DataModels;
    using Dalvato.Go.DataAcquisition.Engine.Binarization;

    /// <summary>
    /// Value that carries a reference name for a write target.
    /// </summary>
    [Serializable]
    [ArchiveType(15301)]
	public class RpnValueWriteReference : RpnValue
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used and nothing sets Reference.
        /// </summary>
        private string _reference;

        /// <summary>
        /// Archive property identifier; changing it breaks reading previously archived objects.
        /// </summary>
        private const uint REFERENCE_PID = 1000;

		public RpnValueWriteReference() : base()
        {
        }

        /// <summary>
        /// Stores the string as given, with no check for null or empty text.
        /// </summary>
        public RpnValueWriteReference(string reference) : base()
        {
            this._reference = reference;
        }

        [ArchiveProperty(REFERENCE_PID)]
        public string Reference
        {
            get
            {
                return _reference;
            }
            // Accepts any string, null included, and replaces whatever the constructor stored.
            set
            {
                _reference = value;
            }
        }
    }
}
