/*
 * Copies the version values held by the static VersionInfo class into a new VersionInfoDto. The
 * mapper has no state and takes no input, so each call to MapToDto builds a fresh snapshot.
 */
using Dalvato.Go.Backend.Shared.Dto.Business.Helpers;
using Dalvato.Go.Business.Helpers;

namespace Dalvato.Go.Backend.Api.Mappers.Business.Helpers
{
    public class VersionInfoMapper
    {
        public VersionInfoMapper()
        {
        }

        public VersionInfoDto MapToDto()
        {
            // ApplicationVersion is ApplicationVersionNoBuildSuffix passed through ToString, while
            // ApplicationVersionFull takes ApplicationVersionAsIs unchanged.
            return new VersionInfoDto()
            {
                ApplicationVersion = VersionInfo.ApplicationVersionNoBuildSuffix.ToString(),
                ApplicationVersionFull = VersionInfo.ApplicationVersionAsIs,
                DatabaseVersion = VersionInfo.DatabaseVersion,
                UpgraderVersion = VersionInfo.UpgraderVersion,
                DevelopmentStage = VersionInfo.DevelopmentStage,
            };
        }
    }
}
