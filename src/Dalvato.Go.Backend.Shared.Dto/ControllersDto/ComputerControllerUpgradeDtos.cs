using System;
using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Enums;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    /// <summary>
    /// A file the computer pages list (uploaded packages, plant files, restore files), with its slot
    /// and its size and date as the backend words them.
    /// </summary>
    public class ComputerControllerFileInfoDto
    {
        public int SlotId { get; set; }

        public string Name { get; set; }

        public long Length { get; set; }

        public DateTime LastAccessTime { get; set; }

        public string TranslationBytes { get; set; }

        public string TranslationDate { get; set; }
    }

    /// <summary>
    /// A device driver (or algorithm) file in its slot: the models it serves, its id and protocol, and
    /// whether it is a driver at all, in use and offline.
    /// </summary>
    public class ComputerControllerDriverInfoDto
    {
        public int SlotId { get; set; }

        public string DriverName { get; set; }

        public List<string> Models { get; set; }

        public Guid? Id { get; set; }

        public NetworkProtocol? NetworkProtocol { get; set; }

        public bool IsItADriver { get; set; }

        public bool IsItInUse { get; set; }

        public bool IsOffline { get; set; }
    }

    /// <summary>
    /// The upgrade page (computer/upgrade): the uploaded application, upgrader and language packages
    /// and the state of the application and tools uploads.
    /// </summary>
    public class ComputerUpgradeDto
    {
        public List<ComputerControllerFileInfoDto> ApplicationFiles { get; set; }

        public List<ComputerControllerFileInfoDto> UpgraderFiles { get; set; }

        public List<ComputerControllerFileInfoDto> LanguagesFiles { get; set; }

        public PackageUploadStatus ApplicationUploadStatus { get; set; }

        public PackageUploadStatus ToolsUploadStatus { get; set; }
    }

    /// <summary>
    /// The drivers page (computer/upgrade-drivers).
    /// </summary>
    public class ComputerUpgradeDriversDto
    {
        public List<ComputerControllerDriverInfoDto> Drivers { get; set; }
    }

    /// <summary>
    /// The algorithms page (computer/upgrade-algorithms).
    /// </summary>
    public class ComputerUpgradeAlgorithmsDto
    {
        public List<ComputerControllerDriverInfoDto> AlgorithmsFiles { get; set; }
    }

    /// <summary>
    /// An algorithm's disclaimer, asked for by file name, and its acceptance.
    /// </summary>
    public class ComputerControllerAlgorithmDisclaimerDto
    {
        public string FileName { get; set; }

        public string DisclaimerText { get; set; }

        public string EnglishDisclaimerText { get; set; }

        public bool Accepted { get; set; }
    }

    /// <summary>
    /// The plant files page (computer/upgrade-plant): parameter maps (with the message shown when
    /// their slots are full), scheduled actions and layouts.
    /// </summary>
    public class ComputerUpgradePlantDto
    {
        public List<ComputerControllerFileInfoDto> ParametersMapFiles { get; set; }

        public string MaxParametersSlotReachedMessage { get; set; }

        public List<ComputerControllerFileInfoDto> ScheduledActionsFiles { get; set; }

        public List<ComputerControllerFileInfoDto> LayoutFiles { get; set; }
    }

    /// <summary>
    /// What a restore file holds, or which of it to apply.
    /// </summary>
    public class ComputerControllerRestoreSettingsDto
    {
        public bool AlarmConfiguration { get; set; }

        public bool DeviceTemplates { get; set; }

        public bool DeviceDrivers { get; set; }

        public bool GenericSettings { get; set; }

        public bool NetworkNamingSnapshot { get; set; }

        public bool NetworkNamingRules { get; set; }

        public bool ScheduledActions { get; set; }

        public bool LayoutPages { get; set; }

        public bool AtLeastOne => AlarmConfiguration || DeviceTemplates || DeviceDrivers || GenericSettings
            || NetworkNamingSnapshot || NetworkNamingRules || ScheduledActions || LayoutPages;
    }

    /// <summary>
    /// The backup and restore page (computer/backup-restore): the restore files and, once one is
    /// loaded, what it holds.
    /// </summary>
    public class ComputerControllerBackupRestoreDto
    {
        public List<ComputerControllerFileInfoDto> RestoreFiles { get; set; }

        public ComputerControllerRestoreSettingsDto RestoreSettings { get; set; }
    }

    /// <summary>
    /// The licence page (computer/upgrade-license): the current licence.
    /// </summary>
    public class ComputerControllerUpgradeLicenseDto
    {
        public string LicenceValue { get; set; }
    }

    /// <summary>
    /// The reboot page's data (computer/reboot).
    /// </summary>
    public class ComputerControllerRebootInfoDto
    {
    }

    /// <summary>
    /// The command to restart the service.
    /// </summary>
    public class ComputerControllerRebootCommandDto
    {
    }
}
