/*
 * Seven user-control classes each add child controls and fixed HTML to a base control they inherit
 * from. ASP.NET first runs the constructor, which records the control's .ascx path, and then calls
 * FrameworkInitialize, which calls __BuildControlTree. The tree builder calls one builder method
 * per named child. Each builder creates the child, stores it in an inherited field, applies the
 * page's theme skin and sets its ID and other properties. The tree builder then appends the
 * children, between LiteralControl markup, in the order they render. The inherited fields are the
 * shared state, and they are how the base classes reach the same objects that end up in the tree.
 */
namespace ASP {
    
    
    /// <summary>
    /// Date and time picker: a date paragraph of labels, three dropdowns, a time paragraph of
    /// labels, two dropdowns, then an error label. All five dropdowns post back on change into the
    /// same inherited SelIndexChange handler, so the sender argument is the only thing that tells
    /// which list changed.
    /// </summary>
    public class uc_datetimepicker_ascx : Dalvato.Go.Presentation.Web.UC.UC_DateTimePicker {
        
        /// <summary>
        /// Static, so one value is shared by every instance of this class in the app domain. The
        /// first constructor call sets it to true, and later calls leave it as it is.
        /// </summary>
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_datetimepicker_ascx() {
            // Ties the instance to its .ascx file. ASP.NET resolves app-relative (~/) URLs and the
            // template source directory against this path, so it has to match the control's real
            // location.
            this.AppRelativeVirtualPath = "~/UC/DateTimePicker.ascx";
            // The check and the set are not synchronized, so two threads constructing at once may
            // both enter. Both only ever write true, so the result is the same either way.
            if ((global::ASP.uc_datetimepicker_ascx.@__initialized == false)) {
                global::ASP.uc_datetimepicker_ascx.@__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed shortcut to the request's profile. The cast throws InvalidCastException when the
        /// configured profile object is not a DefaultProfile. The getter also needs a current
        /// HttpContext, so it can only work during a request.
        /// </summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed access to the application object serving the request. The cast throws
        /// InvalidCastException unless that object is a global_asax.
        /// </summary>
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblDate() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            // When HttpRuntime has a web object activator (its dependency-injection hook), the
            // label is requested from it; otherwise a plain instance is created. Any object that
            // is not a Label makes the cast throw. A null result passes the cast and then throws
            // NullReferenceException at ApplyStyleSheetSkin.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.@lblDate = @__ctrl;
            // Runs before ID and the other properties are set, so values assigned afterwards
            // override what the page's style-sheet theme skin supplies, not the reverse.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            // The ID feeds FindControl lookups and the rendered client id, so renaming it changes
            // both for any code or script that finds the control by id.
            @__ctrl.ID = "lblDate";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlyear() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.@year = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "year";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlmonth() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.@month = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "month";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlday() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.@day = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "day";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControlyearValue() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.DropDownList)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            }
            this.@yearValue = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "yearValue";
            // A Unit in Pixel renders as a CSS width such as "60px" on the select element.
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(60, global::System.Web.UI.WebControls.UnitType.Pixel);
            // With AutoPostBack on, the browser submits the form as soon as the selection changes.
            // Each pick therefore costs a server round trip that ends in SelIndexChange.
            @__ctrl.AutoPostBack = true;
            // Removing before adding keeps exactly one subscription even if this builder runs
            // again on the same control. On a new control the removal finds nothing and has no
            // effect, because delegates compare equal by target and method.
            @__ctrl.SelectedIndexChanged -= new global::System.EventHandler(this.SelIndexChange);
            @__ctrl.SelectedIndexChanged += new global::System.EventHandler(this.SelIndexChange);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControlmonthValue() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.DropDownList)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            }
            this.@monthValue = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "monthValue";
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(50, global::System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.AutoPostBack = true;
            // Same remove-then-add pairing as the year list, so the month list never ends up with
            // a duplicate subscription.
            @__ctrl.SelectedIndexChanged -= new global::System.EventHandler(this.SelIndexChange);
            @__ctrl.SelectedIndexChanged += new global::System.EventHandler(this.SelIndexChange);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControldayValue() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.DropDownList)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            }
            this.@dayValue = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "dayValue";
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(50, global::System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.AutoPostBack = true;
            @__ctrl.SelectedIndexChanged -= new global::System.EventHandler(this.SelIndexChange);
            @__ctrl.SelectedIndexChanged += new global::System.EventHandler(this.SelIndexChange);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblTime() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.@lblTime = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblTime";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlhour() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.@hour = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "hour";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlminute() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.@minute = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "minute";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControlhourValue() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.DropDownList)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            }
            this.@hourValue = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "hourValue";
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(50, global::System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.AutoPostBack = true;
            @__ctrl.SelectedIndexChanged -= new global::System.EventHandler(this.SelIndexChange);
            @__ctrl.SelectedIndexChanged += new global::System.EventHandler(this.SelIndexChange);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControlminuteValue() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.DropDownList)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            }
            this.@minuteValue = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "minuteValue";
            @__ctrl.Width = new global::System.Web.UI.WebControls.Unit(50, global::System.Web.UI.WebControls.UnitType.Pixel);
            @__ctrl.AutoPostBack = true;
            @__ctrl.SelectedIndexChanged -= new global::System.EventHandler(this.SelIndexChange);
            @__ctrl.SelectedIndexChanged += new global::System.EventHandler(this.SelIndexChange);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblError() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.@lblError = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblError";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.uc_datetimepicker_ascx @__ctrl) {
            // IParserAccessor exposes AddParsedSubObject, the same entry point the page parser
            // uses. For a control it adds the object to the Controls collection.
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<p>\r\n    "));
            global::System.Web.UI.WebControls.Label @__ctrl1 = this.@__BuildControllblDate();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    (<em>"));
            global::System.Web.UI.WebControls.Label @__ctrl2 = this.@__BuildControlyear();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        /\r\n        "));
            global::System.Web.UI.WebControls.Label @__ctrl3 = this.@__BuildControlmonth();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        /\r\n        "));
            global::System.Web.UI.WebControls.Label @__ctrl4 = this.@__BuildControlday();
            @__parser.AddParsedSubObject(@__ctrl4);
            // Closes the em and paragraph opened before the year label. The three dropdowns that
            // follow therefore sit outside any paragraph.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</em>)</p>\r\n"));
            global::System.Web.UI.WebControls.DropDownList @__ctrl5 = this.@__BuildControlyearValue();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            global::System.Web.UI.WebControls.DropDownList @__ctrl6 = this.@__BuildControlmonthValue();
            @__parser.AddParsedSubObject(@__ctrl6);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            global::System.Web.UI.WebControls.DropDownList @__ctrl7 = this.@__BuildControldayValue();
            @__parser.AddParsedSubObject(@__ctrl7);
            // A blank line, then the opening tag of the time paragraph, which mirrors the date
            // paragraph's layout.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n<p>\r\n    "));
            global::System.Web.UI.WebControls.Label @__ctrl8 = this.@__BuildControllblTime();
            @__parser.AddParsedSubObject(@__ctrl8);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    (<em>"));
            global::System.Web.UI.WebControls.Label @__ctrl9 = this.@__BuildControlhour();
            @__parser.AddParsedSubObject(@__ctrl9);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        /\r\n        "));
            global::System.Web.UI.WebControls.Label @__ctrl10 = this.@__BuildControlminute();
            @__parser.AddParsedSubObject(@__ctrl10);
            // Closes the time group. The hour and minute lists follow, again outside any
            // paragraph.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</em>)</p>\r\n"));
            global::System.Web.UI.WebControls.DropDownList @__ctrl11 = this.@__BuildControlhourValue();
            @__parser.AddParsedSubObject(@__ctrl11);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            global::System.Web.UI.WebControls.DropDownList @__ctrl12 = this.@__BuildControlminuteValue();
            @__parser.AddParsedSubObject(@__ctrl12);
            // Two line breaks separate the minute list from the error label; only whitespace, no
            // element, comes between them.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n"));
            global::System.Web.UI.WebControls.Label @__ctrl13 = this.@__BuildControllblError();
            @__parser.AddParsedSubObject(@__ctrl13);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
    
    /// <summary>
    /// One settings row: a restart icon, a title, a text box, a small italic range hint and a
    /// validation message. The markup is a bare &lt;tr&gt;, so the output is valid HTML only when
    /// it is placed inside a table.
    /// </summary>
    public class uc_settingstimespan_ascx : Dalvato.Go.Presentation.Web.UC.SettingsTimeSpan {
        
        /// <summary>
        /// Per-class static flag. Like the date picker's, it is shared across all instances of this
        /// control and set on first construction.
        /// </summary>
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_settingstimespan_ascx() {
            // Path of this control's .ascx file, used for resolving ~/ URLs relative to it.
            this.AppRelativeVirtualPath = "~/UC/SettingsTimeSpan.ascx";
            if ((global::ASP.uc_settingstimespan_ascx.@__initialized == false)) {
                global::ASP.uc_settingstimespan_ascx.@__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Image @__BuildControliconRestart() {
            global::System.Web.UI.WebControls.Image @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Image)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Image))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Image();
            }
            this.@iconRestart = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "iconRestart";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitTitle() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.@litTitle = @__ctrl;
            @__ctrl.ID = "litTitle";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox @__BuildControltextBox() {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.@textBox = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "textBox";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("Style", "width: 70px");
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitRange() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.@litRange = @__ctrl;
            @__ctrl.ID = "litRange";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitValidation() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.@litValidation = @__ctrl;
            @__ctrl.ID = "litValidation";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.uc_settingstimespan_ascx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // View state is on, so values kept in view state, such as the literals' Text, survive
            // postbacks without being set again on every request.
            @__ctrl.EnableViewState = true;
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<tr>\r\n    <td style=\"width: 16px\">\r\n        "));
            global::System.Web.UI.WebControls.Image @__ctrl1 = this.@__BuildControliconRestart();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n    <th>\r\n        "));
            global::System.Web.UI.WebControls.Literal @__ctrl2 = this.@__BuildControllitTitle();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </th>\r\n    <td>\r\n        "));
            global::System.Web.UI.WebControls.TextBox @__ctrl3 = this.@__BuildControltextBox();
            @__parser.AddParsedSubObject(@__ctrl3);
            // Opens the styled span that wraps only litRange. The span closes before litValidation
            // is added.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("<span style=\"font-size: 80%; font-style: italic; padding-left: 10px\">"));
            global::System.Web.UI.WebControls.Literal @__ctrl4 = this.@__BuildControllitRange();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</span>"));
            global::System.Web.UI.WebControls.Literal @__ctrl5 = this.@__BuildControllitValidation();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </td>\r\n</tr>"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
    
    /// <summary>
    /// Renders a single literal and nothing else. The output is exactly the literal's Text with no
    /// wrapping element, so an empty Text renders nothing at all.
    /// </summary>
    public class uc_generalmessage_ascx : Dalvato.Go.Presentation.Web.UC.GeneralMessage {
        
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_generalmessage_ascx() {
            // Path of this control's .ascx file, used for resolving ~/ URLs relative to it.
            this.AppRelativeVirtualPath = "~/UC/GeneralMessage.ascx";
            if ((global::ASP.uc_generalmessage_ascx.@__initialized == false)) {
                global::ASP.uc_generalmessage_ascx.@__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitMessage() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.@litMessage = @__ctrl;
            @__ctrl.ID = "litMessage";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.uc_generalmessage_ascx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            global::System.Web.UI.WebControls.Literal @__ctrl1 = this.@__BuildControllitMessage();
            @__parser.AddParsedSubObject(@__ctrl1);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup first, then the single literal is added.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
    
    /// <summary>
    /// This class adds no child controls and no markup of its own. Its tree builder is empty.
    /// </summary>
    public class uc_alarmhistory_ascx : Dalvato.Go.Presentation.Web.UC.AlarmHistory {
        
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_alarmhistory_ascx() {
            // Path of this control's .ascx file, used for resolving ~/ URLs relative to it.
            this.AppRelativeVirtualPath = "~/UC/AlarmHistory.ascx";
            if ((global::ASP.uc_alarmhistory_ascx.@__initialized == false)) {
                global::ASP.uc_alarmhistory_ascx.@__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.uc_alarmhistory_ascx @__ctrl) {
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            // Calls the tree builder, which adds nothing, so this class leaves the Controls
            // collection as the base initialization left it.
            this.@__BuildControlTree(this);
        }
    }
    
    /// <summary>
    /// Like the general message control, its whole content is one literal, so what reaches the
    /// browser is exactly that literal's Text.
    /// </summary>
    public class uc_genericclientserverconnector_ascx : Dalvato.Go.Presentation.Web.UC.GenericClientServerConnector {
        
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_genericclientserverconnector_ascx() {
            // Path of this control's .ascx file, used for resolving ~/ URLs relative to it.
            this.AppRelativeVirtualPath = "~/UC/GenericClientServerConnector.ascx";
            if ((global::ASP.uc_genericclientserverconnector_ascx.@__initialized == false)) {
                global::ASP.uc_genericclientserverconnector_ascx.@__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitOutput() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.@litOutput = @__ctrl;
            @__ctrl.ID = "litOutput";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.uc_genericclientserverconnector_ascx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // The only child, appended with no markup before or after it.
            global::System.Web.UI.WebControls.Literal @__ctrl1 = this.@__BuildControllitOutput();
            @__parser.AddParsedSubObject(@__ctrl1);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
    
    /// <summary>
    /// Settings row like the time-span row, but with a dropdown as the input. It is also a bare
    /// &lt;tr&gt;, so it must be placed inside a table.
    /// </summary>
    public class uc_settingsdropdownlist_ascx : Dalvato.Go.Presentation.Web.UC.SettingsDropDownList {
        
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_settingsdropdownlist_ascx() {
            this.AppRelativeVirtualPath = "~/UC/SettingsDropDownList.ascx";
            if ((global::ASP.uc_settingsdropdownlist_ascx.@__initialized == false)) {
                global::ASP.uc_settingsdropdownlist_ascx.@__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Image @__BuildControliconRestart() {
            global::System.Web.UI.WebControls.Image @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Image)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Image))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Image();
            }
            this.@iconRestart = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "iconRestart";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitTitle() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.@litTitle = @__ctrl;
            @__ctrl.ID = "litTitle";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControlddlId() {
            global::System.Web.UI.WebControls.DropDownList @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.DropDownList)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            }
            this.@ddlId = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "ddlId";
            // AutoPostBack off: a changed selection reaches the server only when something else
            // submits the form. No SelectedIndexChanged handler is attached by this builder.
            @__ctrl.AutoPostBack = false;
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.uc_settingsdropdownlist_ascx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // Kept on because a DropDownList stores its items in view state. Without it the list
            // would come back empty on postback unless it were refilled on every request.
            @__ctrl.EnableViewState = true;
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<tr>\r\n    <td style=\"width: 16px\">\r\n        "));
            global::System.Web.UI.WebControls.Image @__ctrl1 = this.@__BuildControliconRestart();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n    <th>\r\n        "));
            global::System.Web.UI.WebControls.Literal @__ctrl2 = this.@__BuildControllitTitle();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </th>\r\n    <td>\r\n        "));
            // The dropdown is the only input in the data cell. The cell closes right after it, so
            // this row has no range hint or validation text.
            global::System.Web.UI.WebControls.DropDownList @__ctrl3 = this.@__BuildControlddlId();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    </td>\r\n</tr>"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup first, then the row's children, which fills the inherited fields.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
    
    /// <summary>
    /// Legend box that pairs the restart icon with a message. It renders as a hidden div.
    /// </summary>
    public class uc_settingsneedrestartlegend_ascx : Dalvato.Go.Presentation.Web.UC.SettingsNeedRestartLegend {
        
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_settingsneedrestartlegend_ascx() {
            // Path of this control's .ascx file, used for resolving ~/ URLs relative to it.
            this.AppRelativeVirtualPath = "~/UC/SettingsNeedRestartLegend.ascx";
            if ((global::ASP.uc_settingsneedrestartlegend_ascx.@__initialized == false)) {
                global::ASP.uc_settingsneedrestartlegend_ascx.@__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Image @__BuildControliconRestart() {
            global::System.Web.UI.WebControls.Image @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Image)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Image))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Image();
            }
            this.@iconRestart = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "iconRestart";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitMessage() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.@litMessage = @__ctrl;
            @__ctrl.ID = "litMessage";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.uc_settingsneedrestartlegend_ascx @__ctrl) {
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            // View state on, so the literal's Text set from code persists across postbacks.
            @__ctrl.EnableViewState = true;
            // The div starts with display:none, so the legend is invisible as rendered. It appears
            // only if its style is changed on the client after the page loads.
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n<div class=\"generalmessage nobackgroundimage\" style=\"display:none\">\r\n    <p>\r\n        "));
            global::System.Web.UI.WebControls.Image @__ctrl1 = this.@__BuildControliconRestart();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        <span style=\"font-size: 120%\">\r\n            "));
            global::System.Web.UI.WebControls.Literal @__ctrl2 = this.@__BuildControllitMessage();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n        </span>\r\n    </p>\r\n</div>"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup first, then the legend's icon and message are built.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
