/*
 * Lists every toolbar button kind, grouped by comments into general, generic, chart, command,
 * parameter, layout, datasheet, grid, alarm and RVD sets, followed by members outside any group.
 * Members take implicit numbers by position, so any stored or compared numeric value depends on
 * the order kept here.
 */
namespace Dalvato.Go.Presentation.Web.UC
{
    /// <summary>
    /// This is the full list of types available for buttons
    /// </summary>
    public enum ToolbarButtonType
    {
        /// <summary>
        /// First member, so its value is 0 and it is what an unset field of this type holds.
        /// </summary>
        None,  // default

        // general
        Back,
        Next,

        // generic
        Print,
        Export,

        // chart views
        ChartCfg,
        ChartExport,
        ChartPrint,

        // commands
        ExecuteCommand,
        FilterCommands,
        UnfilterCommands,

        // parameters
        SelectAll,
        UnselectAll,
        CopyFromDefault,
        CopyFromDevice,
        Read,
        Write,
        WriteMulti,
        ViewLastReport,

        // layout
        Save,
        Load,

        // datasheet
        DataSheet,
        AddRecord,
        DeleteRecord,
        EditRecord,
        SavePage,
        CancelPage,

        // grid
        GridExpandAll,
        GridCollapseAll,
        GridCancel,
        GridSave,
        GridReset,
        GridManageInterfaces,
        GridSelectForScanAllAddresses,
        GridUnselectForScanAllAddresses,
        GridSelectForScanAllDevicesFromCurrentSite,
        GridSelectForScanAllDevicesThatRequireScan,
        GridApplyTemplate,
        GridManageTemplates,

        //alarms
        ConfirmAlarms,

        //RVD
        RvdMaximize,
        RvdMinimize,
        Duplicate,
        OpenLayoutDesigner,
        RestoreDatabase,
        Profile,
        TakeSnapshot,
        ApplySnapshot,
        FilterPreview,
        First,
        Last,
        ApplyControllerTemplate,

        //layout
        LayoutRebuild,
        LayoutReloadParameters,

        //charts
        ChartShowHideLegend,
        ChartShowHideStat,
        ChartPrintLandscape,
        ChartPrintPortrait,

        EditPageWhenDataAcquisitionRunning,
        RestartAcquisition,
        RestartService,
        Close,
        LayoutReplay,
        /// <summary>
        /// Add new members after this one; inserting earlier shifts the implicit number of every
        /// later member.
        /// </summary>
        LayoutPause
    }
}
