/*
 * Builds a toolbar user control that renders one HTML table whose middle cell holds a row of
 * custom LinkButtons. Each button is made by its own builder method and stored in a member reached
 * through the base class Networks_Physical_UcToolbar. FrameworkInitialize calls
 * __BuildControlTree, which calls every builder in a fixed order and interleaves LiteralControls
 * carrying the table markup and whitespace, so call order is also render order. Almost every
 * button starts hidden and sends its Click to the one shared handler ilbButton_LinkButtonClick.
 * This class never shows a button itself and never inspects which button was clicked.
 */
namespace ASP {

    /// <summary>
    /// Concrete control class for ~/Settings/Networks_Physical_UcToolbar.ascx. It adds the
    /// child-control tree and two typed accessors. The button members it assigns and the
    /// ilbButton_LinkButtonClick handler it subscribes are not declared here, and the class is not
    /// partial, so both come from the base class chain.
    /// </summary>
    public class settings_networks_physical_uctoolbar_ascx : Dalvato.Go.Presentation.Web.Settings.Networks_Physical_UcToolbar {
        
        private static bool @__initialized;
        
        /// <summary>
        /// Stores the markup's app-relative path on every new instance; TemplateControl uses this
        /// path as the base when resolving relative URLs inside the control.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public settings_networks_physical_uctoolbar_ascx() {
            this.AppRelativeVirtualPath = "~/Settings/Networks_Physical_UcToolbar.ascx";
            if ((global::ASP.settings_networks_physical_uctoolbar_ascx.@__initialized == false)) {
                global::ASP.settings_networks_physical_uctoolbar_ascx.@__initialized = true;
            }
        }

        /// <summary>
        /// Typed view of the current request's profile. A null Context.Profile gives null, but a
        /// profile of any other type makes the cast throw InvalidCastException rather than return
        /// null.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed view of the running application object as the site's global_asax class; as with
        /// Profile, a value of another type throws on the cast instead of yielding null.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Creates the expand-all grid button, hides it and wires it to the shared click handler.
        /// Every builder below follows this same five-step pattern, differing only in member, ID,
        /// visibility and CSS class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbGridExpandAll() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            // Assigning the member before returning is what makes ilbGridExpandAll non-null for
            // base-class code once FrameworkInitialize has run; the same assignment repeats in
            // each builder.
            this.ilbGridExpandAll = @__ctrl;
            // Applies the page's style-sheet theme skin first. Properties set after this call,
            // such as CssClass, override the skin's values, so moving it later would let the skin
            // overwrite them.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            // The server ID must be unique among this control's children. UserControl is a naming
            // container, so under the default client-ID mode the rendered id also carries the user
            // control's own ID as a prefix.
            @__ctrl.ID = "ilbGridExpandAll";
            // A control with Visible false renders no markup at all, so the button stays absent
            // from the page until other code sets Visible to true.
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watGridExpandAll";
            // Many buttons subscribe this same handler, so the handler itself has to tell them
            // apart, for example through its sender argument or the clicked control's ID.
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Counterpart of ilbGridExpandAll with the same hidden start and shared handler. Only the
        /// ID and the watGridCollapseAll class differ, so any per-button behaviour has to key on
        /// one of those.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbGridCollapseAll() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbGridCollapseAll = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbGridCollapseAll";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watGridCollapseAll";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Grid reset button. Its class is watGridClearFilter, a name that does not mirror its ID,
        /// so styles for this button are found under that class rather than under "GridReset".
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbGridReset() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbGridReset = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbGridReset";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watGridClearFilter";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Context-action button whose CssClass holds two space-separated classes: the shared
        /// watGenericSave look plus a class unique to this button. A selector on watGenericSave
        /// also matches ilbContextActionSaveDevicesDescription, ilbContextActionCopyDevice and
        /// ilbSave.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbContextActionApplyTemplateToDevices() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbContextActionApplyTemplateToDevices = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbContextActionApplyTemplateToDevices";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watGenericSave watContextActionApplyTemplateToDevices";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Unlike the neighbouring builders, this one never sets Visible, so the button keeps the
        /// LinkButton's initial Visible value instead of being forced hidden. It shares the single
        /// class watGenericDelete with ilbDelete, so only the ID distinguishes the two.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbContextActionDeleteTemplate() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbContextActionDeleteTemplate = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbContextActionDeleteTemplate";
            @__ctrl.CssClass = "watGenericDelete";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Save-styled context action. Its second class, watContextActionSaveDevicesDescription, is
        /// the only class that belongs to this button alone.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbContextActionSaveDevicesDescription() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbContextActionSaveDevicesDescription = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbContextActionSaveDevicesDescription";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watGenericSave watContextActionSaveDevicesDescription";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Another watGenericSave-styled context action with its own second class. It starts hidden
        /// and posts back through the shared handler like the others in its group.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbContextActionCopyDevice() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbContextActionCopyDevice = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbContextActionCopyDevice";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watGenericSave watContextActionCopyDevice";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Context-action cancel button. It shares watGenericCancel with ilbCancel further down and
        /// adds watContextActionCancel, so the two can be styled apart by class.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbContextActionCancel() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbContextActionCancel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbContextActionCancel";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watGenericCancel watContextActionCancel";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Edit-styled button combining watGenericEdit with watEditDevicesDescription. It is placed
        /// right after the context-action group in the tree, and that call position fixes where it
        /// renders in the row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbEditDevicesDescription() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbEditDevicesDescription = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbEditDevicesDescription";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watGenericEdit watEditDevicesDescription";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Snapshot button with a single class of its own; it starts hidden and uses the shared
        /// click handler.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbTakeSnapshot() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbTakeSnapshot = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbTakeSnapshot";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watTakeSnapshot";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// The ID and the class name point at different wording here. Code that looks this button
        /// up must use the ID ilbEditPageWhenAcquisitionRunning, while its styling follows
        /// watStopAcquisition.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbEditPageWhenAcquisitionRunning() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbEditPageWhenAcquisitionRunning = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbEditPageWhenAcquisitionRunning";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watStopAcquisition";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Hidden button whose two classes are watSavedata, which ilbSaveData also uses, and
        /// watTemplateImportExport. A selector on watSavedata therefore matches both buttons.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbTemplateImportExport() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbTemplateImportExport = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbTemplateImportExport";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watSavedata watTemplateImportExport";
            return @__ctrl;
        }
        
        /// <summary>
        /// Export button with class watExport; it starts hidden and posts back through the shared
        /// handler.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbExport() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbExport = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbExport";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watExport";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Select-all button. Its class spells "all" in lower case, watSelectall, and because CSS
        /// class names are case-sensitive, stylesheet selectors must match that exact spelling.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbSelectAll() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbSelectAll = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbSelectAll";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watSelectall";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Partner of ilbSelectAll, built right after it so the two render side by side. It uses
        /// the same lower-case spelling in watUnselectall.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbUnselectAll() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbUnselectAll = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbUnselectAll";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watUnselectall";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Copy-from-default button with class watCopyfromdefault, again all lower case after the
        /// prefix.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbCopyFromDefault() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbCopyFromDefault = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbCopyFromDefault";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watCopyfromdefault";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Copy-from-device button, built immediately after ilbCopyFromDefault so the two copy
        /// actions sit next to each other in the rendered row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbCopyFromDevice() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbCopyFromDevice = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbCopyFromDevice";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watCopyfromdevice";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Read button. Its class watReadparams does not follow the ID wording, so style lookups
        /// use the class while code lookups use ilbRead.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbRead() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbRead = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbRead";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watReadparams";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Write button paired with ilbRead, with class watWriteparams; it is placed directly after
        /// Read in the tree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbWrite() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbWrite = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbWrite";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watWriteparams";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Save-data button. Its single class watSavedata is also the first class of
        /// ilbTemplateImportExport, so styles written for one apply to both.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbSaveData() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbSaveData = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbSaveData";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watSavedata";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Load-data button with class watLoaddata; it starts hidden and uses the shared handler.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbLoadData() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbLoadData = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbLoadData";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watLoaddata";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Data-sheet button with class watDatasheet; hidden until shown and wired to the shared
        /// handler.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbDataSheet() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbDataSheet = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbDataSheet";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watDatasheet";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Generic add button. Its only class is the generic watGenericAdd, so nothing but the ID
        /// marks it as this particular button.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbAdd() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbAdd = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbAdd";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watGenericAdd";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Generic delete button sharing watGenericDelete with ilbContextActionDeleteTemplate.
        /// Unlike that one, it does set Visible to false.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbDelete() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbDelete = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbDelete";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watGenericDelete";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Generic edit button. Its single class watGenericEdit is shared with ilbEditPage, so only
        /// the ID tells these two apart.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbEdit() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbEdit = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbEdit";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watGenericEdit";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Second watGenericEdit button, built right after ilbEdit. Code must distinguish it by the
        /// ID ilbEditPage.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbEditPage() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbEditPage = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbEditPage";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watGenericEdit";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Layout-designer button with its own class watOpenLayoutDesigner; it starts hidden and
        /// routes to the shared handler.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbOpenLayoutDesigner() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbOpenLayoutDesigner = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbOpenLayoutDesigner";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watOpenLayoutDesigner";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Duplicate button using the generic class watGenericDuplicate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbDuplicate() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbDuplicate = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbDuplicate";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watGenericDuplicate";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Plain save button. Its single class watGenericSave is also carried by three
        /// context-action buttons above, so a selector on that class alone matches all four.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbSave() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbSave = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbSave";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watGenericSave";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Plain cancel button using watGenericCancel, which it shares with ilbContextActionCancel.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbCancel() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbCancel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbCancel";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watGenericCancel";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Grid-level save with class watGridSave, kept separate from the generic watGenericSave
        /// group so grid and page saves can be styled differently.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbGridSave() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbGridSave = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbGridSave";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watGridSave";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Grid-level cancel with class watGridCancel, built directly after ilbGridSave.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbGridCancel() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbGridCancel = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbGridCancel";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watGridCancel";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Apply-template grid button. Its class watTemplateApply reverses the ID's word order,
        /// which matters when searching stylesheets for it.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbGridApplyTemplate() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbGridApplyTemplate = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbGridApplyTemplate";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watTemplateApply";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Manage-templates grid button with class watTemplateManage, built right after
        /// ilbGridApplyTemplate.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbGridManageTemplates() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbGridManageTemplates = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbGridManageTemplates";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watTemplateManage";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Print button with class watPrint; it starts hidden and uses the shared handler.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbPrint() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbPrint = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbPrint";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watPrint";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Toolbar button named ilbProfile. It is a separate member from the Profile property
        /// above, which reads the request profile, and the two share nothing.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbProfile() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbProfile = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbProfile";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watProfile";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Apply-snapshot button with class watApplySnapshot, which ilbApplyControllerTemplate also
        /// uses.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbApplySnapshot() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbApplySnapshot = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbApplySnapshot";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watApplySnapshot";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Filter-preview button with the generic class watGenericPreview.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbFilterPreview() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbFilterPreview = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbFilterPreview";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watGenericPreview";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Apply-controller-template button. It reuses the class watApplySnapshot, so it looks like
        /// ilbApplySnapshot and only the ID separates them.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbApplyControllerTemplate() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbApplyControllerTemplate = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbApplyControllerTemplate";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watApplySnapshot";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Restart-acquisition button. Its class watStartAcquisition mirrors the watStopAcquisition
        /// class on ilbEditPageWhenAcquisitionRunning. It is the last button in the tree, so it
        /// renders rightmost.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::Dalvato.Go.Presentation.Web.UC.LinkButton __BuildControlilbRestartAcquisition() {
            global::Dalvato.Go.Presentation.Web.UC.LinkButton @__ctrl;
            @__ctrl = new global::Dalvato.Go.Presentation.Web.UC.LinkButton();
            this.ilbRestartAcquisition = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ilbRestartAcquisition";
            @__ctrl.Visible = false;
            @__ctrl.CssClass = "watStartAcquisition";
            @__ctrl.Click += new System.EventHandler(this.ilbButton_LinkButtonClick);
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills this control with its children in one fixed sequence: a literal that opens the
        /// table and first cells, then each builder's button separated by whitespace literals, then
        /// a literal that closes the table. Children are appended in call order and render in that
        /// order. A new button therefore goes in as a builder call between two literals, and the
        /// literals must keep the table's open and close tags balanced.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void __BuildControlTree(global::ASP.settings_networks_physical_uctoolbar_ascx __ctrl) {
            // View state stays on for the toolbar, so changes made after tracking starts, such as
            // showing a button, can round-trip across postbacks.
            __ctrl.EnableViewState = true;
            // AddParsedSubObject is reached through IParserAccessor because Control implements it
            // explicitly. For a Control argument, it appends the object to this control's Controls
            // collection.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // Opening markup: leading blank lines, the table and its row, an empty goprev cell,
            // and the start of the dosome cell that holds every button that follows.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\r\n<table>\r\n    <tr>\r\n        <td class=\"goprev\">\r\n        </td>\r\n        <" +
                    "td class=\"dosome\">\r\n        \r\n            "));
            // The three grid controls for expand, collapse and reset come first, so they render
            // leftmost in the dosome cell.
            @__parser.AddParsedSubObject(this.__BuildControlilbGridExpandAll());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbGridCollapseAll());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbGridReset());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n          \r\n            "));
            // Context-action group: apply template, delete template, save description, copy device
            // and cancel, in that rendered order.
            @__parser.AddParsedSubObject(this.__BuildControlilbContextActionApplyTemplateToDevices());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbContextActionDeleteTemplate());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbContextActionSaveDevicesDescription());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbContextActionCopyDevice());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbContextActionCancel());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbEditDevicesDescription());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            \r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbTakeSnapshot());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbEditPageWhenAcquisitionRunning());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\r\n            <!-- not used -->\r\n\r\n           "));
            @__parser.AddParsedSubObject(this.__BuildControlilbTemplateImportExport());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n            "));
            // The general actions, from export through restart acquisition, follow here, one
            // button per call with a whitespace literal between each pair.
            @__parser.AddParsedSubObject(this.__BuildControlilbExport());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbSelectAll());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbUnselectAll());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbCopyFromDefault());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbCopyFromDevice());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbRead());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbWrite());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbSaveData());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbLoadData());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbDataSheet());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbAdd());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbDelete());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbEdit());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbEditPage());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbOpenLayoutDesigner());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbDuplicate());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbSave());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbCancel());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n           \r\n            "));
            // Grid save and cancel sit after the plain save and cancel buttons, followed by the
            // template, print and profile buttons.
            @__parser.AddParsedSubObject(this.__BuildControlilbGridSave());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbGridCancel());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbGridApplyTemplate());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbGridManageTemplates());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbPrint());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbProfile());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbApplySnapshot());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbFilterPreview());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbApplyControllerTemplate());
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            \r\n            "));
            @__parser.AddParsedSubObject(this.__BuildControlilbRestartAcquisition());
            // Closing markup ends the dosome cell, adds a gonext cell containing only whitespace,
            // and closes the row and the table. No controls are placed in the goprev or gonext
            // cells.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </td>\r\n        <td class=\"gonext\">\r\n            \r\n        </t" +
                    "d>\r\n    </tr>\r\n</table>"));
        }
        
        /// <summary>
        /// Runs while the control is being initialized, before its Init event. Building the tree
        /// here means the buttons and their Click subscriptions already exist when view state is
        /// loaded and postback events are raised, and a click on any button depends on that. The
        /// base call runs first so its set-up happens before children are added.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.__BuildControlTree(this);
        }
    }
}
