namespace Dalvato.Go.Common.Enumerations
{
    /// <summary>
    /// What the licence folder holds when the licence starter looks at it: a master licence file
    /// (*.lic), the licence file (TLV5.LIC), both (and which one is newer) or neither.
    /// </summary>
    public static class LicenseFileStatus
    {
        public enum Status
        {
            MasterAndLicenseAreMissing = 1,
            MasterIsMoreRecentThanLicense,
            MasterExistsLicenseIsMissing,
            LicenseIsMoreRecentThanMaster,
            LicenseExistsMasterIsMissing,
        }

        public static string GetStatusDescription(Status status)
        {
            switch (status)
            {
                case Status.MasterAndLicenseAreMissing:
                    return "master and licence are missing";
                case Status.MasterIsMoreRecentThanLicense:
                    return "a master more recent than the licence";
                case Status.MasterExistsLicenseIsMissing:
                    return "a master and no licence";
                case Status.LicenseIsMoreRecentThanMaster:
                    return "a licence more recent than the master";
                case Status.LicenseExistsMasterIsMissing:
                    return "a licence and no master";
                default:
                    return "unknown licence file status " + (int)status;
            }
        }
    }
}
