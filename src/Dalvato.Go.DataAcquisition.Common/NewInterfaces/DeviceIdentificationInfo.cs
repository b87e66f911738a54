/*
 * Mutable result of a device identification: an optional status, the detected family, model and
 * firmware codes, and a communication-problem flag.
 */
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.DataAcquisition.Common.NewInterfaces
{
    public class DeviceIdentificationInfo
    {
        public DeviceIdentificationStatus? Status { get; set; }
        public uint? DetectedFamilyCode { get; set; }
        public uint? DetectedModelCode { get; set; }
        public bool PossibleCommunicationProblems { get; set; }
        public uint? DetectedFirmwareVersion { get; set; }
    }
}
