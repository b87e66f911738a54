/*
 * Declares the fixed set of business functions as static instances and wires their dependencies in
 * the static constructor. Each instance has an id, a translated name and one user permission
 * required at value 1. A function is locked by actors registered on its dependencies, so these
 * links decide which functions exclude each other. Functions collects every public static
 * BusinessFunction field by reflection, so GetFunction can map an id back to its instance.
 */
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Constants;
using System.Collections.Generic;
using System.Reflection;
using Dalvato.Go.Business.Permissions;

namespace Dalvato.Go.Business.Functions
{
    public sealed class BusinessFunctions
    {
        #region Available functions

        /// <summary>
        /// Static field initialisers run in declaration order before the static constructor body,
        /// so every function exists when dependencies are added. Some functions share a permission;
        /// for example, Parameters and Rvd both use permission 106.
        /// </summary>
        public static readonly BusinessFunction AlarmConfiguration = BusinessFunction.Create(0, DictionaryConstants.ALARM_CONFIGURATION, UserPermissions.Instance.GetPermission(104), 1);
        public static readonly BusinessFunction ArchiveManagement = BusinessFunction.Create(0x0A, DictionaryConstants.ARCHIVE_MANAGEMENT, UserPermissions.Instance.GetPermission(108), 1);
        public static readonly BusinessFunction Commands = BusinessFunction.Create(0x01, DictionaryConstants.COMMANDS, UserPermissions.Instance.GetPermission(107), 1);
        public static readonly BusinessFunction DataTransfer = BusinessFunction.Create(0x0D, DictionaryConstants.DATA_TRANSFER, UserPermissions.Instance.GetPermission(110), 1);
        public static readonly BusinessFunction HistoricalDataRetrival = BusinessFunction.Create(0x0B, new TranslationEntry(1, 742, null), UserPermissions.Instance.GetPermission(109), 1);
        public static readonly BusinessFunction ComputeRebootAndIpAddressManagement = BusinessFunction.Create(0x02, DictionaryConstants.SYSTEM_REBOOT, UserPermissions.Instance.GetPermission(100), 1);
        public static readonly BusinessFunction NetworkDiscovery = BusinessFunction.Create(0x03, new TranslationEntry(12, 20, null), UserPermissions.Instance.GetPermission(103), 1);
        public static readonly BusinessFunction Parameters = BusinessFunction.Create(0x04, DictionaryConstants.PARAMETERS, UserPermissions.Instance.GetPermission(106), 1);
        public static readonly BusinessFunction Rvd = BusinessFunction.Create(0x0C, DictionaryConstants.RVD, UserPermissions.Instance.GetPermission(106), 1);
        public static readonly BusinessFunction StartStopAcquisitions = BusinessFunction.Create(0x05, new TranslationEntry(12, 21, null), UserPermissions.Instance.GetPermission(103), 1);
        public static readonly BusinessFunction UpgradeApplication = BusinessFunction.Create(0x06, DictionaryConstants.APPLICATION_AND_LANGUAGE_UPGRADE, UserPermissions.Instance.GetPermission(100), 1);
        public static readonly BusinessFunction UpgradeDrivers = BusinessFunction.Create(0x07, DictionaryConstants.DRIVERS_UPDATE, UserPermissions.Instance.GetPermission(101), 1);
        public static readonly BusinessFunction UpgradeLicence = BusinessFunction.Create(0x08, DictionaryConstants.UPDATE_LICENSE, UserPermissions.Instance.GetPermission(102), 1);
        public static readonly BusinessFunction UserManagement = BusinessFunction.Create(0x09, new TranslationEntry(12, 19, null), UserPermissions.Instance.GetPermission(105), 1);
        public static readonly BusinessFunction WebAccess = BusinessFunction.Create(0x0F, DictionaryConstants.WEB_ACCESS, UserPermissions.Instance.GetPermission(116), 1);

        #endregion

        #region Dependencies specifications

        #region Commands dependencies

        static BusinessFunctions()
        {
            // While an actor holds Commands, reboot and IP management, network discovery and both
            // upgrade functions are locked for other actors.
            ComputeRebootAndIpAddressManagement.AddDependency(Commands);
            NetworkDiscovery.AddDependency(Commands);
            UpgradeApplication.AddDependency(Commands);
            UpgradeDrivers.AddDependency(Commands);

        #endregion

        #region RVD dependencies

            // A self-dependency makes the function exclusive: once an actor registers, others are
            // locked until it releases, while that same actor may register again.
            Rvd.AddDependency(Rvd);

        #endregion

        #region User management dependencies

            // User management is exclusive in the same way.
            UserManagement.AddDependency(UserManagement);

        #endregion

        #region Parameters dependencies

            // The same four functions are also locked while Parameters is held.
            ComputeRebootAndIpAddressManagement.AddDependency(Parameters);
            NetworkDiscovery.AddDependency(Parameters);
            UpgradeApplication.AddDependency(Parameters);
            UpgradeDrivers.AddDependency(Parameters);

        #endregion

        #region Dependencies to 'StartStop acquisitions'

            // Each of the eight calls below adds the given function to all eight group members,
            // itself included. An actor holding any one of them therefore locks the whole group
            // for other actors. AddDependency ignores duplicates, so overlaps with the Commands
            // and Parameters links are harmless.
            addStartStopDependencyGroup(StartStopAcquisitions);

        #endregion

        #region Dependencies to 'AlarmConfiguration'

            addStartStopDependencyGroup(AlarmConfiguration);

        #endregion

        #region Dependencies to ArchiveManagement

            addStartStopDependencyGroup(ArchiveManagement);

        #endregion

        #region Dependencies to 'SystemReboot'

            addStartStopDependencyGroup(ComputeRebootAndIpAddressManagement);

        #endregion

        #region Dependencies to 'NetworkDiscovery'

            addStartStopDependencyGroup(NetworkDiscovery);

        #endregion

        #region Dependencies to 'UpgradeApplication'

            addStartStopDependencyGroup(UpgradeApplication);

        #endregion

        #region Dependencies to 'UpgradeDrivers'

            addStartStopDependencyGroup(UpgradeDrivers);

        #endregion

        #region Dependencies to 'UpgradeLicence'

            addStartStopDependencyGroup(UpgradeLicence);

        #endregion

        }

        /// <summary>
        /// Adds the given function as a dependency of each of the eight group members.
        /// </summary>
        private static void addStartStopDependencyGroup(BusinessFunction businessFunction)
        {
            #region Dependencies to StartStop acquisitions

            StartStopAcquisitions.AddDependency(businessFunction);

            #endregion

            #region Dependencies to StartStop alarm configuration

            AlarmConfiguration.AddDependency(businessFunction);

            #endregion

            #region Dependencies to StartStop archive management

            ArchiveManagement.AddDependency(businessFunction);

            #endregion

            #region Dependencies to StartStop SystemReboot

            ComputeRebootAndIpAddressManagement.AddDependency(businessFunction);

            #endregion

            #region Dependencies to StartStop NetworkDiscovery

            NetworkDiscovery.AddDependency(businessFunction);

            #endregion

            #region Dependencies to StartStop UpgradeApplication

            UpgradeApplication.AddDependency(businessFunction);

            #endregion

            #region Dependencies to UpgradeDrivers to StartStop UpgradeDrivers

            UpgradeDrivers.AddDependency(businessFunction);

            #endregion

            #region Dependencies to StartStop UpgradeLicence

            UpgradeLicence.AddDependency(businessFunction);

            #endregion
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns null when no function has the id.
        /// </summary>
        public static BusinessFunction GetFunction(int id)
        {
            return Functions.Find(f => f.Id == id);
        }

        #endregion

        #region Static Properties

        /// <summary>
        /// Built on first access from the public static fields of type BusinessFunction, so a newly
        /// declared function field is picked up without separate registration.
        /// </summary>
        static List<BusinessFunction> _businessFunctions = null;
        internal static List<BusinessFunction> Functions
        {
            get
            {
                if (_businessFunctions == null)
                {
                    _businessFunctions = new List<BusinessFunction>();
                    foreach (FieldInfo f in typeof(BusinessFunctions).GetFields(BindingFlags.Static | BindingFlags.Public))
                    {
                        // Fields of other types are skipped, and the list holds the same instances
                        // as the static fields.
                        if (f.FieldType == typeof(BusinessFunction))
                            _businessFunctions.Add(f.GetValue(null) as BusinessFunction);
                    }
                }

                return _businessFunctions;
            }
        }

        #endregion
    }
}
