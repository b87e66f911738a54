/*
 * Builds the server control tree for an alarm history filter page that fills three named content
 * placeholders of a master page: a title area, a toolbar area and a filter area. The constructor
 * records the page's markup dependencies once in static fields. FrameworkInitialize then builds
 * the tree, attaches those dependencies and enables request validation. Each builder method gets
 * its control from the runtime object activator when one is set, or else constructs it. It stores
 * the control in the matching base-class field, sets its ID and properties, and returns it to a
 * parent builder that inserts it between literal markup fragments.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// alarms_alarmhistory01_aspx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class alarms_alarmhistory01_aspx : global::Dalvato.Go.Presentation.Web.Alarms.AlarmHistory01, global::System.Web.SessionState.IRequiresSessionState, global::System.Web.IHttpHandler {
        
        /// <summary>
        /// tableQuickSelection control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlTable tableQuickSelection;
        
        /// <summary>
        /// tableCustomSelection control.
        /// </summary>
        /// <remarks>
        /// Auto-generated field.
        /// To modify move field declaration from designer file to code-behind file.
        /// </remarks>
        protected global::System.Web.UI.HtmlControls.HtmlTable tableCustomSelection;
        
        /// <summary>Gets the strongly typed profile instance used in the application.</summary>
        protected new System.Web.Profile.DefaultProfile Profile {
            // Casts the context's profile to DefaultProfile. A profile of any other type makes the
            // cast throw InvalidCastException, while a null profile passes through as null.
            get {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>Gets the strongly typed application instance.</summary>
        protected global_asax ApplicationInstance {
            // Same pattern for the application object: the cast requires the running
            // HttpApplication to be the global_asax type, and otherwise throws
            // InvalidCastException.
            get {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Static, so one flag is shared by every instance of this page in the application domain.
        /// The first constructor call that sees it false builds the dependency list, and later
        /// constructions skip that work.
        /// </summary>
        private static bool @__initialized;
        
        /// <summary>
        /// Holds the wrapped dependency list made by the first constructor call.
        /// FrameworkInitialize hands this same object to every instance, and it is filled before
        /// any initialization because the constructor always runs first.
        /// </summary>
        private static object @__fileDependencies;
        
        /// <summary>
        /// Runs for each page instance. The virtual path is set every time because it belongs to
        /// the instance, while the dependency list is filled only once per application domain.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public alarms_alarmhistory01_aspx() {
            string[] dependencies;
            // Application-relative path of this page, which the page framework uses when it
            // resolves '~' paths for this page.
            this.AppRelativeVirtualPath = "~/Alarms/AlarmHistory01.aspx";
            if ((global::ASP.alarms_alarmhistory01_aspx.@__initialized == false)) {
                // Eight entries: the page markup, the master page and six user control files. Some
                // of the listed user controls are not created by any builder in this class, yet
                // they still become dependencies of the response.
                dependencies = new string[8];
                dependencies[0] = "~/Alarms/AlarmHistory01.aspx";
                dependencies[1] = "~/UC/MenuGeneral.ascx";
                dependencies[2] = "~/UC/MngLevSub.ascx";
                dependencies[3] = "~/UC/PageTitle.ascx";
                dependencies[4] = "~/UC/WebApiStats.ascx";
                dependencies[5] = "~/WorkingArea.master";
                dependencies[6] = "~/UC/ToolBar.ascx";
                dependencies[7] = "~/UC/DateTimePicker.ascx";
                // Converts the path list once into the form that AddWrappedFileDependencies
                // accepts, so later instances reuse it without rebuilding the array. The flag is
                // set only after the field is assigned.
                global::ASP.alarms_alarmhistory01_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.alarms_alarmhistory01_aspx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Creates the page title user control. The activator branch lets a configured
        /// IServiceProvider supply the instance, and without one the control is constructed
        /// directly. Most builders below repeat this same choice.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::uc_pagetitle_ascx @__BuildControlPageTitle1() {
            global::uc_pagetitle_ascx @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::uc_pagetitle_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_pagetitle_ascx))));
            } else {
                @__ctrl = new global::uc_pagetitle_ascx();
            }
            // Assigned to the base-class field before initialization, so code in the base page can
            // reach the control through PageTitle1 for the rest of the life cycle.
            this.PageTitle1 = @__ctrl;
            ((global::System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the PageTitleArea placeholder. The container passed in is the placeholder's
        /// content instance, and the title control is placed between two whitespace literals that
        /// only shape the rendered markup.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent5(global::System.Web.UI.Control @__ctrl) {
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            // Second name for the same container. Both names refer to one control, so children
            // added through either one land in a single ordered child list.
            global::System.Web.UI.Control @__ctrl0 = @__ctrl;
            global::uc_pagetitle_ascx @__ctrl1 = this.@__BuildControlPageTitle1();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl0)).AddParsedSubObject(@__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Creates the toolbar user control with the same activator-or-new pattern and stores it in
        /// the base-class toolBar field.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::uc_toolbar_ascx @__BuildControltoolBar() {
            global::uc_toolbar_ascx @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::uc_toolbar_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::uc_toolbar_ascx))));
            } else {
                @__ctrl = new global::uc_toolbar_ascx();
            }
            this.toolBar = @__ctrl;
            ((global::System.Web.UI.UserControl)(@__ctrl)).InitializeAsUserControl(this.Page);
            @__ctrl.ID = "toolBar";
            // NextVisible is the only declared property beyond ID. It is set before the control
            // joins the tree, so the toolbar already has it when its own life-cycle events run.
            @__ctrl.NextVisible = true;
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the ToolbarArea placeholder with the toolbar, wrapped in whitespace literals the
        /// same way as the title area.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent2(global::System.Web.UI.Control @__ctrl) {
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            global::System.Web.UI.Control @__ctrl0 = @__ctrl;
            global::uc_toolbar_ascx @__ctrl1 = this.@__BuildControltoolBar();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl0)).AddParsedSubObject(@__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Creates a Literal whose Text is never set here, so it renders nothing unless Text is
        /// assigned before rendering. Setting TemplateControl ties the literal to this page.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControljsDateTimePickerDictionaries() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            } else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.jsDateTimePickerDictionaries = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "jsDateTimePickerDictionaries";
            return @__ctrl;
        }
        
        /// <summary>
        /// Second Literal of the same kind, kept in jsDateTimePickerFromDate. It is placed right
        /// after the dictionaries literal in the filter area, so anything it carries renders after
        /// that literal's output.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControljsDateTimePickerFromDate() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            } else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.jsDateTimePickerFromDate = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "jsDateTimePickerFromDate";
            return @__ctrl;
        }
        
        /// <summary>
        /// Third Literal, kept in jsDateTimePickerToDate and rendered after the from-date literal.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControljsDateTimePickerToDate() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            } else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.jsDateTimePickerToDate = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "jsDateTimePickerToDate";
            return @__ctrl;
        }
        
        /// <summary>
        /// Heading label of the time interval block. ApplyStyleSheetSkin applies any skin from the
        /// page's stylesheet theme first, so the values set afterwards take precedence over the
        /// skin.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label @__BuildControllabelTimeIntervals() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            } else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.labelTimeIntervals = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "labelTimeIntervals";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the quick-selection radio button, the option that is selected by default.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.RadioButton @__BuildControlradioButtonQuick() {
            global::System.Web.UI.WebControls.RadioButton @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.RadioButton)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.RadioButton))));
            } else {
                @__ctrl = new global::System.Web.UI.WebControls.RadioButton();
            }
            this.radioButtonQuick = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "radioButtonQuick";
            // Sharing GroupName with radioButtonCustom makes the two buttons a single exclusive
            // choice in the browser.
            @__ctrl.GroupName = "TimeSelectionRadio";
            // Checked by default. This matches the initial styles of the tables:
            // tableQuickSelection starts with display block and tableCustomSelection with display
            // none.
            @__ctrl.Checked = true;
            // Static client id keeps the rendered id equal to 'radioButtonQuick', which is the
            // exact id the inline filter-area script looks up to attach its click handler.
            @__ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label @__BuildControllabelRadioButtonQuick() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            } else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.labelRadioButtonQuick = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "labelRadioButtonQuick";
            return @__ctrl;
        }
        
        /// <summary>
        /// Interval type list shown inside the quick-selection table.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControldropDownListIntervalTypes() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.DropDownList)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.DropDownList))));
            } else {
                @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            }
            this.dropDownListIntervalTypes = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "dropDownListIntervalTypes";
            // With AutoPostBack off, changing the selection does not submit the form. The chosen
            // value only reaches the server with the next postback.
            @__ctrl.AutoPostBack = false;
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the single td of the quick-selection table. The cell is constructed directly with
        /// the td tag name rather than through the activator, and it holds only the interval type
        /// list between whitespace literals.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control5() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                            "));
            global::System.Web.UI.WebControls.DropDownList @__ctrl1 = this.@__BuildControldropDownListIntervalTypes();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                        "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the cell to the row's Cells collection. The row owns that collection, so the cell
        /// is added in place instead of being returned.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control4(global::System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl1 = this.@__BuildControl__control5();
            @__ctrl.Add(@__ctrl1);
        }
        
        /// <summary>
        /// Creates the quick table's one row and fills its cells before handing the row back.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableRow @__BuildControl__control3() {
            global::System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlTableRow)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlTableRow))));
            } else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableRow();
            }
            this.@__BuildControl__control4(@__ctrl.Cells);
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds the single row to the quick table's Rows. The nesting of table, row collection,
        /// row, cell collection and cell follows the markup structure.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control2(global::System.Web.UI.HtmlControls.HtmlTableRowCollection @__ctrl) {
            global::System.Web.UI.HtmlControls.HtmlTableRow @__ctrl1 = this.@__BuildControl__control3();
            @__ctrl.Add(@__ctrl1);
        }
        
        /// <summary>
        /// Creates the quick-selection table that holds the interval list.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTable @__BuildControltableQuickSelection() {
            global::System.Web.UI.HtmlControls.HtmlTable @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlTable)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlTable))));
            } else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTable();
            }
            this.tableQuickSelection = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "tableQuickSelection";
            // The inline style starts the table visible, and Convert.ToString with invariant
            // culture returns the string unchanged. The table sets no client id mode of its own
            // and inherits the page-wide Static mode, so its rendered id stays
            // 'tableQuickSelection' for the script.
            @__ctrl.Attributes["style"] = global::System.Convert.ToString("display: block", global::System.Globalization.CultureInfo.InvariantCulture);
            this.@__BuildControl__control2(@__ctrl.Rows);
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the custom-range radio button. It has the same group and Static client id as the
        /// quick button but starts unchecked, so only one of the two is selected at first.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.RadioButton @__BuildControlradioButtonCustom() {
            global::System.Web.UI.WebControls.RadioButton @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.RadioButton)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.RadioButton))));
            } else {
                @__ctrl = new global::System.Web.UI.WebControls.RadioButton();
            }
            this.radioButtonCustom = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "radioButtonCustom";
            @__ctrl.GroupName = "TimeSelectionRadio";
            @__ctrl.Checked = false;
            @__ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            return @__ctrl;
        }
        
        /// <summary>
        /// Label shown next to the custom radio button, styled through the page's skin like the
        /// other labels.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label @__BuildControllabelRadioButtonCustom() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            } else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.labelRadioButtonCustom = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "labelRadioButtonCustom";
            return @__ctrl;
        }
        
        /// <summary>
        /// Heading label for the from-date box, which __BuildControl__control9 places inside an h6.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label @__BuildControllabelDateTimeFrom() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            } else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.labelDateTimeFrom = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "labelDateTimeFrom";
            return @__ctrl;
        }
        
        /// <summary>
        /// From-date text box. AutoPostBack is off, so a typed date reaches the server only on the
        /// next postback.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControltextBoxFromDate() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            } else {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.textBoxFromDate = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "textBoxFromDate";
            @__ctrl.AutoPostBack = false;
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the first cell of the custom table: an h6 heading around the from label, followed
        /// by the text box, added in render order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control9() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                            <h6>\r\n                                "));
            global::System.Web.UI.WebControls.Label @__ctrl1 = this.@__BuildControllabelDateTimeFrom();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                            </h6>\r\n                            "));
            global::System.Web.UI.WebControls.TextBox @__ctrl2 = this.@__BuildControltextBoxFromDate();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                        "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Places the from-date cell into its row's cell collection.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control8(global::System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl1 = this.@__BuildControl__control9();
            @__ctrl.Add(@__ctrl1);
        }
        
        /// <summary>
        /// Creates the custom table's first row, which holds the from-date cell.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableRow @__BuildControl__control7() {
            global::System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlTableRow)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlTableRow))));
            } else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableRow();
            }
            this.@__BuildControl__control8(@__ctrl.Cells);
            return @__ctrl;
        }
        
        /// <summary>
        /// Heading label for the to-date box, which __BuildControl__control12 places inside an h6.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Label @__BuildControllabelDateTimeTo() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            } else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.labelDateTimeTo = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "labelDateTimeTo";
            return @__ctrl;
        }
        
        /// <summary>
        /// To-date text box, with the same AutoPostBack setting as the from-date box.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControltextBoxToDate() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            } else {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.textBoxToDate = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "textBoxToDate";
            @__ctrl.AutoPostBack = false;
            return @__ctrl;
        }
        
        /// <summary>
        /// Second cell of the custom table: the to label inside an h6, then the to-date text box.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableCell @__BuildControl__control12() {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableCell("td");
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                            <h6>\r\n                                "));
            global::System.Web.UI.WebControls.Label @__ctrl1 = this.@__BuildControllabelDateTimeTo();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("</h6>\r\n                            "));
            global::System.Web.UI.WebControls.TextBox @__ctrl2 = this.@__BuildControltextBoxToDate();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                        "));
            return @__ctrl;
        }
        
        /// <summary>
        /// Places the to-date cell into its row.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control11(global::System.Web.UI.HtmlControls.HtmlTableCellCollection @__ctrl) {
            global::System.Web.UI.HtmlControls.HtmlTableCell @__ctrl1 = this.@__BuildControl__control12();
            @__ctrl.Add(@__ctrl1);
        }
        
        /// <summary>
        /// Creates the second row, which holds the to-date cell.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTableRow @__BuildControl__control10() {
            global::System.Web.UI.HtmlControls.HtmlTableRow @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlTableRow)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlTableRow))));
            } else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTableRow();
            }
            this.@__BuildControl__control11(@__ctrl.Cells);
            return @__ctrl;
        }
        
        /// <summary>
        /// Adds both rows to the custom table with the from-date row first. The order here is the
        /// top-to-bottom render order.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControl__control6(global::System.Web.UI.HtmlControls.HtmlTableRowCollection @__ctrl) {
            global::System.Web.UI.HtmlControls.HtmlTableRow @__ctrl1 = this.@__BuildControl__control7();
            @__ctrl.Add(@__ctrl1);
            global::System.Web.UI.HtmlControls.HtmlTableRow @__ctrl2 = this.@__BuildControl__control10();
            @__ctrl.Add(@__ctrl2);
        }
        
        /// <summary>
        /// Creates the custom date range table, which starts hidden.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlTable @__BuildControltableCustomSelection() {
            global::System.Web.UI.HtmlControls.HtmlTable @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlTable)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlTable))));
            } else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlTable();
            }
            this.tableCustomSelection = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.Attributes["class"] = global::System.Convert.ToString("datetimefromto", global::System.Globalization.CultureInfo.InvariantCulture);
            @__ctrl.ID = "tableCustomSelection";
            // display: none hides the table until the inline script switches it to block when
            // radioButtonCustom is clicked.
            @__ctrl.Attributes["style"] = global::System.Convert.ToString("display: none;", global::System.Globalization.CultureInfo.InvariantCulture);
            // Static client id is set explicitly here as well, which keeps 'tableCustomSelection'
            // as the id the script targets.
            @__ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            this.@__BuildControl__control6(@__ctrl.Rows);
            return @__ctrl;
        }
        
        /// <summary>
        /// Check box placed below the time interval table. It starts unchecked, and its state
        /// reaches the server only with a postback.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.CheckBox @__BuildControlcheckBoxViewSuppressedToo() {
            global::System.Web.UI.WebControls.CheckBox @__ctrl;
            if (global::System.Web.HttpRuntime.WebObjectActivator != null) {
                @__ctrl = ((global::System.Web.UI.WebControls.CheckBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.CheckBox))));
            } else {
                @__ctrl = new global::System.Web.UI.WebControls.CheckBox();
            }
            this.checkBoxViewSuppressedToo = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "checkBoxViewSuppressedToo";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the FilterArea placeholder. It first writes literal text: an inline script, two
        /// external script tags and, later, two stylesheet links. It then adds the named controls
        /// in markup order. The inline script runs on the browser's domready event and binds click
        /// handlers on the two radio buttons. Each handler sets the chosen table to display block
        /// and the other to none. The script finds these elements by id, so it depends on the
        /// Static client ids.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlContent1(global::System.Web.UI.Control @__ctrl) {
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n\t\twindow.addEvent('domready',function() {\r\n\t\t\t// Assigns the behavior to the radio triggers.\r\n\t\t\t$('radioButtonQuick').addEvent('click',\r\n\t\t\t    function(){\r\n\t\t\t        $('tableQuickSelection').setStyle('display', 'block');\r\n\t\t\t        $('tableCustomSelection').setStyle('display','none');\r\n\t\t\t    });\r\n\r\n            $('radioButtonCustom').addEvent('click',\r\n\t\t\t    function(){\r\n\t\t\t        $('tableQuickSelection').setStyle('display', 'none');\r\n\t\t\t        $('tableCustomSelection').setStyle('display','block');\r\n\t\t\t    });\r\n\t\t});\r\n    </script>\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/datepicker.js\"></script>\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/jxlib.js\"></script>\r\n    "));
            // Second name for the same container. Controls are added through this name and literal
            // text through the original one, but both feed one child list.
            global::System.Web.UI.Control @__ctrl1 = @__ctrl;
            // The three literals come right after the external script tags and before the
            // stylesheet links.
            global::System.Web.UI.WebControls.Literal @__ctrl2 = this.@__BuildControljsDateTimePickerDictionaries();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl1)).AddParsedSubObject(@__ctrl2);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            global::System.Web.UI.WebControls.Literal @__ctrl3 = this.@__BuildControljsDateTimePickerFromDate();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl1)).AddParsedSubObject(@__ctrl3);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            global::System.Web.UI.WebControls.Literal @__ctrl4 = this.@__BuildControljsDateTimePickerToDate();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl1)).AddParsedSubObject(@__ctrl4);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/datepicker_vista.css\" />\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/jxt/jxtheme.css\" />\r\n\r\n    <h6>\r\n        "));
            // Interval heading label inside the h6 that opens the timespans table.
            global::System.Web.UI.WebControls.Label @__ctrl5 = this.@__BuildControllabelTimeIntervals();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl1)).AddParsedSubObject(@__ctrl5);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("</h6>\r\n    <table class=\"timespans\">\r\n        <tr>\r\n            <td>\r\n                "));
            // The quick button, its label and the quick table share the first row's cell, and the
            // order of these adds is their render order.
            global::System.Web.UI.WebControls.RadioButton @__ctrl6 = this.@__BuildControlradioButtonQuick();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl1)).AddParsedSubObject(@__ctrl6);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                "));
            global::System.Web.UI.WebControls.Label @__ctrl7 = this.@__BuildControllabelRadioButtonQuick();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl1)).AddParsedSubObject(@__ctrl7);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                "));
            global::System.Web.UI.HtmlControls.HtmlTable @__ctrl8 = this.@__BuildControltableQuickSelection();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl1)).AddParsedSubObject(@__ctrl8);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <td>\r\n                "));
            // The custom button, its label and the custom table fill the second row's cell in the
            // same way.
            global::System.Web.UI.WebControls.RadioButton @__ctrl9 = this.@__BuildControlradioButtonCustom();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl1)).AddParsedSubObject(@__ctrl9);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                "));
            global::System.Web.UI.WebControls.Label @__ctrl10 = this.@__BuildControllabelRadioButtonCustom();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl1)).AddParsedSubObject(@__ctrl10);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n                "));
            global::System.Web.UI.HtmlControls.HtmlTable @__ctrl11 = this.@__BuildControltableCustomSelection();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl1)).AddParsedSubObject(@__ctrl11);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    "));
            // The check box follows the closing tag of the timespans table, outside the radio
            // layout.
            global::System.Web.UI.WebControls.CheckBox @__ctrl12 = this.@__BuildControlcheckBoxViewSuppressedToo();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl1)).AddParsedSubObject(@__ctrl12);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Sets page-level options and registers the three content templates. The templates are
        /// builders that run later, when the master page instantiates its placeholders, not during
        /// this method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.alarms_alarmhistory01_aspx @__ctrl) {
            // The master page file has to be set this early, because the page framework rejects
            // changes to MasterPageFile after PreInit.
            @__ctrl.MasterPageFile = "~/WorkingArea.master";
            // Static becomes the inherited client id mode for every control under the page, so
            // markup ids render unchanged in the browser unless a control overrides the mode.
            @__ctrl.ClientIDMode = System.Web.UI.ClientIDMode.Static;
            // Culture is initialized before any content template is registered or built, so
            // culture-sensitive work inside the builders sees the request's culture.
            this.InitializeCulture();
            // Each name has to match a ContentPlaceHolder id in the master page, and each name
            // maps to one builder.
            this.AddContentTemplate("PageTitleArea", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent5));
            this.AddContentTemplate("ToolbarArea", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent2));
            this.AddContentTemplate("FilterArea", new global::System.Web.UI.CompiledTemplateBuilder(this.@__BuildControlContent1));
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// The page framework calls this to build the page. Base setup runs first, then the control
        /// tree is built, and then the dependencies are attached.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
            // Uses the static list filled by the constructor and registers the eight files as
            // dependencies of this response.
            this.AddWrappedFileDependencies(global::ASP.alarms_alarmhistory01_aspx.@__fileDependencies);
            // Turns on request validation. Reading form, query string or cookie values that look
            // like markup then throws HttpRequestValidationException instead of returning the
            // value.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// Returns a constant that identifies this page type to the page framework, which also uses
        /// it when creating and checking view state. The value carries no meaning beyond that
        /// identity.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override int GetTypeHashCode() {
            return 604387974;
        }
        
        /// <summary>
        /// IHttpHandler entry point for each request. It only delegates to the base page, which
        /// runs the life cycle that calls FrameworkInitialize.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCode()]
        public override void ProcessRequest(global::System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
