/*
 * Builds the control tree for a modal filter popup user control that extends PopupFilterAdaptive
 * and uses ~/UC/PopupFilterAdaptive.ascx. FrameworkInitialize runs the base setup, then
 * __BuildControlTree walks the markup in document order and calls one builder for each server
 * control. Each builder creates its control, stores it in an inherited member, sets its ID and
 * attributes, and returns it. Static HTML between those controls is added as LiteralControl text.
 * Every child, server control or literal, is added directly to the user control, so the nested div
 * structure exists only in the rendered text and not in the control hierarchy.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// uc_popupfilteradaptive_ascx class.
    /// </summary>
    /// <remarks>
    /// Auto-generated class.
    /// </remarks>
    public class uc_popupfilteradaptive_ascx : Dalvato.Go.Presentation.Web.UC.PopupFilterAdaptive {
        
        /// <summary>
        /// Shared by every instance of this control type; the first constructor call sets it to
        /// true, and later calls find it already set.
        /// </summary>
        private static bool @__initialized;

        /// <summary>
        /// Runs once per instance, before FrameworkInitialize builds any children, so it sets only
        /// the markup path and the static flag.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        public uc_popupfilteradaptive_ascx() {
            // Binds the instance to its markup file; the framework takes the template source
            // directory from this path, so relative URLs resolve against ~/UC.
            this.AppRelativeVirtualPath = "~/UC/PopupFilterAdaptive.ascx";
            // The check and the set are separate steps, but the only value ever written is true,
            // so repeated or concurrent first calls all leave the flag true.
            if ((global::ASP.uc_popupfilteradaptive_ascx.@__initialized == false)) {
                global::ASP.uc_popupfilteradaptive_ascx.@__initialized = true;
            }
        }
        
        #line hidden
        /// <summary>Profile auto-generated property.</summary>
        protected global::System.Web.Profile.DefaultProfile Profile {
            // Casts the request's profile to DefaultProfile; a profile object of any other type
            // makes this getter throw InvalidCastException.
            get {
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>ApplicationInstance auto-generated property.</summary>
        protected global::ASP.global_asax ApplicationInstance {
            // Returns the current application object typed as the site's global_asax class; if the
            // running application object has another type, the cast throws InvalidCastException.
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        #region BuildControl Methods
        /// <summary>
        /// Creates the Literal that the tree builder adds first, before all popup markup, so
        /// whatever Text it holds at render time comes out ahead of the modal container div.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControljavascriptArrays() {
            System.Web.UI.WebControls.Literal @__ctrl;
            // With a WebObjectActivator registered, the instance comes from that service provider;
            // the result is cast directly, so a service that returns another type throws
            // InvalidCastException.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                // With no activator registered, the Literal is constructed directly; everything
                // that follows is the same on both paths.
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }

            #line 19 "~/UC/PopupFilterAdaptive.ascx"
            // The inherited member is assigned before the ID is set, so the base class and the
            // control tree hold this one instance.
            this.javascriptArrays = @__ctrl;

            #line default
            #line hidden
            
            #line 19 "~/UC/PopupFilterAdaptive.ascx"
            // The user control is a naming container, so this ID must be unique among its
            // children; the rendered client id is built from it and the container's id according
            // to ClientIDMode.
            @__ctrl.ID = "javascriptArrays";

            #line default
            #line hidden
            // Returned without a parent; __BuildControlTree attaches it to the user control.
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the server-side heading at the top of the popup content area. It is the only
        /// builder here that does not consult the activator.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlGenericControl @__BuildControlheaderFilters() {
            global::System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl;
            // Constructed directly with the h1 tag name, so a registered WebObjectActivator is
            // never asked for this control.
            @__ctrl = new global::System.Web.UI.HtmlControls.HtmlGenericControl("h1");

            #line 23 "~/UC/PopupFilterAdaptive.ascx"
            // Stored in the inherited headerFilters member, so the base class reaches the same
            // heading that the tree renders.
            this.headerFilters = @__ctrl;

            #line default
            #line hidden
            
            #line 23 "~/UC/PopupFilterAdaptive.ascx"
            // After the ID, the heading's only child is a LiteralControl of whitespace and an HTML
            // comment. It is added through IParserAccessor because AddParsedSubObject is protected
            // on the control itself. Setting InnerText or InnerHtml on the heading later replaces
            // that child.
            @__ctrl.ID = "headerFilters";

            #line default
            #line hidden
            
            #line 36 "~/UC/PopupFilterAdaptive.ascx"
            ((System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            <!--&nbsp;-->\r\n                        "));

            #line default
            #line hidden
            // Returns the heading with its placeholder child already attached and no parent yet.
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the culture drop-down that sits in the left part of the filter list header.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControldropDownListCultures() {
            System.Web.UI.WebControls.DropDownList @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                // Same activator path as the other builders; a list supplied by the service still
                // gets the skin, ID and attributes set below.
                @__ctrl = ((global::System.Web.UI.WebControls.DropDownList)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.DropDownList))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.DropDownList();
            }

            #line 45 "~/UC/PopupFilterAdaptive.ascx"
            // Assigned before any property is set, so the inherited dropDownListCultures member
            // and the tree share the instance from the start.
            this.dropDownListCultures = @__ctrl;

            #line default
            #line hidden
            
            #line 45 "~/UC/PopupFilterAdaptive.ascx"
            // Applies the page's stylesheet theme skin first, so any value set afterwards
            // overrides the skin's value for the same property.
            @__ctrl.ApplyStyleSheetSkin(this.Page);

            #line default
            #line hidden
            
            #line 45 "~/UC/PopupFilterAdaptive.ascx"
            // Skins are chosen by SkinID, which stays unset here, so the skin just applied is the
            // theme's default DropDownList skin whatever the ID is.
            @__ctrl.ID = "dropDownListCultures";

            #line default
            #line hidden
            
            #line 45 "~/UC/PopupFilterAdaptive.ascx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "adaptiveFilterPopupCultureDdl");

            #line default
            #line hidden
            
            #line 45 "~/UC/PopupFilterAdaptive.ascx"
            // The class attribute set above is written as a plain HTML attribute. With
            // AutoPostBack false, changing the selection does not submit the form, so the chosen
            // culture reaches the server only with the next postback.
            @__ctrl.AutoPostBack = false;

            #line default
            #line hidden
            // Returned without a parent; the tree builder adds it right after the literal that
            // ends with the filter list title span.
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the label Literal for the analog checkbox; the span tags around it come from the
        /// neighbouring literal strings in the tree builder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlresource_selector_type_analog() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }

            #line 103 "~/UC/PopupFilterAdaptive.ascx"
            // Kept in the inherited member so code with access to it can fill in Text; this
            // builder leaves Text unset, so it renders nothing until something assigns it.
            this.resource_selector_type_analog = @__ctrl;

            #line default
            #line hidden
            
            #line 103 "~/UC/PopupFilterAdaptive.ascx"
            // The four resource-type literals are siblings under one naming container, so their
            // IDs must stay distinct.
            @__ctrl.ID = "resource_selector_type_analog";

            #line default
            #line hidden
            // Example: with Text set to Analog, the rendered row is the analog checkbox followed
            // by <span>Analog</span><br />.
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the digital checkbox label the same way; only the member and the ID differ from
        /// the analog builder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlresource_selector_type_digital() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }

            #line 106 "~/UC/PopupFilterAdaptive.ascx"
            // Text assigned through the inherited member shows up on the page only because the
            // member and the tree hold this same instance.
            this.resource_selector_type_digital = @__ctrl;

            #line default
            #line hidden
            
            #line 106 "~/UC/PopupFilterAdaptive.ascx"
            // The ID matches the member name, so FindControl on the user control with this string
            // returns the same Literal.
            @__ctrl.ID = "resource_selector_type_digital";

            #line default
            #line hidden
            // Returned without a parent; the tree adds it between the literal that opens its span
            // and the one that closes it.
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the status checkbox label, third of the four resource-type literals in render
        /// order.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlresource_selector_type_status() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }

            #line 109 "~/UC/PopupFilterAdaptive.ascx"
            // Assigned before the ID, as in every builder here, so the member is never left
            // pointing at a control that is not in the tree.
            this.resource_selector_type_status = @__ctrl;

            #line default
            #line hidden
            
            #line 109 "~/UC/PopupFilterAdaptive.ascx"
            // Must differ from the other three literal IDs, because all four sit directly under
            // the user control.
            @__ctrl.ID = "resource_selector_type_status";

            #line default
            #line hidden
            // Handed back for the tree builder to place inside the status checkbox's span.
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the alarm label, the last resource-type literal; the literal after it closes the
        /// checkbox group and writes the remaining editor panels.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlresource_selector_type_alarm() {
            System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }

            #line 112 "~/UC/PopupFilterAdaptive.ascx"
            // The inherited alarm member and the tree share this instance from here on.
            this.resource_selector_type_alarm = @__ctrl;

            #line default
            #line hidden
            
            #line 112 "~/UC/PopupFilterAdaptive.ascx"
            // Within the naming container, this ID keeps it apart from the other three
            // resource-type Literals.
            @__ctrl.ID = "resource_selector_type_alarm";

            #line default
            #line hidden
            // Returned unparented; __BuildControlTree adds it and then the long literal that
            // follows it.
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the save anchor, the first of the five toolbar anchors that the tree adds one
        /// after another in the popup's bottom area.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlAnchor @__BuildControlbtnPopUpFiltersSave() {
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl;
            // If a WebObjectActivator is registered, the anchor comes from it; otherwise it is
            // constructed directly.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlAnchor)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlAnchor))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlAnchor();
            }

            #line 189 "~/UC/PopupFilterAdaptive.ascx"
            // Stored in the inherited member so the base class can work with the same anchor that
            // renders.
            this.btnPopUpFiltersSave = @__ctrl;

            #line default
            #line hidden
            
            #line 189 "~/UC/PopupFilterAdaptive.ascx"
            // Its rendered id is derived from this ID and the container, unlike the static HTML
            // ids in the literals, which render exactly as written.
            @__ctrl.ID = "btnPopUpFiltersSave";

            #line default
            #line hidden
            
            #line 189 "~/UC/PopupFilterAdaptive.ascx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "modalToolbarButton modalButtonSave");

            #line default
            #line hidden
            // The class attribute set above combines the shared toolbar class with a per-button
            // modifier; no href or click handler is set in this builder.
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the close anchor, second in the toolbar, styled as the cancel button.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlAnchor @__BuildControlbtnPopUpFiltersClose() {
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlAnchor)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlAnchor))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlAnchor();
            }

            #line 192 "~/UC/PopupFilterAdaptive.ascx"
            // The inherited close member refers to this instance once the method returns.
            this.btnPopUpFiltersClose = @__ctrl;

            #line default
            #line hidden
            
            #line 192 "~/UC/PopupFilterAdaptive.ascx"
            // Keeps the anchor addressable by FindControl with this name under the user control.
            @__ctrl.ID = "btnPopUpFiltersClose";

            #line default
            #line hidden
            
            #line 192 "~/UC/PopupFilterAdaptive.ascx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "modalToolbarButton modalButtonCancel");

            #line default
            #line hidden
            // Returned with its class attribute already set; the tree adds it right after the save
            // anchor.
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the exit anchor, third in the toolbar sequence.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlAnchor @__BuildControlbtnPopUpFiltersExit() {
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlAnchor)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlAnchor))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlAnchor();
            }

            #line 195 "~/UC/PopupFilterAdaptive.ascx"
            // Member assignment comes before the ID and attributes, matching every other builder.
            this.btnPopUpFiltersExit = @__ctrl;

            #line default
            #line hidden
            
            #line 195 "~/UC/PopupFilterAdaptive.ascx"
            // The server-side ID differs from the client id the browser sees once the container
            // prefix is applied under ClientIDMode.
            @__ctrl.ID = "btnPopUpFiltersExit";

            #line default
            #line hidden
            
            #line 195 "~/UC/PopupFilterAdaptive.ascx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "modalToolbarButton modalButtonExit");

            #line default
            #line hidden
            // Returned for the tree builder to add after the close anchor.
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the copy-from-default anchor, fourth in the toolbar.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlAnchor @__BuildControlbtnPopUpFiltersCopyFromDefault() {
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlAnchor)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlAnchor))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlAnchor();
            }

            #line 198 "~/UC/PopupFilterAdaptive.ascx"
            // Shares this instance with the inherited copy-from-default member.
            this.btnPopUpFiltersCopyFromDefault = @__ctrl;

            #line default
            #line hidden
            
            #line 198 "~/UC/PopupFilterAdaptive.ascx"
            // Unique among the five toolbar anchors, which are all direct siblings under the user
            // control.
            @__ctrl.ID = "btnPopUpFiltersCopyFromDefault";

            #line default
            #line hidden
            
            #line 198 "~/UC/PopupFilterAdaptive.ascx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "modalToolbarButton modalButtonCopyFromDefault");

            #line default
            #line hidden
            // Returned with its modifier class set, ready to be added after the exit anchor.
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the copy-from-device anchor, the last toolbar control and the last server control
        /// in the tree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private global::System.Web.UI.HtmlControls.HtmlAnchor @__BuildControlbtnPopUpFiltersCopyFromDevice() {
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.HtmlControls.HtmlAnchor)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.HtmlControls.HtmlAnchor))));
            }
            else {
                @__ctrl = new global::System.Web.UI.HtmlControls.HtmlAnchor();
            }

            #line 201 "~/UC/PopupFilterAdaptive.ascx"
            // After this assignment the inherited member refers to the anchor placed at the end of
            // the toolbar.
            this.btnPopUpFiltersCopyFromDevice = @__ctrl;

            #line default
            #line hidden
            
            #line 201 "~/UC/PopupFilterAdaptive.ascx"
            // The last server control ID in the popup; only the closing markup literal follows it.
            @__ctrl.ID = "btnPopUpFiltersCopyFromDevice";

            #line default
            #line hidden
            
            #line 201 "~/UC/PopupFilterAdaptive.ascx"
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("class", "modalToolbarButton modalButtonCopyFromDevice");

            #line default
            #line hidden
            // Returned unparented; the tree adds it just before the literal that closes all the
            // wrappers.
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the whole popup in document order. Each server control is created by its builder
        /// and added right after the literal that precedes it, so the order of these
        /// AddParsedSubObject calls is the output order. Moving a call moves that control in the
        /// HTML and can break the tag nesting written in the literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        private void @__BuildControlTree(global::ASP.uc_popupfilteradaptive_ascx @__ctrl) {
            System.Web.UI.WebControls.Literal @__ctrl1;
            // The script-array literal is built and added first, before any popup markup.
            @__ctrl1 = this.@__BuildControljavascriptArrays();
            
            #line 13 "~/UC/PopupFilterAdaptive.ascx"
            // The first child of the user control, so its text renders before the modal container
            // opens.
            @__ctrl.AddParsedSubObject(@__ctrl1);

            #line default
            #line hidden
            
            #line 14 "~/UC/PopupFilterAdaptive.ascx"
            // Opens the modal container and its wrapper divs; their closing tags appear only in
            // the final literal, so every control added in between renders inside them.
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n" +
                        "<div class=\"modalPopup\" id=\"modalPopUpContainer\">\r\n" +
                        "    <div class=\"overlay-decorator\">\r\n" +
                        "        <!--&nbsp;-->\r\n" +
                        "    </div>\r\n" +
                        "    <div class=\"overlay-wrap\">\r\n" +
                        "        <div class=\"overlay\">\r\n" +
                        "            <div class=\"dialog-decorator\">\r\n" +
                        "                <!--&nbsp;-->\r\n" +
                        "            </div>\r\n" +
                        "            <div class=\"dialog-wrap\">\r\n" +
                        "                <div class=\"bottom_div\">\r\n" +
                        "                    <div class=\"content_div\">\r\n" +
                        "                        "));

            #line default
            #line hidden
            
            #line 26 "~/UC/PopupFilterAdaptive.ascx"
            // This variable is just another reference to the user control, so the heading becomes
            // a direct child of the user control and not of any div, even though it renders inside
            // content_div.
            global::ASP.uc_popupfilteradaptive_ascx @__ctrl2 = @__ctrl;

            #line default
            #line hidden
            
            #line 26 "~/UC/PopupFilterAdaptive.ascx"
            System.Web.UI.HtmlControls.HtmlGenericControl @__ctrl3;

            #line default
            #line hidden
            // The heading builder runs here, so the h1 is created only when its place in the order
            // comes up.
            @__ctrl3 = this.@__BuildControlheaderFilters();

            #line 26 "~/UC/PopupFilterAdaptive.ascx"
            // Attaches the heading after the opening wrapper markup, placing it at the top of the
            // content area.
            @__ctrl2.AddParsedSubObject(@__ctrl3);

            #line default
            #line hidden
            
            #line 28 "~/UC/PopupFilterAdaptive.ascx"
            // Opens the inner and border wrappers, the left column and the filter list header, and
            // ends inside the header's left div, where the culture list goes.
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n" +
                        "                        <div class=\"inner_div\">\r\n" +
                        "                            <div class=\"border_wrap_ext\">\r\n" +
                        "                                <div class=\"border_wrap_int\">\r\n" +
                        "                                    <div class=\"leftCol\">\r\n" +
                        "                                        <div id=\"filterList\">\r\n" +
                        "                                            <div class='filterlist_header'>\r\n" +
                        "                                                <div class=\"filterlist_left\">\r\n" +
                        "                                                    <span id=\"title_filterList\">\r\n" +
                        "                                                        <!--&nbsp;-->\r\n" +
                        "                                                    </span>\r\n" +
                        "                                                    "));

            #line default
            #line hidden
            
            #line 39 "~/UC/PopupFilterAdaptive.ascx"
            // Another alias of the user control; the drop-down, too, is a direct child of it.
            global::ASP.uc_popupfilteradaptive_ascx @__ctrl4 = @__ctrl;

            #line default
            #line hidden
            
            #line 39 "~/UC/PopupFilterAdaptive.ascx"
            System.Web.UI.WebControls.DropDownList @__ctrl5;

            #line default
            #line hidden
            // The culture list is built only now, after all the preceding markup has been added.
            @__ctrl5 = this.@__BuildControldropDownListCultures();

            #line 39 "~/UC/PopupFilterAdaptive.ascx"
            // Adds the drop-down after the filter list title span and inside the header's left
            // div.
            @__ctrl4.AddParsedSubObject(@__ctrl5);

            #line default
            #line hidden
            
            #line 52 "~/UC/PopupFilterAdaptive.ascx"
            // Closes the header's left div, then writes the add-selector link, the node list and
            // the selector editor up to the first resource checkbox, ending in an open span. These
            // inputs and selects carry no name or runat, so the browser does not post their values
            // and the server has no controls for them.
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n" +
                        "                                                </div>\r\n" +
                        "                                                <a href=\"#\" id=\"btn_add_selector\">Overwrite Selector</a>\r\n" +
                        "                                                <div style=\"clear: both\">\r\n" +
                        "                                                    <!--&nbsp;-->\r\n" +
                        "                                                </div>\r\n" +
                        "                                            </div>\r\n" +
                        "                                            <div id=\"nodeList\">\r\n" +
                        "                                                <!--&nbsp;-->\r\n" +
                        "                                            </div>\r\n" +
                        "                                        </div>\r\n" +
                        "                                    </div>\r\n" +
                        "                                    <div class=\"rightCol\">\r\n" +
                        "                                        <div id=\"editList\">\r\n" +
                        "                                            <div class=\"\" id=\"selectorEdit\">\r\n" +
                        "                                                <h6 id=\"title_filterSelector\" class=\"title_filter\">\r\n" +
                        "                                                    <!--&nbsp;-->\r\n" +
                        "                                                </h6>\r\n" +
                        "                                                <div class=\"filter_entry\">\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <label id=\"label_type_selector\">\r\n" +
                        "                                                            Type</label>\r\n" +
                        "                                                        <select id=\"ddl_type_selector\">\r\n" +
                        "                                                            <!--&nbsp;-->\r\n" +
                        "                                                        </select>\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <label id=\"label_resources_selector\">\r\n" +
                        "                                                            Resources</label>\r\n" +
                        "                                                        <span id=\"checkboxs_resource_selector\">\r\n" +
                        "                                                            <input type=\"checkbox\" value='analog' /><span>"));

            #line default
            #line hidden
            
            #line 103 "~/UC/PopupFilterAdaptive.ascx"
            // Alias of the user control used for the analog label.
            global::ASP.uc_popupfilteradaptive_ascx @__ctrl6 = @__ctrl;

            #line default
            #line hidden
            
            #line 103 "~/UC/PopupFilterAdaptive.ascx"
            System.Web.UI.WebControls.Literal @__ctrl7;

            #line default
            #line hidden
            // Built just when the open span from the previous literal needs its contents.
            @__ctrl7 = this.@__BuildControlresource_selector_type_analog();

            #line 103 "~/UC/PopupFilterAdaptive.ascx"
            // Fills the analog checkbox's span with the Literal's Text.
            @__ctrl6.AddParsedSubObject(@__ctrl7);

            #line default
            #line hidden
            
            #line 103 "~/UC/PopupFilterAdaptive.ascx"
            // Closes the analog span, breaks the line, and writes the digital checkbox with an
            // open span for the next Literal.
            @__ctrl6.AddParsedSubObject(new System.Web.UI.LiteralControl("</span><br />\r\n" +
                        "                                                            <input type=\"checkbox\" value='digital' /><span>"));

            #line default
            #line hidden
            
            #line 106 "~/UC/PopupFilterAdaptive.ascx"
            // Alias of the user control used for the digital label.
            global::ASP.uc_popupfilteradaptive_ascx @__ctrl8 = @__ctrl;

            #line default
            #line hidden
            
            #line 106 "~/UC/PopupFilterAdaptive.ascx"
            System.Web.UI.WebControls.Literal @__ctrl9;

            #line default
            #line hidden
            // Builds the digital label once the span for it is open.
            @__ctrl9 = this.@__BuildControlresource_selector_type_digital();

            #line 106 "~/UC/PopupFilterAdaptive.ascx"
            // Places the digital Literal inside the span just opened.
            @__ctrl8.AddParsedSubObject(@__ctrl9);

            #line default
            #line hidden
            
            #line 106 "~/UC/PopupFilterAdaptive.ascx"
            // Closes the digital span and opens the status checkbox's span in the same way.
            @__ctrl8.AddParsedSubObject(new System.Web.UI.LiteralControl("</span><br />\r\n" +
                        "                                                            <input type=\"checkbox\" value='status' /><span>"));

            #line default
            #line hidden
            
            #line 109 "~/UC/PopupFilterAdaptive.ascx"
            // Alias of the user control used for the status label.
            global::ASP.uc_popupfilteradaptive_ascx @__ctrl10 = @__ctrl;

            #line default
            #line hidden
            
            #line 109 "~/UC/PopupFilterAdaptive.ascx"
            System.Web.UI.WebControls.Literal @__ctrl11;

            #line default
            #line hidden
            // The status label is built in its turn, third of the four.
            @__ctrl11 = this.@__BuildControlresource_selector_type_status();

            #line 109 "~/UC/PopupFilterAdaptive.ascx"
            // Puts the status Literal inside its span, still as a direct child of the user
            // control.
            @__ctrl10.AddParsedSubObject(@__ctrl11);

            #line default
            #line hidden
            
            #line 109 "~/UC/PopupFilterAdaptive.ascx"
            // Closes the status span and writes the alarm checkbox with its open span.
            @__ctrl10.AddParsedSubObject(new System.Web.UI.LiteralControl("</span><br />\r\n" +
                        "                                                            <input type=\"checkbox\" value='alarm' /><span>"));

            #line default
            #line hidden
            
            #line 112 "~/UC/PopupFilterAdaptive.ascx"
            // Alias of the user control used for the alarm label.
            global::ASP.uc_popupfilteradaptive_ascx @__ctrl12 = @__ctrl;

            #line default
            #line hidden
            
            #line 112 "~/UC/PopupFilterAdaptive.ascx"
            System.Web.UI.WebControls.Literal @__ctrl13;

            #line default
            #line hidden
            // Builds the last resource-type label.
            @__ctrl13 = this.@__BuildControlresource_selector_type_alarm();

            #line 112 "~/UC/PopupFilterAdaptive.ascx"
            // Adds the alarm Literal inside the span that the previous literal left open.
            @__ctrl12.AddParsedSubObject(@__ctrl13);

            #line default
            #line hidden
            
            #line 112 "~/UC/PopupFilterAdaptive.ascx"
            // Closes the alarm span and the checkbox group, then writes the selector save button
            // and the interface, device and resource editor panels, all client-side HTML with
            // fixed ids. It closes the editor and border wrappers and ends inside a newly opened
            // bottom div, where the toolbar anchors go.
            @__ctrl12.AddParsedSubObject(new System.Web.UI.LiteralControl("</span><br />\r\n" +
                        "                                                        </span>\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <input value=\"Save\" type=\"button\" id=\"btn_save_selector\" />\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                </div>\r\n" +
                        "                                            </div>\r\n" +
                        "                                            <div class=\"\" id=\"interfaceEdit\">\r\n" +
                        "                                                <h6 id=\"title_quickSetInterface\" class=\"title_quick_get\">\r\n" +
                        "                                                    <!--&nbsp;-->\r\n" +
                        "                                                </h6>\r\n" +
                        "                                                <div class=\"quick_get_entry\">\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <label id=\"title_attributeInterface\">\r\n" +
                        "                                                            Attribute</label>\r\n" +
                        "                                                        <select id=\"ddl_attr_interface\">\r\n" +
                        "                                                            <!--&nbsp;-->\r\n" +
                        "                                                        </select>\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <label id=\"title_valueInterface\">\r\n" +
                        "                                                            Value\r\n" +
                        "                                                        </label>\r\n" +
                        "                                                        <select id=\"ddl_value_interface\">\r\n" +
                        "                                                            <!--&nbsp;-->\r\n" +
                        "                                                        </select>\r\n" +
                        "                                                        <img alt=\"Please wait\" id=\"pl_icon_quick_interface\" src=\"/media/img/Others/ActionSheduler/ddl_update.gif\" />\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <input value=\"Set value\" type=\"button\" id=\"btn_set_interface\" />\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                </div>\r\n" +
                        "                                                <h6 id=\"title_filterInterface\" class=\"title_filter\">\r\n" +
                        "                                                    <!--&nbsp;-->\r\n" +
                        "                                                </h6>\r\n" +
                        "                                                <div class=\"filter_entry\">\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <label id=\"label_id_interface\">\r\n" +
                        "                                                            ID</label>\r\n" +
                        "                                                        <input type=\"text\" id=\"filter_interface_id\" />\r\n" +
                        "                                                        <img alt=\"Warning Icon\" id=\"val_id_interface\" src=\"/media/img/Others/ActionSheduler/validation_warning.gif\" />\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <label id=\"label_name_interface\">\r\n" +
                        "                                                            Name</label>\r\n" +
                        "                                                        <input type=\"text\" id=\"filter_interface_name\" />\r\n" +
                        "                                                        <img alt=\"Warning Icon\" id=\"val_name_interface\" src=\"/media/img/Others/ActionSheduler/validation_warning.gif\" />\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <input type=\"button\" value=\"save\" id=\"btn_save_interface\" />\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                </div>\r\n" +
                        "                                            </div>\r\n" +
                        "                                            <div class=\"\" id=\"deviceEdit\">\r\n" +
                        "                                                <h6 id=\"title_quickSetDevice\" class=\"title_quick_get\">\r\n" +
                        "                                                    <!--&nbsp;-->\r\n" +
                        "                                                </h6>\r\n" +
                        "                                                <div class=\"quick_get_entry\">\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <label id=\"title_attributeDevice\">\r\n" +
                        "                                                            Attribute</label>\r\n" +
                        "                                                        <select id=\"ddl_attr_device\">\r\n" +
                        "                                                            <!--&nbsp;-->\r\n" +
                        "                                                        </select>\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <label id=\"title_interfaceDevice\">\r\n" +
                        "                                                            Interface</label>\r\n" +
                        "                                                        <select id=\"ddl_interface_device\">\r\n" +
                        "                                                            <!--&nbsp;-->\r\n" +
                        "                                                        </select>\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <label id=\"title_valueDevice\">\r\n" +
                        "                                                            Value</label>\r\n" +
                        "                                                        <select id=\"ddl_value_device\">\r\n" +
                        "                                                            <!--&nbsp;-->\r\n" +
                        "                                                        </select>\r\n" +
                        "                                                        <img alt=\"Please wait\" id=\"pl_icon_quick_device\" src=\"/media/img/Others/ActionSheduler/ddl_update.gif\" />\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <input value=\"Set value\" type=\"button\" id=\"btn_set_device\" />\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                </div>\r\n" +
                        "                                                <h6 id=\"title_filterDevice\" class=\"title_filter\">\r\n" +
                        "                                                    <!--&nbsp;-->\r\n" +
                        "                                                </h6>\r\n" +
                        "                                                <div class=\"filter_entry\">\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <label id=\"label_address_device\">\r\n" +
                        "                                                            Overwriteress</label>\r\n" +
                        "                                                        <input type=\"text\" id=\"filter_device_address\" />\r\n" +
                        "                                                        <img alt=\"Warning Icon\" id=\"val_address_device\" src=\"/media/img/Others/ActionSheduler/validation_warning.gif\" />\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <label id=\"label_model_device\">\r\n" +
                        "                                                            Model</label>\r\n" +
                        "                                                        <input type=\"text\" id=\"filter_device_model\" />\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <label id=\"label_name_device\">\r\n" +
                        "                                                            Name</label>\r\n" +
                        "                                                        <input type=\"text\" id=\"filter_device_name\" />\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <input type=\"button\" value=\"save\" id=\"btn_save_device\" />\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                </div>\r\n" +
                        "                                            </div>\r\n" +
                        "                                            <div class=\"\" id=\"resourceEdit\">\r\n" +
                        "                                                <h6 id=\"title_filterResource\" class=\"title_filter\">\r\n" +
                        "                                                    <!--&nbsp;-->\r\n" +
                        "                                                </h6>\r\n" +
                        "                                                <div class=\"filter_entry\">\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <label id=\"label_id_resource\">\r\n" +
                        "                                                            ID</label>\r\n" +
                        "                                                        <input type=\"text\" id=\"filter_resource_id\" />\r\n" +
                        "                                                        <img alt=\"Warning Icon\" id=\"val_id_resource\" src=\"/media/img/Others/ActionSheduler/validation_warning.gif\" />\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <label id=\"label_name_resource\">\r\n" +
                        "                                                            Name</label>\r\n" +
                        "                                                        <input type=\"text\" id=\"filter_resource_name\" />\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <label id=\"label_type_resource\">\r\n" +
                        "                                                            Type</label>\r\n" +
                        "                                                        <select id=\"ddl_type_resource\">\r\n" +
                        "                                                            <!--&nbsp;-->\r\n" +
                        "                                                        </select>\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                    <p>\r\n" +
                        "                                                        <input type=\"button\" value=\"save\" id=\"btn_save_resource\" />\r\n" +
                        "                                                    </p>\r\n" +
                        "                                                </div>\r\n" +
                        "                                            </div>\r\n" +
                        "                                        </div>\r\n" +
                        "                                    </div>\r\n" +
                        "                                    <div style=\"clear: both\">\r\n" +
                        "                                        <!--&nbsp;-->\r\n" +
                        "                                    </div>\r\n" +
                        "                                </div>\r\n" +
                        "                            </div>\r\n" +
                        "                            <div class=\"bottom_div\">\r\n" +
                        "                                "));

            #line default
            #line hidden
            
            #line 213 "~/UC/PopupFilterAdaptive.ascx"
            // Alias of the user control for the save anchor.
            global::ASP.uc_popupfilteradaptive_ascx @__ctrl14 = @__ctrl;

            #line default
            #line hidden
            
            #line 213 "~/UC/PopupFilterAdaptive.ascx"
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl15;

            #line default
            #line hidden
            // The save anchor is built at this point so it lands first inside the bottom div.
            @__ctrl15 = this.@__BuildControlbtnPopUpFiltersSave();

            #line 213 "~/UC/PopupFilterAdaptive.ascx"
            // Adds the save anchor as the first toolbar control.
            @__ctrl14.AddParsedSubObject(@__ctrl15);

            #line default
            #line hidden
            
            #line 214 "~/UC/PopupFilterAdaptive.ascx"
            // Alias of the user control for the close anchor.
            global::ASP.uc_popupfilteradaptive_ascx @__ctrl16 = @__ctrl;

            #line default
            #line hidden
            
            #line 214 "~/UC/PopupFilterAdaptive.ascx"
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl17;

            #line default
            #line hidden
            // Builds the close anchor, which renders right after save with no markup between them.
            @__ctrl17 = this.@__BuildControlbtnPopUpFiltersClose();

            #line 214 "~/UC/PopupFilterAdaptive.ascx"
            // Attaches the close anchor directly after the save anchor.
            @__ctrl16.AddParsedSubObject(@__ctrl17);

            #line default
            #line hidden
            
            #line 215 "~/UC/PopupFilterAdaptive.ascx"
            // Alias of the user control for the exit anchor.
            global::ASP.uc_popupfilteradaptive_ascx @__ctrl18 = @__ctrl;

            #line default
            #line hidden
            
            #line 215 "~/UC/PopupFilterAdaptive.ascx"
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl19;

            #line default
            #line hidden
            // Builds the exit anchor for the third toolbar slot.
            @__ctrl19 = this.@__BuildControlbtnPopUpFiltersExit();

            #line 215 "~/UC/PopupFilterAdaptive.ascx"
            // Adds the exit anchor after close, keeping the toolbar's left-to-right order.
            @__ctrl18.AddParsedSubObject(@__ctrl19);

            #line default
            #line hidden
            
            #line 216 "~/UC/PopupFilterAdaptive.ascx"
            // Alias of the user control for the copy-from-default anchor.
            global::ASP.uc_popupfilteradaptive_ascx @__ctrl20 = @__ctrl;

            #line default
            #line hidden
            
            #line 216 "~/UC/PopupFilterAdaptive.ascx"
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl21;

            #line default
            #line hidden
            // Builds the copy-from-default anchor for the fourth slot.
            @__ctrl21 = this.@__BuildControlbtnPopUpFiltersCopyFromDefault();

            #line 216 "~/UC/PopupFilterAdaptive.ascx"
            // Adds it after the exit anchor.
            @__ctrl20.AddParsedSubObject(@__ctrl21);

            #line default
            #line hidden
            
            #line 217 "~/UC/PopupFilterAdaptive.ascx"
            // Alias of the user control for the copy-from-device anchor.
            global::ASP.uc_popupfilteradaptive_ascx @__ctrl22 = @__ctrl;

            #line default
            #line hidden
            
            #line 217 "~/UC/PopupFilterAdaptive.ascx"
            System.Web.UI.HtmlControls.HtmlAnchor @__ctrl23;

            #line default
            #line hidden
            // Builds the last toolbar anchor.
            @__ctrl23 = this.@__BuildControlbtnPopUpFiltersCopyFromDevice();

            #line 217 "~/UC/PopupFilterAdaptive.ascx"
            // Adds the final server control of the popup.
            @__ctrl22.AddParsedSubObject(@__ctrl23);

            #line default
            #line hidden
            
            #line 217 "~/UC/PopupFilterAdaptive.ascx"
            // Closes the bottom div and every wrapper the earlier literals opened. These closing
            // tags must stay matched to the opening ones, because that matching is the only thing
            // that turns the flat list of children into one nested popup.
            @__ctrl.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n" +
                        "                            </div>\r\n" +
                        "                        </div>\r\n" +
                        "                    </div>\r\n" +
                        "                </div>\r\n" +
                        "            </div>\r\n" +
                        "        </div>\r\n" +
                        "    </div>\r\n" +
                        "</div>"));

            #line default
            #line hidden
        }
        #endregion

        /// <summary>Initialize the control framework.</summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void FrameworkInitialize() {
            // The base runs first so that its framework setup is complete before any child is
            // created.
            base.FrameworkInitialize();
            // Once this returns, every inherited control member named in the builders is assigned
            // and attached in render order, ready for the rest of the control's lifecycle.
            this.@__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
