/*
 * Configures access coordinates for a record address. Three integers extracted from the text
 * become the record index, the starting row and the mask, and the record count is fixed at one.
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
    [ArchiveType(15221)]
    public class RpnOperatorRecordAccessCoordinates : RpnOperatorAccessCoordinates
    {
        public RpnOperatorRecordAccessCoordinates() : base()
        {

        }

        public override bool ConfigureFromString(string test)
        {
            // Reset data
            _accessCoordinates = new AccessCoordinates();

            // The coordinates were reset just above, so a failed extraction leaves an empty object
            // rather than the previous configuration.
            RecordAddress memAddr = new RecordAddress();
            uint[] intParams = ExtractCoordsFromString(test);
            if (intParams == null)
            {
                // Error during extraction of Access Coordinates
                return false;
            }
            // In an unchecked context, the byte casts keep only the low 8 bits, so an index of 300
            // is stored as 44.
            memAddr.RecordIndex = (byte)intParams[0];
            memAddr.StartingRow = (byte)intParams[1];
            memAddr.NumberOfRecords = 1; // Always 1! (useless for records)
            _accessCoordinates.MemoryAddress = memAddr;

            // The result depends on AddMask accepting the third extracted value.
            return AddMask(intParams[2], _accessCoordinates);
        }
    }
}
