using System;
using System.Linq;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Dalvato.Go.Common;

namespace Dalvato.Go.Business.Helpers
{
    /// <summary>
    /// The versions the program shows: its own (from the assembly's version attributes, an
    /// informational version such as "7.1.0-beta" giving the development stage after the dash), the
    /// upgrader's (Upgrader.exe in <see cref="Paths.UpgraderFolder"/>) and the database's (through the
    /// retriever the start sets).
    /// </summary>
    public static class VersionInfo
    {
        private static Func<string> _databaseVersionRetriever;

        private static Assembly Product => typeof(VersionInfo).Assembly;

        /// <summary>
        /// The product version, e.g. "7.1.0.0".
        /// </summary>
        public static string ApplicationVersion => Product.GetName().Version.ToString();

        /// <summary>
        /// The informational version as written, e.g. "7.1.0-beta"; the product version when there
        /// is none.
        /// </summary>
        public static string ApplicationVersionAsIs
            => Product.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? ApplicationVersion;

        /// <summary>
        /// The version without the development stage suffix.
        /// </summary>
        public static Version ApplicationVersionNoBuildSuffix
            => Version.TryParse(ApplicationVersionAsIs.Split('-', '+')[0], out var version) ? version : Product.GetName().Version;

        /// <summary>
        /// The development stage the informational version carries after its dash ("beta"), or empty.
        /// </summary>
        public static string DevelopmentStage
        {
            get
            {
                var asIs = ApplicationVersionAsIs;
                var dash = asIs.IndexOf('-');
                return dash < 0 ? string.Empty : asIs.Substring(dash + 1);
            }
        }

        /// <summary>
        /// The file version of the product's assembly.
        /// </summary>
        public static string TrueApplicationVersion => FileVersionInfo.GetVersionInfo(Product.Location).FileVersion;

        /// <summary>
        /// The file version of the upgrader, or empty when it is not installed.
        /// </summary>
        public static string UpgraderVersion
        {
            get
            {
                var upgrader = Path.Combine(Paths.UpgraderFolder, "Upgrader.exe");
                return File.Exists(upgrader) ? FileVersionInfo.GetVersionInfo(upgrader).FileVersion ?? string.Empty : string.Empty;
            }
        }

        /// <summary>
        /// The database version, as the retriever gives it; empty without one.
        /// </summary>
        public static string DatabaseVersion => _databaseVersionRetriever?.Invoke() ?? string.Empty;

        public static string OsVersion => Environment.OSVersion.ToString();

        /// <summary>
        /// The boot loader version the product is built for, as its assembly metadata
        /// "CompatibleUBootVersion" gives it; empty when the build names none.
        /// </summary>
        public static string CompatibleUBootVersion
            => Product.GetCustomAttributes<AssemblyMetadataAttribute>().FirstOrDefault(a => a.Key == "CompatibleUBootVersion")?.Value ?? string.Empty;

        public static void SetDatabaseVersionRetriever(Func<string> retriever)
        {
            _databaseVersionRetriever = retriever;
        }
    }
}
