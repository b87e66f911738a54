using System;

namespace Dalvato.Tools.LayoutDesigner
{
    /// <summary>
    /// Type of event asked to the system
    /// </summary>
    public enum NetworkLoadType
    {
        /// <summary>
        /// Do nothing
        /// </summary>
        Nothing = 0,
        /// <summary>
        /// Controller templates exporting
        /// </summary>
        ControllerTemplatesExport = 1,
        /// <summary>
        /// Network naming rules exporting
        /// </summary>
        NetworkNamingRulesExport = 2,
        /// <summary>
        /// Load of the current configuration (must check the response)
        /// </summary>
        CurrentConfigurationResponse = 3
    }
}
