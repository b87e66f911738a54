using Dalvato.Go.Backend.Shared.Dto.GenericSettings;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    /// <summary>
    /// The computer's general information (computer/information-general): whether the system time may
    /// be set from here and the oldest year the archive holds (the earliest year a date may be set to).
    /// </summary>
    public class ComputerControllerInformationGeneralResponseDto
    {
        public bool GenericSettingsAllowSystemTimeChange { get; set; }

        public int ArchiveManagerCurrentInfoOldestDataYear { get; set; }
    }

    /// <summary>
    /// The plant name and the system date and time to set.
    /// </summary>
    public class ComputerControllerInformationGeneralRequestDto
    {
        public string PlantName { get; set; }

        public int Year { get; set; }

        public int Month { get; set; }

        public int Day { get; set; }

        public int Hour { get; set; }

        public int Minute { get; set; }
    }

    /// <summary>
    /// The computer's network settings (computer/information-network): domain resolution policy,
    /// proxy use for local addresses and the SOCKS server.
    /// </summary>
    public class ComputerControllerInformationNetworkDto
    {
        public GenericSettingDropDownDto DomainResolutionPolicySetting { get; set; }

        public GenericSettingBooleanDto IgnoreProxyForLocalAddresses { get; set; }

        public GenericSettingBooleanDto EnableSocksAuthentication { get; set; }

        public GenericSettingDropDownDto SocksVersion { get; set; }

        public GenericSettingStringDto SocksServerAddress { get; set; }

        public GenericSettingIntDto SocksServerPort { get; set; }

        public GenericSettingStringDto SocksServerUser { get; set; }

        public GenericSettingStringDto SocksServerPassword { get; set; }
    }

    /// <summary>
    /// The network settings to save.
    /// </summary>
    public class ComputerControllerInformationNetworkRequestDto
    {
        public ComputerControllerInformationNetworkDto Settings { get; set; }
    }
}
