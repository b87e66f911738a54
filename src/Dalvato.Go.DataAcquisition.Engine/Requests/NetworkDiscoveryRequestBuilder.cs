/*
 * Plans a device discovery scan over a list of bus addresses. For each address, it creates one
 * discovery request per allowed protocol, Micronet and Modbus. Each request uses a per-protocol
 * timeout that is the worst case over the given drivers. When all planned requests have finished,
 * the builder yields a reply that signals the end of the device scan.
 */
using System.Collections.Generic;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs;
using Dalvato.Go.DataAcquisition.Engine.Requests.Replies;

namespace Dalvato.Go.DataAcquisition.Engine.Requests
{
    internal class NetworkDiscoveryRequestBuilder : PlannerRequest
    {
        #region private members
        private IList<Driver> _driverList;
        private List<uint> _listOfAddresses;
        #endregion

        #region ctors

        public NetworkDiscoveryRequestBuilder(NetworkInterface networkInterface, IList<Driver> driverList, List<uint> listOfAddresses)
            : base(networkInterface)
        {
            _driverList = driverList;
            _listOfAddresses = listOfAddresses;
        }
        #endregion

        #region overridden method
        protected override DamReply FinalizeAndGetReply()
        {
            if (!ArePlannedRequestsCompleted())
            {
                return null;
            }

            return new NetworkScanBuilderReply(ParentNetworkInterface);
        }

        protected override List<DamRequest> GeneratePlannedRequests()
        {
            List<DamRequest> damRequests = new List<DamRequest>();

            // Resets scan progress before any request is planned.
            ParentNetworkInterface.ScanProgress = new ScanProgress(0, 0);

            //retrieve worst case timeout for micronet and modbus
            uint microNetWorstCaseTimeout = ParentNetworkInterface.GlobalTimeout;
            uint modbusWorstCaseTimeout = ParentNetworkInterface.GlobalTimeout;
            foreach (Driver driver in _driverList)
            {
                GetWorstCaseTimeout(ref microNetWorstCaseTimeout, NetworkProtocol.Micronet, driver);
                GetWorstCaseTimeout(ref modbusWorstCaseTimeout, NetworkProtocol.Modbus, driver);
            }

            if ((ParentNetworkInterface.TimingPolicy & TimingPolicy.NetworkWins) == TimingPolicy.NetworkWins)
            {
                microNetWorstCaseTimeout *= 3;
                modbusWorstCaseTimeout *= 3;
            }

            // Gives up to two requests per address. Both Micronet and Modbus allowed with three
            // addresses gives six.
            foreach (uint address in _listOfAddresses)
            {
                if ((ParentNetworkInterface.AllowedProtocols & NetworkProtocol.Micronet) == NetworkProtocol.Micronet)
                {
                    // The cast to byte keeps only the low eight bits of the address, so 300
                    // becomes 44. The same applies to the Modbus coordinates.
                    MicronetNetworkCoordinates currentMicronetNetworkCoordinates =  new MicronetNetworkCoordinates(0xee, (byte) address);
                    DeviceDetectionRequest microDeviceDetectionRequest = new DeviceDiscoveryRequest(ParentNetworkInterface, _driverList,currentMicronetNetworkCoordinates, microNetWorstCaseTimeout);
                    damRequests.Add(microDeviceDetectionRequest);
                }
                if ((ParentNetworkInterface.AllowedProtocols & NetworkProtocol.Modbus) == NetworkProtocol.Modbus)
                {
                    ModbusNetworkCoordinates currentModbusNetworkCoordinates = new ModbusNetworkCoordinates((byte) address);
                    DeviceDetectionRequest modbusDeviceDetectionRequest = new DeviceDiscoveryRequest(ParentNetworkInterface, _driverList, currentModbusNetworkCoordinates, modbusWorstCaseTimeout);
                    damRequests.Add(modbusDeviceDetectionRequest);
                }
            }
            return damRequests;
        }

        /// <summary>
        /// A driver counts only if its anagraphics are loaded, it has a basic timeout and its
        /// protocol flags include every bit of the given protocol.
        /// </summary>
        private static void GetWorstCaseTimeout(ref uint oldTimeout, NetworkProtocol protocol, Driver driver)
        {
            if (driver.IsAnagraphicsLoaded && driver.Anagraphics != null)
            {
                if (driver.Anagraphics.BasicTimeout.HasValue && ((driver.Anagraphics.NetworkProtocol & protocol) == protocol))
                {
                    uint driverSpecificTimeout = driver.Anagraphics.BasicTimeout.Value;
                    if (driverSpecificTimeout > oldTimeout)
                    {
                        oldTimeout = driverSpecificTimeout;
                    }
                }
            }
        }

        protected override string ExtraToString()
        {
            return "";
        } 
        #endregion
    }
}
