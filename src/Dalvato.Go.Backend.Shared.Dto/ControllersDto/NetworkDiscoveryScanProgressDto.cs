/*
 * Reports network scan progress as an overall in-progress flag and message. It also holds one
 * entry per discoverer with its interface, percent done, range count, found devices and families.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    public class NetworkDiscoveryScanProgressDto
    {
        public string ScanProgressAdditionalMessage { get; set; }
        public List<NetworkDiscoveryScanProgressDicovererDto> Discoveres { get; set; }
        public bool IsNetworkScanInProgress { get; set; }
    }

    /// <summary>
    /// One discoverer entry, in which FoundDevices pairs string ids with names.
    /// </summary>
    public class NetworkDiscoveryScanProgressDicovererDto
    {
        public bool IsEnabled { get; set; }
        public string InterfaceName { get; set; }
        public string InterfaceDetectionMessage { get; set; }
        public double ProgressPercent { get; set; }
        public int ScanRangeCount { get; set; }
        public List<IdNameDto<string, string>> FoundDevices { get; set; }
        public List<NetworkDiscoveryDiscoveryFamilyDto> Families { get; set; }
    }
}
