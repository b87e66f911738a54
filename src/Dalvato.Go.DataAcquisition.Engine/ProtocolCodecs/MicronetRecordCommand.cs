/*
 * Base for Micronet record commands that carries the record address being read or written. Two
 * such commands count as the same command type only when their record addresses compare equal.
 */
using System;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.MemoryAddresses;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    public abstract class MicronetRecordCommand : MicronetCommand
    {
        #region Protected Constants

        protected const byte RECORD_READ_COMMAND_CODE = 0x16;

        protected const byte RECORD_WRITE_COMMAND_CODE = 0x16;

        protected const byte RECORD_READ_REPLY_CODE = 0x26;

        protected const byte WRITE_DATA_OPTION_BYTE = 0x80;

        #endregion // Protected Constants

        #region Public Constructors

        public MicronetRecordCommand(NetworkCoordinates coords, RecordAddress recordAddress)
            : base(coords)
        {
            RecordAddress = recordAddress;
        }

        #endregion // Public Constructors

        #region Public Properties

        public RecordAddress RecordAddress { get; set; }

        #endregion // Public Properties

        #region Protected Methods

        protected override bool SpecializedIsTheSameCommandType(CommandCodec test)
        {
            // test must be a MicronetRecordCommand, because otherwise the as-cast yields null and
            // reading RecordAddress throws.
            RecordAddress testedRecordAddress = (test as MicronetRecordCommand).RecordAddress;

            // A CompareTo result of 0 means the same record, and RecordAddress must not be null
            // here.
            if (RecordAddress.CompareTo(testedRecordAddress) == 0)
            {
                return true;
            }

            return false;
        }

        #endregion // Protected Methods
    }
}
