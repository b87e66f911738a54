using System;
using System.Linq;

namespace Dalvato.Tools.LayoutDesigner
{
    /// <summary>
    /// Type of the surface before the initialization 
    /// </summary>
    public enum InitializationSurfaceType
    {
        /// <summary>
        /// The system must create a new surface
        /// </summary>
        CreateNewSurface = 0,
        /// <summary>
        /// The system must open a file as new surface
        /// </summary>
        OpenAsNewSurface = 1,
        /// <summary>
        /// The surface was just created the system must open it
        /// </summary>
        OpenWithSurfaceJustCreated = 2,
        /// <summary>
        /// The system must wait for the surface from the Import/Export
        /// </summary>
        OpenWithSurfaceFromImportExport = 3,
        /// <summary>
        /// The system opens a clean surface (with no Controller or TemplateBox)
        /// </summary>
        CleanSurface = 4

    }
}
