/*
 * Builds the fixed control tree of a toolbar: a one-row HTML table whose left cell holds
 * first/back buttons, whose middle cell holds a device drop-down followed by a long run of action
 * link buttons, and whose right cell holds next/last buttons. FrameworkInitialize runs the base
 * initialization and then BuildControlTree, which stores each created control in a member
 * inherited from ToolBar, so the base type can reach it. Controls come from CreateControl, and
 * every control except ilbClose starts hidden. All link buttons except ilbRestartService share the
 * inherited ilbButton_LinkButtonClick handler.
 */
using System;
using System.Diagnostics;
using System.Web;
using System.Web.Profile;
using System.Web.UI;
using System.Web.UI.WebControls;
using LinkButton = Dalvato.Go.Presentation.Web.UC.LinkButton;

namespace ASP
{
    public class uc_toolbar_ascx : Dalvato.Go.Presentation.Web.UC.ToolBar
    {
        /// <summary>
        /// A line break plus twelve spaces, repeating the markup's indentation; it renders only as
        /// whitespace between adjacent buttons.
        /// </summary>
        private const string ButtonSeparator = "\r\n            ";

        /// <summary>
        /// Static, so it is shared by all instances; the first constructed toolbar sets it and
        /// later constructors find it already true.
        /// </summary>
        private static bool __initialized;

        [DebuggerNonUserCode]
        public uc_toolbar_ascx()
        {
            // Gives the control its app-relative location, which template controls use when
            // resolving relative and "~/" paths.
            AppRelativeVirtualPath = "~/UC/ToolBar.ascx";
            if (!__initialized)
            {
                __initialized = true;
            }
        }

        /// <summary>
        /// Casts the request's profile directly, so a configured profile of another type throws
        /// InvalidCastException here.
        /// </summary>
        protected DefaultProfile Profile
        {
            get { return (DefaultProfile)Context.Profile; }
        }

        /// <summary>
        /// Casts to global_asax, the application class that derives from DalvatoGlobal; a different
        /// application instance type makes the cast throw.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            get { return (global_asax)Context.ApplicationInstance; }
        }

        [DebuggerNonUserCode]
        protected override void FrameworkInitialize()
        {
            // Base initialization comes first; the children are then added this early so they
            // exist before view state loading, postback data and event handling reach them.
            base.FrameworkInitialize();
            BuildControlTree(this);
        }

        /// <summary>
        /// When the runtime has an object activator registered, the control is resolved through it,
        /// and the activator's result is cast as it stands; a null result is passed through.
        /// Otherwise a plain new instance is created.
        /// </summary>
        private static T CreateControl<T>() where T : Control, new()
        {
            if (HttpRuntime.WebObjectActivator != null)
            {
                return (T)HttpRuntime.WebObjectActivator.GetService(typeof(T));
            }
            return new T();
        }

        /// <summary>
        /// Shorthand used for almost every toolbar button: shared click handler and hidden at
        /// start.
        /// </summary>
        private LinkButton CreateLinkButton(string id, string cssClass)
        {
            return CreateLinkButton(id, cssClass, ilbButton_LinkButtonClick, true);
        }

        /// <summary>
        /// The hidden flag only ever hides; passing false leaves Visible at its default rather than
        /// forcing it to true.
        /// </summary>
        private LinkButton CreateLinkButton(string id, string cssClass, EventHandler clickHandler, bool hidden)
        {
            LinkButton button = CreateControl<LinkButton>();
            Control control = button;
            // The page's style sheet theme skin is applied before the explicit ID, Visible and
            // CssClass settings below, so these values win over anything the skin sets.
            control.ApplyStyleSheetSkin(Page);
            control.ID = id;
            if (hidden)
            {
                control.Visible = false;
            }
            WebControl webControl = button;
            webControl.CssClass = cssClass;
            // Removing before adding keeps exactly one subscription of this handler on the button;
            // on a freshly created button the removal does nothing.
            button.Click -= clickHandler;
            button.Click += clickHandler;
            return button;
        }

        /// <summary>
        /// The list opts back into view state because the toolbar sets ViewStateMode.Disabled for
        /// its children, and without this the list would inherit that mode. It would then lose its
        /// items and selection across postbacks.
        /// </summary>
        private DropDownList CreateSelectedDeviceList()
        {
            DropDownList list = CreateControl<DropDownList>();
            list.ApplyStyleSheetSkin(Page);
            list.ID = "ddlSelectedDevice";
            list.EnableViewState = true;
            list.ViewStateMode = ViewStateMode.Enabled;
            list.Visible = false;
            // Changing the selection posts the form at once and raises SelectedIndexChanged on the
            // next request, which reaches the inherited deviceList_SelectedIndexChanged handler.
            list.AutoPostBack = true;
            // Same remove-then-add pattern as for the buttons, so the handler is attached only
            // once.
            list.SelectedIndexChanged -= deviceList_SelectedIndexChanged;
            list.SelectedIndexChanged += deviceList_SelectedIndexChanged;
            return list;
        }

        [DebuggerNonUserCode]
        private void BuildControlTree(uc_toolbar_ascx toolBar)
        {
            // View state stays switched on for the control, but its mode is Disabled, so children
            // keep none unless they set Enabled themselves, as the device list does; the link
            // buttons therefore keep no view state of their own.
            toolBar.EnableViewState = true;
            toolBar.ViewStateMode = ViewStateMode.Disabled;
            // Children are appended in call order, and that order is the render order, so literals
            // and controls must alternate exactly as the table markup requires.
            IParserAccessor parser = toolBar;

            // Opens the table, its only row and the left "goprev" cell holding first/back
            // navigation.
            parser.AddParsedSubObject(new LiteralControl("\r\n\r\n<table>\r\n    <tr>\r\n        <td class=\"goprev\">\r\n            "));
            parser.AddParsedSubObject(ilbFirst = CreateLinkButton("ilbFirst", "watFirst"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbBack = CreateLinkButton("ilbBack", "rightMost watBack"));
            // Closes the left cell and opens the middle "dosome" cell, which holds the drop-down
            // and all action buttons.
            parser.AddParsedSubObject(new LiteralControl("\r\n        </td> \r\n        <td class=\"dosome\">\r\n            "));

            parser.AddParsedSubObject(ddlSelectedDevice = CreateSelectedDeviceList());
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            // Export and chart buttons follow, each a distinct ID paired with its own CSS class.
            parser.AddParsedSubObject(ilbExport = CreateLinkButton("ilbExport", "watExport"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbChartExportData = CreateLinkButton("ilbChartExportData", "watChartExportData"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbChartExportImage = CreateLinkButton("ilbChartExportImage", "watChartExportImage"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbChartPrintImage = CreateLinkButton("ilbChartPrintImage", "watChartPrintImage"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbChartCfg = CreateLinkButton("ilbChartCfg", "watChartsetup"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            // Grid scan-selection buttons for addresses and devices come next.
            parser.AddParsedSubObject(ilbGridManageInterfaces = CreateLinkButton("ilbGridManageInterfaces", "watInterfaceManage"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbGridSelectForScanAllAddresses = CreateLinkButton("ilbGridSelectForScanAllAddresses", "watSelectForScanAllAddresses"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbGridSelectForScanAllDevicesFromCurrentSite = CreateLinkButton("ilbGridSelectForScanAllDevicesFromCurrentSite", "watSelectForScanAllDevicesFromCurrentSite"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbGridSelectForScanAllDevicesThatRequireScan = CreateLinkButton("ilbGridSelectForScanAllDevicesThatRequireScan", "watSelectForScanAllDevicesThatRequireScan"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbGridUnselectForScanAllAddresses = CreateLinkButton("ilbGridUnselectForScanAllAddresses", "watUnselectForScanAllAddresses"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbSelectAll = CreateLinkButton("ilbSelectAll", "watSelectall"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbUnselectAll = CreateLinkButton("ilbUnselectAll", "watUnselectall"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbCopyFromDefault = CreateLinkButton("ilbCopyFromDefault", "watCopyfromdefault"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbCopyFromDevice = CreateLinkButton("ilbCopyFromDevice", "watCopyfromdevice"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            // Parameter read/write and data save/load buttons.
            parser.AddParsedSubObject(ilbRead = CreateLinkButton("ilbRead", "watReadparams"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbWrite = CreateLinkButton("ilbWrite", "watWriteparams"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbWriteMulti = CreateLinkButton("ilbWriteMulti", "watWriteparamsMulti"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbViewLastReport = CreateLinkButton("ilbViewLastReport", "watViewLastReport"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbSaveData = CreateLinkButton("ilbSaveData", "watSavedata"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbLoadData = CreateLinkButton("ilbLoadData", "watLoaddata"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbDataSheet = CreateLinkButton("ilbDataSheet", "watDatasheet"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            // Generic add/delete/edit buttons; ilbEditPage below reuses the "watGenericEdit"
            // class, so it looks like ilbEdit while remaining a separate control with its own ID.
            parser.AddParsedSubObject(ilbAdd = CreateLinkButton("ilbAdd", "watGenericAdd"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbDelete = CreateLinkButton("ilbDelete", "watGenericDelete"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbEdit = CreateLinkButton("ilbEdit", "watGenericEdit"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbEditPage = CreateLinkButton("ilbEditPage", "watGenericEdit"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbOpenLayoutDesigner = CreateLinkButton("ilbOpenLayoutDesigner", "watOpenLayoutDesigner"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbDuplicate = CreateLinkButton("ilbDuplicate", "watGenericDuplicate"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbSave = CreateLinkButton("ilbSave", "watGenericSave"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbCancel = CreateLinkButton("ilbCancel", "watGenericCancel"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            // Grid expand/collapse, save/cancel, filter reset and template buttons.
            parser.AddParsedSubObject(ilbGridExpandAll = CreateLinkButton("ilbGridExpandAll", "watGridExpandAll"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbGridCollapseAll = CreateLinkButton("ilbGridCollapseAll", "watGridCollapseAll"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbGridSave = CreateLinkButton("ilbGridSave", "watGridSave"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbGridCancel = CreateLinkButton("ilbGridCancel", "watGridCancel"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbGridReset = CreateLinkButton("ilbGridReset", "watGridClearFilter"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbGridApplyTemplate = CreateLinkButton("ilbGridApplyTemplate", "watTemplateApply"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbGridManageTemplates = CreateLinkButton("ilbGridManageTemplates", "watTemplateManage"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbExecuteCommand = CreateLinkButton("ilbExecuteCommand", "watExeccoms"));
            // This separator carries extra leading spaces from the markup; it only changes
            // whitespace in the output.
            parser.AddParsedSubObject(new LiteralControl("   \r\n            "));
            parser.AddParsedSubObject(ilbFilterCommands = CreateLinkButton("ilbFilterCommands", "watFilterCmds"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbUnfilterCommands = CreateLinkButton("ilbUnfilterCommands", "watUnfilterCmds"));
            // Another literal with different spacing from the markup, again only whitespace.
            parser.AddParsedSubObject(new LiteralControl("        \r\n            "));
            parser.AddParsedSubObject(ilbPrint = CreateLinkButton("ilbPrint", "watPrint"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            // Alarm confirmation, then maximize/minimize buttons for two kinds of views.
            parser.AddParsedSubObject(ilbConfirmAlarms = CreateLinkButton("ilbConfirmAlarms", "watAlarmCheck"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbRvdMaximize = CreateLinkButton("ilbRvdMaximize", "watRvdMaximize"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbRvdMinimize = CreateLinkButton("ilbRvdMinimize", "watRvdMinimize"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbLayoutMaximize = CreateLinkButton("ilbLayoutMaximize", "watLayoutMaximize"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbLayoutMinimize = CreateLinkButton("ilbLayoutMinimize", "watLayoutMinimize"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            // Layout editing buttons: fit, duplicate, delete, save, cancel, rebuild and reload
            // parameters.
            parser.AddParsedSubObject(ilbLayoutFitObject = CreateLinkButton("ilbLayoutFitObject", "watLayoutFitObject"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbLayoutDuplicate = CreateLinkButton("ilbLayoutDuplicate", "watLayoutObjectDuplicate"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbLayoutDelete = CreateLinkButton("ilbLayoutDelete", "watLayoutObjectRemove"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbLayoutSave = CreateLinkButton("ilbLayoutSave", "watLayoutSave"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbLayoutCancel = CreateLinkButton("ilbLayoutCancel", "watLayoutCancel"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbLayoutRebuild = CreateLinkButton("ilbLayoutRebuild", "watLayoutRebuild"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbLayoutReloadParameters = CreateLinkButton("ilbLayoutReloadParameters", "watLayoutReloadParameters"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            // Database restore, profile and snapshot buttons.
            parser.AddParsedSubObject(ilbRestoreDatabase = CreateLinkButton("ilbRestoreDatabase", "watRestoredata"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbProfile = CreateLinkButton("ilbProfile", "watProfile"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbTakeSnapshot = CreateLinkButton("ilbTakeSnapshot", "watTakeSnapshot"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbApplySnapshot = CreateLinkButton("ilbApplySnapshot", "watApplySnapshot"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbFilterPreview = CreateLinkButton("ilbFilterPreview", "watGenericPreview"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            // Reuses the "watApplySnapshot" class of ilbApplySnapshot, so both look the same but
            // are different controls.
            parser.AddParsedSubObject(ilbApplyControllerTemplate = CreateLinkButton("ilbApplyControllerTemplate", "watApplySnapshot"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            // Chart legend/statistics toggles and portrait/landscape print buttons.
            parser.AddParsedSubObject(ilbChartShowHideLegend = CreateLinkButton("ilbChartShowHideLegend", "watChartShowHideLegend"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbChartShowHideStat = CreateLinkButton("ilbChartShowHideStat", "watChartShowHideStat"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbChartPrintImagePortrait = CreateLinkButton("ilbChartPrintImagePortrait", "watChartPrintImagePortrait"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbChartPrintImageLandscape = CreateLinkButton("ilbChartPrintImageLandscape", "watChartPrintImageLandscape"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            // Acquisition stop/start buttons, with CSS classes named after the acquisition state.
            parser.AddParsedSubObject(ilbEditPageWhenAcquisitionRunning = CreateLinkButton("ilbEditPageWhenAcquisitionRunning", "watStopAcquisition"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbRestartAcquisition = CreateLinkButton("ilbRestartAcquisition", "watStartAcquisition"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            // The only button wired to its own handler, ilbRestartService_Click, instead of the
            // shared one; it still starts hidden.
            parser.AddParsedSubObject(ilbRestartService = CreateLinkButton("ilbRestartService", "watRestart", ilbRestartService_Click, true));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            // Passes false for hidden, so ilbClose is the one control in the tree visible by
            // default; it uses the shared click handler.
            parser.AddParsedSubObject(ilbClose = CreateLinkButton("ilbClose", "watPopupClose", ilbButton_LinkButtonClick, false));
            // Closes the middle cell and opens the right "gonext" cell for next/last navigation.
            parser.AddParsedSubObject(new LiteralControl("\r\n        </td>\r\n        <td class=\"gonext\">\r\n            "));

            // The "leftMost" class mirrors "rightMost" on ilbBack, marking the buttons that sit
            // next to the middle cell.
            parser.AddParsedSubObject(ilbNext = CreateLinkButton("ilbNext", "leftMost watNext"));
            parser.AddParsedSubObject(new LiteralControl(ButtonSeparator));
            parser.AddParsedSubObject(ilbLast = CreateLinkButton("ilbLast", "watLast"));
            // Closes the cell, the row and the table; this literal must stay last so the markup is
            // well formed.
            parser.AddParsedSubObject(new LiteralControl("\r\n        </td>\r\n    </tr>\r\n</table>"));
        }
    }
}
