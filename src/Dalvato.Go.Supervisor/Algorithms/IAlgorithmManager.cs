using System;
using System.Collections.Generic;
using System.Globalization;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Users;
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Supervisor.Algorithms
{
    /// <summary>
    /// The algorithm (soft PLC) instances of the lean supervisor: their drivers, packages, gateway
    /// and periods.
    /// </summary>
    public interface IAlgorithmManager
    {
        IGeneralHierarchy AllInstances { get; }

        SiteProjection CurrentInstances { get; }

        bool IsEnabled { get; }

        uint MaskNumber { get; }

        int MaximumNumberOfActiveInstances { get; }

        TimeSpan PlcPeriodMaximum { get; }

        TimeSpan PlcPeriodMinimum { get; }

        string FolderByDevice(IGeneralDevice device);

        TimeSpan? GetPlcPeriod(DeviceId deviceId);

        int GetPort(DeviceId deviceId);

        void Initialize();

        bool RemoveAlgorithmDriver(string driverFileName, User user);

        void SetActiveInstances(IList<DeviceId> instances);

        bool SetPlcPeriod(DeviceId deviceId, int poly, TimeSpan newPeriod);

        bool ShutDown();

        bool StartGateway(bool displayInterface, bool checkAndClearZombieInstances);

        bool StopGateway();

        bool TurnOff(IEnumerable<DeviceId> addresses);

        bool TurnOffAll();

        bool TurnOn(IEnumerable<DeviceId> addresses);

        string UploadAlgorithmPackage(string packageFilePath, User user, CultureInfo culture, bool isUpgrade);
    }
}
