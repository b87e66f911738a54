using System;

namespace Dalvato.Go.Business.Network
{
    /// <summary>
    /// <para>
    /// Defines the scope of inheritance for sites.
    /// </para>
    /// </summary>
    [Flags]
    public enum SiteInheritance
    {
        /// <summary>
        /// Denotes absence of any kind of inheritance.
        /// </summary>
        None = 0,
        /// <summary>
        /// Inheritance is required for resource aliases.
        /// </summary>
        Aliases = 0x01,
        /// <summary>
        /// Inheritance is required for resource alarm delays.
        /// </summary>
        AlarmDelays = 0x02,
        /// <summary>
        /// Inheritance is required for resource* WARNING! This inheritance might need further action such as regenerating the NRTs. See documentation for details. 
        /// </summary>
        Labels = 0x04,
        /// <summary>
        /// Inheritance is required for device online status.
        /// </summary>
        OnlineStatus = 0x08,

        /// <summary>
        /// All the data that can be affected by templates.
        /// </summary>
        UsedByTemplates = Aliases | AlarmDelays | OnlineStatus,
        /// <summary>
        /// Enables all kinds of inheritance available.
        /// </summary>
        All = Aliases | AlarmDelays | Labels | OnlineStatus
    }
}
