/*
 * Validates fieldbus interface settings on a data acquisition module and decides which device
 * protocols an existing interface can carry. For validation, it builds a temporary interface under
 * a reserved id, polls its key once and then destroys it. CheckSettings owns that interface's
 * lifetime and hands the started interface to checkSettings. checkSettings waits on the key
 * poller's ping event, with a timeout derived from the interface's worst detection time.
 */
using Dalvato.Go.BusinessObjects.Settings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using System;
using System.Net.NetworkInformation;

namespace Dalvato.Go.Business.DataAcquisition
{
    public static class DataAcquisitionConversion
    {
        /// <summary>
        /// Interface id reserved for the settings test; an interface already registered under it is
        /// destroyed before each test.
        /// </summary>
        public const int ReservedInterfaceIdForTests = 0x7FFF;

        /// <summary>
        /// Returns null with no module and true without testing for non-LAN types (LAN adapter,
        /// Modbus TCP/IP and virtual LAN count as LAN). Returns false when the module cannot create
        /// the test interface; otherwise it returns the polling result of the started test
        /// interface.
        /// </summary>
        public static bool? CheckSettings(IDataAcquisitionModule dam, InterfaceSettings interfaceSettings, FieldbusPolicy policy)
        {
            if (dam == null)
                return null;

            IDaNetworkInterface testInterface;

            // Ajout d'un drapeau pour les interface LAN seulement, inutile de perdre du temps sur les autres
            bool isDeviceLAN = interfaceSettings.InterfaceType is LANAdapterInterface || interfaceSettings.InterfaceType is ModbusTcpIpInterface || interfaceSettings.InterfaceType is VirtualLANAdapterInterface;
            if (!isDeviceLAN)
                return true;

            if (dam.GetNetworkInterfaces().ContainsKey(ReservedInterfaceIdForTests))
                dam.DestroyInterface(ReservedInterfaceIdForTests);

            testInterface = dam.CreateInterface(ReservedInterfaceIdForTests, "Test", interfaceSettings, policy);

            if (testInterface == null)
                return false;

            testInterface.Start();
            
            bool checkResult = checkSettings(testInterface);

            dam.DestroyInterface(ReservedInterfaceIdForTests);

            return checkResult;
        }

        /// <summary>
        /// Warp interfaces serve both device protocols; Tcp devices also accept Tcp and WebSocket,
        /// Serial devices only Serial. A null interface is incompatible, and any other device
        /// protocol throws ArgumentOutOfRangeException.
        /// </summary>
        public static bool IsCompatible(IDaNetworkInterface @interface, DeviceProtocol protocol)
        {
            if (@interface == null)
                return false;

            switch (protocol)
            {
                case DeviceProtocol.Tcp:
                {
                    switch (@interface.InterfaceSettings.NetworkProtocol)
                    {
                        case NetworkProtocol.Tcp:
                        case NetworkProtocol.WebSocket:
                        case NetworkProtocol.Warp:
                            return true;

                        default:
                            return false;
                    }
                }

                case DeviceProtocol.Serial:
                {
                    switch (@interface.InterfaceSettings.NetworkProtocol)
                    {
                        case NetworkProtocol.Serial:
                        case NetworkProtocol.Warp:
                            return true;

                        default:
                            return false;
                    }
                }
                default:
                    throw new ArgumentOutOfRangeException(nameof(protocol), protocol, null);
            }
        }

        private static bool checkSettings(IDaNetworkInterface damInterface)
        {
            IKeyPollingOperationHandler poller = damInterface.GetKeyPollingOperationHandler();

            if (poller == null)
                return false;

            bool pingSuccessful = false;
            // Count of one, signalled by the ping event handler below.
            CountResetEvent ping = new CountResetEvent(1);

            poller.InterfaceKeyPinged += (o, e) =>
            {
                // A ping carrying no value counts as success, as does one reporting the key alive.
                pingSuccessful = e.Value == null || e.Value.IsAlive;
                ping.Signal();
            };

            // Allows the worst detection time plus ten seconds; a worst detection time of 5000 ms
            // gives a 15 s wait.
            TimeSpan timeout = TimeSpan.FromMilliseconds(damInterface.InterfaceKeyWorstDetectionTime) + TimeSpan.FromSeconds(10);
           
            poller.PollKey();
            bool waitSuccessful = ping.Wait(timeout);
            
            return pingSuccessful && !waitSuccessful;
        }
    }
}
