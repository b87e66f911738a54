namespace Dalvato.Go.Backend.Shared.Dto.Business.Helpers
{
    /// <summary>
    ///     DTO for serializing the version response.
    /// </summary>
    public class VersionInfoDto
    {
        /// <summary>
        ///     Gets or sets the application version.
        /// </summary>
        public string ApplicationVersion { get; set; }

        /// <summary>
        ///     Gets or sets the application version with the development details.
        /// </summary>
        public string ApplicationVersionFull { get; set; }

        /// <summary>
        ///     Gets or sets the upgrader version.
        /// </summary>
        public string UpgraderVersion { get; set; }

        /// <summary>
        ///     Gets or sets the database version.
        /// </summary>
        public string DatabaseVersion { get; set; }

        /// <summary>
        ///     Gets or sets the application development stage.
        /// </summary>
        public string DevelopmentStage { get; set; }
    }
}
