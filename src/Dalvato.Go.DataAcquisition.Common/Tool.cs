namespace Dalvato.Go.DataAcquisition.Common
{
using System;

    /// <summary>
    /// Flags to detect the remote from which an application requestes an action.
    /// </summary>
    [Flags]
    public enum Tool
    {
        /// <summary>
        /// No Tool.
        /// </summary>
        None = 0,

        /// <summary>
        /// Televis
        /// </summary>
        Televis = 0x1,

        /// <summary>
        /// New Televis Compact
        /// </summary>
        NewTelevisCompact = 0x2,

        /// <summary>
        /// DeviceManager
        /// </summary>
        DeviceManager = 0x4,

        /// <summary>
        /// WebAdapter
        /// </summary>
        WebAdapter = 0x8,

        /// <summary>
        /// Web application.
        /// </summary>
        WebApp = 0x10,

        /// <summary>
        /// The name the lean template extractor gives the web application it reads drivers for.
        /// </summary>
        CST2000 = WebApp,

        /// <summary>
        /// Test mode and dummy mode count as existing tools and are included in AllExisting.
        /// </summary>
        WebAppTestMode = 0x20,

        /// <summary>
        /// DummyMode (0x40) is the highest single tool bit, so AllExisting is 0x7F. FutureTools is
        /// -0x80, every bit from 0x80 up; OR-ed with AllExisting it gives All, -1.
        /// </summary>
        DummyMode = 0x40,

        /// <summary>
        /// Reserved for the fupture...
        /// </summary>
        FutureTools = -0x80,

        /// <summary>
        /// Marks all Televis-like tools.
        /// </summary>
        TelevisFamily = Televis | NewTelevisCompact,

        /// <summary>
        /// Marks all locally available Tools.
        /// </summary>
        AllExisting = TelevisFamily | DeviceManager | WebAdapter | WebApp | WebAppTestMode | DummyMode,

        /// <summary>
        /// Means all registered tools independently from they belongs to the sw serie or to the future.
        /// </summary>
        All = -1,

        /// <summary>
        /// The driver editor (lean template generation).
        /// </summary>
        GoDE = 0x80,

        /// <summary>
        /// The device application (algorithm) builder and manager.
        /// </summary>
        DBM = 0x100
    }
}
