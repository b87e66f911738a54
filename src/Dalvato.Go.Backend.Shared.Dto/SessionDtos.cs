using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.Business.Helpers;
using Dalvato.Go.Backend.Shared.Dto.Dictionary;

namespace Dalvato.Go.Backend.Shared.Dto
{
    /// <summary>
    /// What the login page needs before anyone signs in.
    /// </summary>
    public class PreLoginResponseDto
    {
        public List<LanguageDto> Languages { get; set; }
        public VersionInfoDto VersionInfo { get; set; }
        public bool PersistenceIsDummy { get; set; }
        public string GenericSettingsPlantName { get; set; }
        public bool GenericSettingsEnableUserAutoLogin { get; set; }
    }

    public class LogoutRequestDto
    {
        public string Name { get; set; }
        public string SessionId { get; set; }
        public bool ForceLogout { get; set; }
    }

    /// <summary>
    /// The page a user lands on after signing in, as serialized navigation info.
    /// </summary>
    public class UserLandingPageDto
    {
        public int UserId { get; set; }
        public string LandingPageXml { get; set; }
    }
}
