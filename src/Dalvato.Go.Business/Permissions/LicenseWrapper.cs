using System.Collections.Generic;
using System.IO;
using System.Text;
using Dalvato.Go.Common;

namespace Dalvato.Go.Business.Permissions
{
    /// <summary>
    /// The licence of this installation as a source of permission settings. The licence is the
    /// text of the licence file (TLV5.LIC) in the licence folder, read as ASCII as the licence
    /// starter reads it; a new licence code is left there as master file for the licence starter
    /// to check at the next start. No setting comes from anything but the licence: without a
    /// licence every licence permission stays at its strictest level.
    /// </summary>
    public sealed class LicenseWrapper : IPermissionSettingProvider
    {
        /// <summary>Name of the licence file.</summary>
        public const string LicenseFileName = "TLV5.LIC";

        /// <summary>Name of the master licence file the licence starter turns into the licence.</summary>
        public const string MasterLicenseFileName = "TertiaLicense10.lic";

        private static readonly object Sync = new object();

        public static LicenseWrapper Instance { get; } = new LicenseWrapper();

        /// <summary>The licence alone, as the only provider of settings.</summary>
        public static LicenseWrapper LicenseOnly => Instance;

        private LicenseWrapper()
        {
        }

        /// <summary>Folder of the licence files.</summary>
        public static string LicenseFolder => Path.Combine(Paths.BinFolder, "License");

        /// <summary>The licence settings win over any other provider's.</summary>
        public int PermissionSettingPriority => int.MaxValue;

        /// <summary>
        /// The settings the licence gives. The licence code is checked and decoded by the licence
        /// starter only; nothing here reads levels out of it, so no setting is given.
        /// </summary>
        public List<PermissionSetting> PermissionSettings { get; } = new List<PermissionSetting>();

        /// <summary>The licence code; empty when there is no licence file.</summary>
        public string Value
        {
            get
            {
                lock (Sync)
                {
                    var path = Path.Combine(LicenseFolder, LicenseFileName);
                    return File.Exists(path) ? Encoding.ASCII.GetString(File.ReadAllBytes(path)) : string.Empty;
                }
            }
        }

        /// <summary>
        /// Leaves a new licence code as master licence file, to be checked by the licence starter
        /// at the next start. An empty code is refused.
        /// </summary>
        public bool Set(string licenseCode)
        {
            if (string.IsNullOrWhiteSpace(licenseCode))
            {
                return false;
            }

            lock (Sync)
            {
                try
                {
                    Directory.CreateDirectory(LicenseFolder);
                    File.WriteAllBytes(Path.Combine(LicenseFolder, MasterLicenseFileName), Encoding.ASCII.GetBytes(licenseCode.Trim()));
                    return true;
                }
                catch (IOException)
                {
                    return false;
                }
                catch (System.UnauthorizedAccessException)
                {
                    return false;
                }
            }
        }
    }
}
