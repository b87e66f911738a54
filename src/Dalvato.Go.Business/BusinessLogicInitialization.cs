using System;
using Dalvato.Go.Business.Functions;
using Dalvato.Go.Business.Network;
using Dalvato.Go.Business.Permissions;
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace Dalvato.Go.Business
{
    /// <summary>
    /// What the business layer gets from the start: the data acquisition module (set after
    /// <see cref="Initialize"/>) and where an algorithm device keeps its instance files (set by the
    /// algorithm manager).
    /// </summary>
    public static class BusinessLogicInitialization
    {
        public static IDataAcquisitionModule Dam { get; set; }

        public static Func<IGeneralDevice, string> AlgorithmInstancePathfinder { get; set; }

        /// <summary>
        /// Builds the permission sets and the business functions, before anything asks for them.
        /// </summary>
        public static void Initialize()
        {
            var licence = LicensePermissions.Instance;
            var users = UserPermissions.Instance;
            var functions = BusinessFunctions.Functions;
        }
    }
}
