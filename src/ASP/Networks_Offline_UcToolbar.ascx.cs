/*
 * Builds a toolbar user control as a one-row HTML table whose middle cell holds 42 link buttons
 * separated by whitespace literals. FrameworkInitialize calls the tree builder, and the tree
 * builder calls one builder method per button. Each builder creates the button, stores it in the
 * matching field, applies the page's style sheet skin, sets its ID, CSS class and visibility, and
 * hooks its Click event. Every button's Click goes to the single handler
 * ilbButton_LinkButtonClick, so that handler must tell the buttons apart by the sender. All
 * buttons except ilbContextActionDeleteTemplate start with Visible set to false, so other code has
 * to show the ones a page needs.
 */
using System;

namespace ASP
{
    /// <summary>
    /// Derives from the settings toolbar class. The builders below fill that class's fields, such
    /// as ilbSave and ilbGridReset, and they wire its ilbButton_LinkButtonClick handler. The markup
    /// path for this control is set in the constructor.
    /// </summary>
    public class settings_networks_offline_uctoolbar_ascx : global::Dalvato.Go.Presentation.Web.Settings.Networks_Offline_UcToolbar
    {
        /// <summary>
        /// Creates ilbGridExpandAll. Every builder in this class repeats the steps below in the
        /// same order, so the notes inside this method hold for all of them.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbGridExpandAll()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            // Stores the new button in the inherited field before any property is set. Base-class
            // code that reads ilbGridExpandAll then refers to this same instance, which is also
            // what the tree builder gets back.
            this.ilbGridExpandAll = __ctrl;

            // Applies the page's style sheet theme skin before the explicit assignments below.
            // Those assignments then override anything the skin set for ID, CssClass or Visible.
            __ctrl.ApplyStyleSheetSkin(this.Page);
            // The ID is what the shared click handler sees on the sender, and ASP.NET uses it to
            // route a posted event back to this control. It must stay unique within this control.
            __ctrl.ID = "ilbGridExpandAll";
            // A control with Visible false renders no HTML at all, so this button is missing from
            // the page until other code sets Visible to true.
            __ctrl.Visible = false;
            // Stylesheets match the class name, not the ID. Only this button carries
            // watGridExpandAll.
            __ctrl.CssClass = "watGridExpandAll";
            // Removing the handler before adding it keeps it attached exactly once, even if this
            // builder ran twice on the same instance. Removing a delegate that is not attached
            // does nothing.
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            // Returned without a parent; the button joins the Controls collection only when the
            // tree builder adds it.
            return __ctrl;
        }

        /// <summary>
        /// Builds ilbGridCollapseAll with the same steps as ilbGridExpandAll. The tree builder adds
        /// it right after that button, with one whitespace literal between them, so when both are
        /// shown they render side by side in that order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbGridCollapseAll()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbGridCollapseAll = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbGridCollapseAll";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watGridCollapseAll";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbGridReset. Its class, watGridClearFilter, does not follow the wording of the
        /// ID, so a stylesheet change for this button has to target that class. No other button
        /// here carries it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbGridReset()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbGridReset = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbGridReset";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watGridClearFilter";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbContextActionApplyTemplateToDevices with two space-separated classes. The
        /// first, watGenericSave, is shared with three other save-styled buttons. The second,
        /// watContextActionApplyTemplateToDevices, is carried only by this button.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbContextActionApplyTemplateToDevices()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbContextActionApplyTemplateToDevices = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbContextActionApplyTemplateToDevices";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watGenericSave watContextActionApplyTemplateToDevices";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbContextActionDeleteTemplate. This is the one builder that never assigns
        /// Visible. The button therefore keeps whatever visibility the LinkButton type starts with,
        /// instead of starting hidden like every other button here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbContextActionDeleteTemplate()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbContextActionDeleteTemplate = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbContextActionDeleteTemplate";
            // Carries watGenericDelete alone, with no second action-specific class like the one
            // ilbContextActionDeleteDevices has. ilbDelete has exactly the same class, so a rule
            // written for it styles both buttons.
            __ctrl.CssClass = "watGenericDelete";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbContextActionSaveDevicesDescription, hidden at first. Because watGenericSave
        /// is shared with ilbSave and two context-action buttons, a rule for that class restyles
        /// all four at once. The second class, watContextActionSaveDevicesDescription, is the hook
        /// for styling this button alone.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbContextActionSaveDevicesDescription()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbContextActionSaveDevicesDescription = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbContextActionSaveDevicesDescription";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watGenericSave watContextActionSaveDevicesDescription";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbContextActionCopyDevice, another of the four buttons carrying watGenericSave.
        /// Its click reaches the same handler as every other button, so the copy behaviour depends
        /// on how that handler treats a sender with the ID ilbContextActionCopyDevice.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbContextActionCopyDevice()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbContextActionCopyDevice = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbContextActionCopyDevice";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watGenericSave watContextActionCopyDevice";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbContextActionDeleteDevices. It shares watGenericDelete with
        /// ilbContextActionDeleteTemplate, ilbDeleteDevices and ilbDelete, but unlike
        /// ilbContextActionDeleteTemplate it starts hidden.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbContextActionDeleteDevices()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbContextActionDeleteDevices = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbContextActionDeleteDevices";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watGenericDelete watContextActionDeleteDevices";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbContextActionCancel, whose generic class, watGenericCancel, is also on
        /// ilbCancel. The tree builder puts a blank line after it, which ends the run of buttons
        /// whose IDs begin with ilbContextAction.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbContextActionCancel()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbContextActionCancel = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbContextActionCancel";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watGenericCancel watContextActionCancel";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbEditDevicesDescription, one of the three buttons with watGenericEdit. ilbEdit
        /// and ilbEditPage carry only that class, while this one adds watEditDevicesDescription.
        /// That makes it the only edit-styled button a stylesheet can single out by class.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbEditDevicesDescription()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbEditDevicesDescription = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbEditDevicesDescription";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watGenericEdit watEditDevicesDescription";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbDeleteDevices. Its ID differs from ilbContextActionDeleteDevices only by the
        /// missing ContextAction part, and its second class, watDeleteDevices, differs from
        /// watContextActionDeleteDevices in the same way. The handler and the stylesheets must keep
        /// the two buttons apart by those exact strings.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbDeleteDevices()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbDeleteDevices = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbDeleteDevices";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watGenericDelete watDeleteDevices";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbTakeSnapshot with the single class watTakeSnapshot. The tree builder puts
        /// blank lines before and after it, which separate it from the device buttons above and
        /// from ilbEditPageWhenAcquisitionRunning below.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbTakeSnapshot()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbTakeSnapshot = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbTakeSnapshot";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watTakeSnapshot";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbEditPageWhenAcquisitionRunning. Its class is watStopAcquisition rather than an
        /// edit class, so it does not pick up rules written for watGenericEdit, which style ilbEdit
        /// and ilbEditPage.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbEditPageWhenAcquisitionRunning()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbEditPageWhenAcquisitionRunning = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbEditPageWhenAcquisitionRunning";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watStopAcquisition";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbInterfaceAdd. Like most buttons here, its one class, watInterfaceAdd, is
        /// unique to it, so its look can change without touching any neighbour.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbInterfaceAdd()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbInterfaceAdd = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbInterfaceAdd";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watInterfaceAdd";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbDeviceAdd. The tree builder places it between ilbInterfaceAdd and
        /// ilbStartScanToApplyOfflineNetowork, with a blank line on each side.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbDeviceAdd()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbDeviceAdd = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbDeviceAdd";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watDeviceAdd";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbStartScanToApplyOfflineNetowork. Any code that looks this button up by ID must
        /// use the ID exactly as spelled here. Its class, watApplyOfflineNetwork, is spelled
        /// differently, so the ID string and the class string are not interchangeable.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbStartScanToApplyOfflineNetowork()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbStartScanToApplyOfflineNetowork = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbStartScanToApplyOfflineNetowork";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watApplyOfflineNetwork";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbExport, the first button after the literal holding an HTML comment. That
        /// comment is only text in the output and has no effect on whether this button or later
        /// ones are shown.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbExport()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbExport = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbExport";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watExport";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbSelectAll with class watSelectall, which has a lower-case a. HTML class
        /// matching is case-sensitive, so a rule written as watSelectAll would not style this
        /// button.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbSelectAll()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbSelectAll = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbSelectAll";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watSelectall";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbUnselectAll with class watUnselectall. Like ilbSelectAll, it starts hidden, so
        /// showing the pair takes two separate Visible assignments.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbUnselectAll()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbUnselectAll = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbUnselectAll";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watUnselectall";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbCopyFromDefault with class watCopyfromdefault, all lower case after the
        /// prefix. A rule spelled with the capitals used in the ID would not match it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbCopyFromDefault()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbCopyFromDefault = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbCopyFromDefault";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watCopyfromdefault";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbCopyFromDevice, which is added directly after ilbCopyFromDefault. The two
        /// classes differ only in their last word, default versus device.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbCopyFromDevice()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbCopyFromDevice = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbCopyFromDevice";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watCopyfromdevice";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbRead. Its class, watReadparams, has a word the ID lacks, so a search by ID and
        /// a search by class need different strings.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbRead()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbRead = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbRead";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watReadparams";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbWrite with class watWriteparams. It is added straight after ilbRead, so when
        /// both are shown, ilbRead renders first.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbWrite()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbWrite = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbWrite";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watWriteparams";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbSaveData with class watSavedata. Despite the similar wording, it shares no
        /// class with ilbSave, whose class is watGenericSave, so styling one leaves the other
        /// unchanged.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbSaveData()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbSaveData = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbSaveData";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watSavedata";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbLoadData with class watLoaddata. The tree builder adds it right after
        /// ilbSaveData.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbLoadData()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbLoadData = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbLoadData";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watLoaddata";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbDataSheet with class watDatasheet. The class has a lower-case s where the ID
        /// has a capital S, and each must be kept as written wherever it is referred to.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbDataSheet()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbDataSheet = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbDataSheet";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watDatasheet";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbDelete with watGenericDelete alone, the same single class as
        /// ilbContextActionDeleteTemplate. Unlike that button, this one starts hidden.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbDelete()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbDelete = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbDelete";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watGenericDelete";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbEdit with watGenericEdit alone. ilbEditPage carries exactly the same class, so
        /// only the ID separates the two, both in a stylesheet and in the click handler.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbEdit()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbEdit = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbEdit";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watGenericEdit";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbEditPage, which the tree builder adds right after ilbEdit. Because both render
        /// with identical classes, a stylesheet can style this one alone only through its ID.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbEditPage()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbEditPage = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbEditPage";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watGenericEdit";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbOpenLayoutDesigner with class watOpenLayoutDesigner, which no other button
        /// here uses. Like the rest, it reports clicks through the shared handler.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbOpenLayoutDesigner()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbOpenLayoutDesigner = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbOpenLayoutDesigner";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watOpenLayoutDesigner";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbDuplicate with watGenericDuplicate. No other button uses that class, even
        /// though the class name follows the same generic pattern as the save, delete, edit and
        /// cancel classes.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbDuplicate()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbDuplicate = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbDuplicate";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watGenericDuplicate";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbSave, whose only class is watGenericSave, the class it shares with three
        /// ilbContextAction buttons. It has no second class, so a rule meant for this button alone
        /// must use its ID.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbSave()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbSave = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbSave";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watGenericSave";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbCancel, which the tree builder adds just after ilbSave. Its class,
        /// watGenericCancel, is also on ilbContextActionCancel.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbCancel()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbCancel = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbCancel";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watGenericCancel";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbGridSave with class watGridSave, which is separate from ilbSave's class. The
        /// tree builder puts it after the blank line that follows ilbCancel.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbGridSave()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbGridSave = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbGridSave";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watGridSave";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbGridCancel with class watGridCancel. It renders right after ilbGridSave, and
        /// neither shares a class with ilbCancel or ilbSave.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbGridCancel()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbGridCancel = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbGridCancel";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watGridCancel";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbGridApplyTemplate. Its class, watTemplateApply, reverses the word order of the
        /// ID, so a search for this button's styling must use that exact string.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbGridApplyTemplate()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbGridApplyTemplate = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbGridApplyTemplate";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watTemplateApply";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbPrint with class watPrint. It starts hidden like its neighbours and reports
        /// clicks through the shared handler.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbPrint()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbPrint = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbPrint";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watPrint";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbProfile with class watProfile. The field ilbProfile is this button; it is a
        /// different member from the Profile property near the end of this class, which returns the
        /// request's profile.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbProfile()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbProfile = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbProfile";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watProfile";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbApplySnapshot with class watApplySnapshot. ilbApplyControllerTemplate carries
        /// the same class, so the two look alike unless they are told apart by ID.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbApplySnapshot()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbApplySnapshot = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbApplySnapshot";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watApplySnapshot";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbFilterPreview with class watGenericPreview, which no other button here uses.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbFilterPreview()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbFilterPreview = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbFilterPreview";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watGenericPreview";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbApplyControllerTemplate. Its class is watApplySnapshot, the same as
        /// ilbApplySnapshot's, so a stylesheet change for either button affects both.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbApplyControllerTemplate()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbApplyControllerTemplate = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbApplyControllerTemplate";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watApplySnapshot";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Builds ilbRestartAcquisition, the last button added, with class watStartAcquisition.
        /// Only the literal that closes the cell and the table follows it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbRestartAcquisition()
        {
            Dalvato.Go.Presentation.Web.UC.LinkButton __ctrl;
            __ctrl = new Dalvato.Go.Presentation.Web.UC.LinkButton();

            this.ilbRestartAcquisition = __ctrl;

            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ilbRestartAcquisition";
            __ctrl.Visible = false;
            __ctrl.CssClass = "watStartAcquisition";
            __ctrl.Click -= new System.EventHandler(this.ilbButton_LinkButtonClick);
            __ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);

            return __ctrl;
        }

        /// <summary>
        /// Fills the given control with 85 children in rendering order. The odd-numbered locals are
        /// literal markup and whitespace, and the even-numbered ones are the buttons from the
        /// builders above. All children are created first and then added in one block at the end,
        /// so a button's place on the page comes from the order of the AddParsedSubObject calls,
        /// not from the order it was built.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.settings_networks_offline_uctoolbar_ascx @__ctrl)
        {
            // With view state off for this control and its children, values such as Visible that
            // are set during a request are not carried to the next postback through view state.
            // Code that shows buttons has to set them again on each request.
            @__ctrl.EnableViewState = false;

            global::System.Web.UI.LiteralControl @__ctrl1;
            @__ctrl1 = new global::System.Web.UI.LiteralControl();
            // Opens a one-row table with three cells. Every button lands in the middle cell, which
            // has class dosome and stays open until the closing markup in __ctrl85.
            @__ctrl1.Text = "\r\n\r\n<table>\r\n    <tr>\r\n        <td class=\"goprev\">\r\n        </td>\r\n        <td class=\"dosome\">\r\n        \r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl2;
            @__ctrl2 = @__BuildControlilbGridExpandAll();

            global::System.Web.UI.LiteralControl @__ctrl3;
            @__ctrl3 = new global::System.Web.UI.LiteralControl();
            // Whitespace literals like this one render even when the buttons on both sides are
            // hidden. They add only blank text between anchors, never tags of their own.
            @__ctrl3.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl4;
            @__ctrl4 = @__BuildControlilbGridCollapseAll();

            global::System.Web.UI.LiteralControl @__ctrl5;
            @__ctrl5 = new global::System.Web.UI.LiteralControl();
            @__ctrl5.Text = "\r\n\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl6;
            @__ctrl6 = @__BuildControlilbGridReset();

            global::System.Web.UI.LiteralControl @__ctrl7;
            @__ctrl7 = new global::System.Web.UI.LiteralControl();
            @__ctrl7.Text = "\r\n             \r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl8;
            @__ctrl8 = @__BuildControlilbContextActionApplyTemplateToDevices();

            global::System.Web.UI.LiteralControl @__ctrl9;
            @__ctrl9 = new global::System.Web.UI.LiteralControl();
            @__ctrl9.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl10;
            @__ctrl10 = @__BuildControlilbContextActionDeleteTemplate();

            global::System.Web.UI.LiteralControl @__ctrl11;
            @__ctrl11 = new global::System.Web.UI.LiteralControl();
            @__ctrl11.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl12;
            @__ctrl12 = @__BuildControlilbContextActionSaveDevicesDescription();

            global::System.Web.UI.LiteralControl @__ctrl13;
            @__ctrl13 = new global::System.Web.UI.LiteralControl();
            @__ctrl13.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl14;
            @__ctrl14 = @__BuildControlilbContextActionCopyDevice();

            global::System.Web.UI.LiteralControl @__ctrl15;
            @__ctrl15 = new global::System.Web.UI.LiteralControl();
            @__ctrl15.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl16;
            @__ctrl16 = @__BuildControlilbContextActionDeleteDevices();

            global::System.Web.UI.LiteralControl @__ctrl17;
            @__ctrl17 = new global::System.Web.UI.LiteralControl();
            @__ctrl17.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl18;
            @__ctrl18 = @__BuildControlilbContextActionCancel();

            global::System.Web.UI.LiteralControl @__ctrl19;
            @__ctrl19 = new global::System.Web.UI.LiteralControl();
            @__ctrl19.Text = "\r\n\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl20;
            @__ctrl20 = @__BuildControlilbEditDevicesDescription();

            global::System.Web.UI.LiteralControl @__ctrl21;
            @__ctrl21 = new global::System.Web.UI.LiteralControl();
            @__ctrl21.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl22;
            @__ctrl22 = @__BuildControlilbDeleteDevices();

            global::System.Web.UI.LiteralControl @__ctrl23;
            @__ctrl23 = new global::System.Web.UI.LiteralControl();
            @__ctrl23.Text = "\r\n            \r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl24;
            @__ctrl24 = @__BuildControlilbTakeSnapshot();

            global::System.Web.UI.LiteralControl @__ctrl25;
            @__ctrl25 = new global::System.Web.UI.LiteralControl();
            @__ctrl25.Text = "\r\n\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl26;
            @__ctrl26 = @__BuildControlilbEditPageWhenAcquisitionRunning();

            global::System.Web.UI.LiteralControl @__ctrl27;
            @__ctrl27 = new global::System.Web.UI.LiteralControl();
            @__ctrl27.Text = "\r\n              \r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl28;
            @__ctrl28 = @__BuildControlilbInterfaceAdd();

            global::System.Web.UI.LiteralControl @__ctrl29;
            @__ctrl29 = new global::System.Web.UI.LiteralControl();
            @__ctrl29.Text = "\r\n\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl30;
            @__ctrl30 = @__BuildControlilbDeviceAdd();

            global::System.Web.UI.LiteralControl @__ctrl31;
            @__ctrl31 = new global::System.Web.UI.LiteralControl();
            @__ctrl31.Text = "\r\n\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl32;
            @__ctrl32 = @__BuildControlilbStartScanToApplyOfflineNetowork();

            global::System.Web.UI.LiteralControl @__ctrl33;
            @__ctrl33 = new global::System.Web.UI.LiteralControl();
            // This literal sends an HTML comment to the browser just before ilbExport. As literal
            // text it reaches the client and is not removed on the server.
            @__ctrl33.Text = "\r\n\r\n\r\n            <!-- not used -->\r\n\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl34;
            @__ctrl34 = @__BuildControlilbExport();

            global::System.Web.UI.LiteralControl @__ctrl35;
            @__ctrl35 = new global::System.Web.UI.LiteralControl();
            @__ctrl35.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl36;
            @__ctrl36 = @__BuildControlilbSelectAll();

            global::System.Web.UI.LiteralControl @__ctrl37;
            @__ctrl37 = new global::System.Web.UI.LiteralControl();
            @__ctrl37.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl38;
            @__ctrl38 = @__BuildControlilbUnselectAll();

            global::System.Web.UI.LiteralControl @__ctrl39;
            @__ctrl39 = new global::System.Web.UI.LiteralControl();
            @__ctrl39.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl40;
            @__ctrl40 = @__BuildControlilbCopyFromDefault();

            global::System.Web.UI.LiteralControl @__ctrl41;
            @__ctrl41 = new global::System.Web.UI.LiteralControl();
            @__ctrl41.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl42;
            @__ctrl42 = @__BuildControlilbCopyFromDevice();

            global::System.Web.UI.LiteralControl @__ctrl43;
            @__ctrl43 = new global::System.Web.UI.LiteralControl();
            @__ctrl43.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl44;
            @__ctrl44 = @__BuildControlilbRead();

            global::System.Web.UI.LiteralControl @__ctrl45;
            @__ctrl45 = new global::System.Web.UI.LiteralControl();
            @__ctrl45.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl46;
            @__ctrl46 = @__BuildControlilbWrite();

            global::System.Web.UI.LiteralControl @__ctrl47;
            @__ctrl47 = new global::System.Web.UI.LiteralControl();
            @__ctrl47.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl48;
            @__ctrl48 = @__BuildControlilbSaveData();

            global::System.Web.UI.LiteralControl @__ctrl49;
            @__ctrl49 = new global::System.Web.UI.LiteralControl();
            @__ctrl49.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl50;
            @__ctrl50 = @__BuildControlilbLoadData();

            global::System.Web.UI.LiteralControl @__ctrl51;
            @__ctrl51 = new global::System.Web.UI.LiteralControl();
            @__ctrl51.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl52;
            @__ctrl52 = @__BuildControlilbDataSheet();

            global::System.Web.UI.LiteralControl @__ctrl53;
            @__ctrl53 = new global::System.Web.UI.LiteralControl();
            @__ctrl53.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl54;
            @__ctrl54 = @__BuildControlilbDelete();

            global::System.Web.UI.LiteralControl @__ctrl55;
            @__ctrl55 = new global::System.Web.UI.LiteralControl();
            @__ctrl55.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl56;
            @__ctrl56 = @__BuildControlilbEdit();

            global::System.Web.UI.LiteralControl @__ctrl57;
            @__ctrl57 = new global::System.Web.UI.LiteralControl();
            @__ctrl57.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl58;
            @__ctrl58 = @__BuildControlilbEditPage();

            global::System.Web.UI.LiteralControl @__ctrl59;
            @__ctrl59 = new global::System.Web.UI.LiteralControl();
            @__ctrl59.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl60;
            @__ctrl60 = @__BuildControlilbOpenLayoutDesigner();

            global::System.Web.UI.LiteralControl @__ctrl61;
            @__ctrl61 = new global::System.Web.UI.LiteralControl();
            @__ctrl61.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl62;
            @__ctrl62 = @__BuildControlilbDuplicate();

            global::System.Web.UI.LiteralControl @__ctrl63;
            @__ctrl63 = new global::System.Web.UI.LiteralControl();
            @__ctrl63.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl64;
            @__ctrl64 = @__BuildControlilbSave();

            global::System.Web.UI.LiteralControl @__ctrl65;
            @__ctrl65 = new global::System.Web.UI.LiteralControl();
            @__ctrl65.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl66;
            @__ctrl66 = @__BuildControlilbCancel();

            global::System.Web.UI.LiteralControl @__ctrl67;
            @__ctrl67 = new global::System.Web.UI.LiteralControl();
            @__ctrl67.Text = "\r\n           \r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl68;
            @__ctrl68 = @__BuildControlilbGridSave();

            global::System.Web.UI.LiteralControl @__ctrl69;
            @__ctrl69 = new global::System.Web.UI.LiteralControl();
            @__ctrl69.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl70;
            @__ctrl70 = @__BuildControlilbGridCancel();

            global::System.Web.UI.LiteralControl @__ctrl71;
            @__ctrl71 = new global::System.Web.UI.LiteralControl();
            @__ctrl71.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl72;
            @__ctrl72 = @__BuildControlilbGridApplyTemplate();

            global::System.Web.UI.LiteralControl @__ctrl73;
            @__ctrl73 = new global::System.Web.UI.LiteralControl();
            @__ctrl73.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl74;
            @__ctrl74 = @__BuildControlilbPrint();

            global::System.Web.UI.LiteralControl @__ctrl75;
            @__ctrl75 = new global::System.Web.UI.LiteralControl();
            @__ctrl75.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl76;
            @__ctrl76 = @__BuildControlilbProfile();

            global::System.Web.UI.LiteralControl @__ctrl77;
            @__ctrl77 = new global::System.Web.UI.LiteralControl();
            @__ctrl77.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl78;
            @__ctrl78 = @__BuildControlilbApplySnapshot();

            global::System.Web.UI.LiteralControl @__ctrl79;
            @__ctrl79 = new global::System.Web.UI.LiteralControl();
            @__ctrl79.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl80;
            @__ctrl80 = @__BuildControlilbFilterPreview();

            global::System.Web.UI.LiteralControl @__ctrl81;
            @__ctrl81 = new global::System.Web.UI.LiteralControl();
            @__ctrl81.Text = "\r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl82;
            @__ctrl82 = @__BuildControlilbApplyControllerTemplate();

            global::System.Web.UI.LiteralControl @__ctrl83;
            @__ctrl83 = new global::System.Web.UI.LiteralControl();
            @__ctrl83.Text = "\r\n            \r\n            ";

            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl84;
            @__ctrl84 = @__BuildControlilbRestartAcquisition();

            global::System.Web.UI.LiteralControl @__ctrl85;
            @__ctrl85 = new global::System.Web.UI.LiteralControl();
            // Closes the dosome cell, adds an empty cell with class gonext, and ends the row and
            // the table opened in __ctrl1.
            @__ctrl85.Text = "\r\n        </td>\r\n        <td class=\"gonext\">\r\n            \r\n        </td>\r\n    </tr>\r\n</table>";
            // Adds the children in order from 1 to 85, each exactly once. A new button must be
            // inserted between __ctrl1 and __ctrl85 in this sequence to end up inside the middle
            // cell.
            @__ctrl.AddParsedSubObject(@__ctrl1);
            @__ctrl.AddParsedSubObject(@__ctrl2);
            @__ctrl.AddParsedSubObject(@__ctrl3);
            @__ctrl.AddParsedSubObject(@__ctrl4);
            @__ctrl.AddParsedSubObject(@__ctrl5);
            @__ctrl.AddParsedSubObject(@__ctrl6);
            @__ctrl.AddParsedSubObject(@__ctrl7);
            @__ctrl.AddParsedSubObject(@__ctrl8);
            @__ctrl.AddParsedSubObject(@__ctrl9);
            @__ctrl.AddParsedSubObject(@__ctrl10);
            @__ctrl.AddParsedSubObject(@__ctrl11);
            @__ctrl.AddParsedSubObject(@__ctrl12);
            @__ctrl.AddParsedSubObject(@__ctrl13);
            @__ctrl.AddParsedSubObject(@__ctrl14);
            @__ctrl.AddParsedSubObject(@__ctrl15);
            @__ctrl.AddParsedSubObject(@__ctrl16);
            @__ctrl.AddParsedSubObject(@__ctrl17);
            @__ctrl.AddParsedSubObject(@__ctrl18);
            @__ctrl.AddParsedSubObject(@__ctrl19);
            @__ctrl.AddParsedSubObject(@__ctrl20);
            @__ctrl.AddParsedSubObject(@__ctrl21);
            @__ctrl.AddParsedSubObject(@__ctrl22);
            @__ctrl.AddParsedSubObject(@__ctrl23);
            @__ctrl.AddParsedSubObject(@__ctrl24);
            @__ctrl.AddParsedSubObject(@__ctrl25);
            @__ctrl.AddParsedSubObject(@__ctrl26);
            @__ctrl.AddParsedSubObject(@__ctrl27);
            @__ctrl.AddParsedSubObject(@__ctrl28);
            @__ctrl.AddParsedSubObject(@__ctrl29);
            @__ctrl.AddParsedSubObject(@__ctrl30);
            @__ctrl.AddParsedSubObject(@__ctrl31);
            @__ctrl.AddParsedSubObject(@__ctrl32);
            @__ctrl.AddParsedSubObject(@__ctrl33);
            @__ctrl.AddParsedSubObject(@__ctrl34);
            @__ctrl.AddParsedSubObject(@__ctrl35);
            @__ctrl.AddParsedSubObject(@__ctrl36);
            @__ctrl.AddParsedSubObject(@__ctrl37);
            @__ctrl.AddParsedSubObject(@__ctrl38);
            @__ctrl.AddParsedSubObject(@__ctrl39);
            @__ctrl.AddParsedSubObject(@__ctrl40);
            @__ctrl.AddParsedSubObject(@__ctrl41);
            @__ctrl.AddParsedSubObject(@__ctrl42);
            @__ctrl.AddParsedSubObject(@__ctrl43);
            @__ctrl.AddParsedSubObject(@__ctrl44);
            @__ctrl.AddParsedSubObject(@__ctrl45);
            @__ctrl.AddParsedSubObject(@__ctrl46);
            @__ctrl.AddParsedSubObject(@__ctrl47);
            @__ctrl.AddParsedSubObject(@__ctrl48);
            @__ctrl.AddParsedSubObject(@__ctrl49);
            @__ctrl.AddParsedSubObject(@__ctrl50);
            @__ctrl.AddParsedSubObject(@__ctrl51);
            @__ctrl.AddParsedSubObject(@__ctrl52);
            @__ctrl.AddParsedSubObject(@__ctrl53);
            @__ctrl.AddParsedSubObject(@__ctrl54);
            @__ctrl.AddParsedSubObject(@__ctrl55);
            @__ctrl.AddParsedSubObject(@__ctrl56);
            @__ctrl.AddParsedSubObject(@__ctrl57);
            @__ctrl.AddParsedSubObject(@__ctrl58);
            @__ctrl.AddParsedSubObject(@__ctrl59);
            @__ctrl.AddParsedSubObject(@__ctrl60);
            @__ctrl.AddParsedSubObject(@__ctrl61);
            @__ctrl.AddParsedSubObject(@__ctrl62);
            @__ctrl.AddParsedSubObject(@__ctrl63);
            @__ctrl.AddParsedSubObject(@__ctrl64);
            @__ctrl.AddParsedSubObject(@__ctrl65);
            @__ctrl.AddParsedSubObject(@__ctrl66);
            @__ctrl.AddParsedSubObject(@__ctrl67);
            @__ctrl.AddParsedSubObject(@__ctrl68);
            @__ctrl.AddParsedSubObject(@__ctrl69);
            @__ctrl.AddParsedSubObject(@__ctrl70);
            @__ctrl.AddParsedSubObject(@__ctrl71);
            @__ctrl.AddParsedSubObject(@__ctrl72);
            @__ctrl.AddParsedSubObject(@__ctrl73);
            @__ctrl.AddParsedSubObject(@__ctrl74);
            @__ctrl.AddParsedSubObject(@__ctrl75);
            @__ctrl.AddParsedSubObject(@__ctrl76);
            @__ctrl.AddParsedSubObject(@__ctrl77);
            @__ctrl.AddParsedSubObject(@__ctrl78);
            @__ctrl.AddParsedSubObject(@__ctrl79);
            @__ctrl.AddParsedSubObject(@__ctrl80);
            @__ctrl.AddParsedSubObject(@__ctrl81);
            @__ctrl.AddParsedSubObject(@__ctrl82);
            @__ctrl.AddParsedSubObject(@__ctrl83);
            @__ctrl.AddParsedSubObject(@__ctrl84);
            @__ctrl.AddParsedSubObject(@__ctrl85);
        }

        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize()
        {
            // Runs the base initialization before building the tree, so the control is set up
            // before its children are added.
            base.FrameworkInitialize();
            // Passes this instance as the parent, so the builders' fields and the Controls
            // collection both refer to the same object.
            @__BuildControlTree(this);
        }

        /// <summary>
        /// Static, so the flag is shared by every instance in the application domain rather than
        /// kept per control.
        /// </summary>
        private static bool @__initialized;

        [global::System.Diagnostics.DebuggerNonUserCode()]
        public settings_networks_offline_uctoolbar_ascx()
        {
            // Ties this instance to its markup file under ~/Settings. ASP.NET uses this path to
            // resolve the control's template directory and any relative URLs.
            AppRelativeVirtualPath = "~/Settings/Networks_Offline_UcToolbar.ascx";
            // Only the first construction in the application domain finds the flag false and sets
            // it.
            if ((@__initialized == false))
            {
                @__initialized = true;
            }
        }

        /// <summary>
        /// Exposes the current request's profile typed as DefaultProfile.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                // Uses a direct cast, so a profile object of another type throws
                // InvalidCastException, while a null profile comes back as null.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        /// <summary>
        /// Exposes the current application object as the application's global_asax type.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                // Uses a direct cast of Context.ApplicationInstance, so it throws
                // InvalidCastException if the running application object is not a global_asax.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
    }
}
