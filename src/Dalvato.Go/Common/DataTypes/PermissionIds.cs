namespace Dalvato.Go.Common.DataTypes
{
    /// <summary>
    /// Permission IDs are plain int constants and are not contiguous. 2, 7–9, 11–99 and 111–115 are
    /// unused here, so a new ID must avoid every listed number.
    /// </summary>
    public static class PermissionIds
    {
        public const int NumberOfControllers = 1;
        public const int ReadParameterLevel = 3;
        public const int WriteParameterLevel = 4;
        public const int EnergySavingEnables = 5;
        public const int SoftLogicEnables = 6;
        public const int DataTransferEnables = 10;
        public const int ApplicationAndLanguageUpgrade = 100;
        public const int DeviceDriverUpdate = 101;
        public const int LicenseUpgrade = 102;
        public const int ControllerAndEquipmentConfiguration = 103;
        public const int AlarmConfiguration = 104;
        public const int UserManagement = 105;
        public const int ParameterAccess = 106;
        public const int CommandAccess = 107;
        public const int ArchiveManagement = 108;
        public const int HistoricalDataRetrieval = 109;
        public const int DataTransferAndEws = 110;
        public const int WebAccess = 116;
        public const int LayoutWriteAccess = 117;
        public const int MaintenanceManagement = 118;
        public const int AlarmAcknowledgement = 119;

        /// <summary>
        /// A layout's access level (its Permission attribute) to the permission that grants it, as
        /// the layout handler looks it up. The user groups' permissions (UserPermissions) hold no
        /// layout level yet, so no key is listed: a layout is then open to every user, as for a
        /// level the handler does not know.
        /// </summary>
        public static readonly Map<string, int> LayoutBase = new Map<string, int>();
        public static readonly Map<string, int> LayoutAlternative = new Map<string, int>();
    }
}
