/*
 * Entry point of the acquisition module for the host. It creates, lists and destroys network
 * interfaces keyed by a uint id, manages driver files and the driver cache, and exposes a
 * blackboard of resource values. It also saves or loads its configuration as byte arrays, and
 * ConfigurationLoaded reports a status per interface id.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
    using System.Collections.Generic;

    using Dalvato.Go.BusinessObjects.Ids;
    using Dalvato.Go.BusinessObjects.Settings;
    using Dalvato.Go.Constants.Enums;

    /// <summary>
    /// Public interface of the data acquisition assembly useful to the host process
    /// </summary>
    public interface IDataAcquisitionModule
    {
        #region Properties

        IBlackboard Blackboard { get; }
        string DriverFolder { get; }
        IDriverKeeper DriverKeeper { get; }

        bool ClearDriverCache();
        void ComputeDriverUsers();

        /// <summary>
        /// The id given here is the key that GetNetworkInterfaces returns and DestroyInterface
        /// takes.
        /// </summary>
        IDaNetworkInterface CreateInterface(uint id, string networkDescription, InterfaceSettings interfaceSettings, FieldbusPolicy timingPolicy);
        void DestroyAllInterfaces();
        bool DestroyInterface(uint id);

        byte[] ExecuteRemote(byte[] request);
        IDriverFileInfo GetDriverFileInfo(string path);
        IBlackboard GetEmptyBlackboard();

        (string model, bool isModelDefined) GetModelName(uint? mask, uint? poly);
        IReadOnlyDictionary<uint, IDaNetworkInterface> GetNetworkInterfaces();

        void LoadConfiguration(byte[] data);
        void MarkDriverChange();
        void PreLoadDrivers();
        byte[] SaveConfiguration();
        void SetRemoteHelper();

        event System.EventHandler<Dalvato.Go.Common.DataTypes.EventArgs<Dictionary<uint, NetworkInterfaceStatus>>> ConfigurationLoaded;
        #endregion
    }
}
