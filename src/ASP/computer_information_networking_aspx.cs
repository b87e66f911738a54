/*
 * Builds the server-side control tree for a network settings form shown inside the
 * WorkingArea.master layout. The constructor stores, once in static fields, the list of page,
 * master and user-control files the page depends on. FrameworkInitialize then builds the tree,
 * attaches that list and turns on request validation. __BuildControlTree sets the master and
 * registers five content templates, each backed by a builder method that fills one placeholder.
 * Each builder creates one control, stores it in the matching inherited field and sets its ID and
 * any fixed properties; no values are loaded or saved here.
 */
#pragma warning disable 1591

namespace ASP
{
    
    /// <summary>
    /// computer_information_networking_aspx
    /// </summary>
    public class computer_information_networking_aspx : Dalvato.Go.Presentation.Web.Computer.Information_Networking, System.Web.SessionState.IRequiresSessionState, System.Web.IHttpHandler
    {
        /// <summary>
        /// Set once the dependency list has been built. Never reset.
        /// </summary>
        private static bool __initialized;
        
        /// <summary>
        /// Holds the object returned by GetWrappedFileDependencies for the sixteen paths below. It
        /// is typed as object because it is only handed back to AddWrappedFileDependencies in
        /// FrameworkInitialize. Being static, one value is shared by every page object. It stays
        /// null until the first constructor runs, and FrameworkInitialize runs only after
        /// construction, so it is already set when it is read.
        /// </summary>
        private static object __fileDependencies;
        
        /// <summary>
        /// computer_information_networking_aspx Constructor
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public computer_information_networking_aspx()
        {
            // Set on every instance rather than inside the one-time block, because it is
            // per-object state. It names the same file as entry 6 of the dependency list, so if
            // the page moves, both strings must change together.
            this.AppRelativeVirtualPath = "~/Computer/Information_Networking.aspx";
            // The dependency list is built only on the first construction and then shared through
            // the static fields by every later instance.
            if ((computer_information_networking_aspx.__initialized == false))
            {
                // All sixteen entries must name files the page really uses. The array size must
                // match the number of entries, or an index is left null or an assignment throws.
                string[] fileList = new string[16];
                // Order carries no meaning here, and each entry is an app-relative path starting
                // with ~/. Fourteen entries are user controls, one is this page and one is the
                // master. Every user-control type that a builder below creates appears somewhere
                // in this list.
                fileList[0] = "~/UC/SubtabMenuComputerInfo.ascx";
                fileList[1] = "~/UC/SettingsBoolean.ascx";
                fileList[2] = "~/UC/GeneralMessage.ascx";
                fileList[3] = "~/UC/SettingsDropDownList.ascx";
                // MngLevSub, like MenuGeneral, WebApiStats, SubtabItem and SettingsAutoText
                // further down, is not created by any builder in this class. Listing it still ties
                // this page to that file, so an edit to it invalidates this page as well.
                fileList[4] = "~/UC/MngLevSub.ascx";
                fileList[5] = "~/UC/ToolBar.ascx";
                // The page lists its own markup file, so an edit to it is detected the same way as
                // an edit to any of the controls.
                fileList[6] = "~/Computer/Information_Networking.aspx";
                fileList[7] = "~/UC/PageTitle.ascx";
                fileList[8] = "~/UC/GenericClientServerConnector.ascx";
                // Must name the same master as MasterPageFile in __BuildControlTree. Otherwise an
                // edit to the master actually used would not be tracked for this page.
                fileList[9] = "~/WorkingArea.master";
                fileList[10] = "~/UC/MenuGeneral.ascx";
                fileList[11] = "~/UC/WebApiStats.ascx";
                fileList[12] = "~/UC/SettingsNumber.ascx";
                fileList[13] = "~/UC/SubtabItem.ascx";
                fileList[14] = "~/UC/SettingsAutoText.ascx";
                // SettingsText backs three controls on this page (proxy address, user and
                // password), but it is listed once, because a dependency is per file, not per use.
                fileList[15] = "~/UC/SettingsText.ascx";
                // The wrapped form is what AddWrappedFileDependencies later expects, so the raw
                // string array is not stored.
                global::ASP.computer_information_networking_aspx.__fileDependencies = this.GetWrappedFileDependencies(fileList);
                // The flag is raised only after the list is stored. A later construction on the
                // same thread that skips the block therefore always finds __fileDependencies in
                // place.
                global::ASP.computer_information_networking_aspx.__initialized = true;
            }
        }
        
        /// <summary>
        /// Typed access to the profile. The cast fails if the configured profile is not a
        /// DefaultProfile.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            // Reads Context.Profile on every access. Nothing is cached in the page, so each read
            // reflects the current request's context.
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Typed access to the application instance. It assumes the running application object is
        /// global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
            // Like Profile, the value is fetched from Context each time. Because the cast is
            // direct, a mismatched type throws InvalidCastException at the first access, not when
            // the page is constructed.
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Creates the toolbar user control for the ToolbarArea placeholder. It is called only by
        /// __BuildControlContent2, stores the control in the inherited ToolBar1 field and returns
        /// it. Nothing here adds it to a parent, so until the caller does, the control stays
        /// outside the page tree.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_toolbar_ascx __BuildControlToolBar1()
        {
            global::ASP.uc_toolbar_ascx @__ctrl;
            // When an activator is registered, every control on the page is taken from it.
            // Otherwise the control is created with new. The same pattern repeats in every builder
            // below.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                // GetService returns object, so the result is cast to the exact control type. If
                // the registered activator returns some other type, the cast throws and the page
                // fails to build. The plain constructor is used only when no activator is
                // registered at all.
                @__ctrl = ((global::ASP.uc_toolbar_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_toolbar_ascx))));
            }
            else
            {
                @__ctrl = new global::ASP.uc_toolbar_ascx();
            }
            // The field is filled before any property is set, so the field and the returned object
            // are one and the same control. Page code can then reach it through ToolBar1 without
            // searching the tree.
            this.ToolBar1 = @__ctrl;
            // The user control is bound to the page before its ID and properties are set, so its
            // own child tree exists when those properties are applied.
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ToolBar1";
            // Shows the edit and save commands. The client script hooks 'ToolBar1$ilbEdit', which
            // exists only while these commands are visible.
            @__ctrl.PageEditCommandsVisible = true;
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills the ToolbarArea placeholder. The argument is the container the master creates for
        /// that placeholder. Adding through IParserAccessor appends children in the order written,
        /// so the toolbar renders between two whitespace literals.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent2(System.Web.UI.Control __ctrl)
        {
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            // The toolbar is built and assigned to ToolBar1 before it is added to the content
            // area.
            global::ASP.uc_toolbar_ascx @__ctrl1 = this.__BuildControlToolBar1();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Creates the sub-tab menu for the SubtabsArea placeholder. Only the ID is set, and no
        /// property is passed to the control from this page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_subtabmenucomputerinfo_ascx __BuildControlSubtabComputerInfo1()
        {
            global::ASP.uc_subtabmenucomputerinfo_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::ASP.uc_subtabmenucomputerinfo_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_subtabmenucomputerinfo_ascx))));
            }
            else
            {
                @__ctrl = new global::ASP.uc_subtabmenucomputerinfo_ascx();
            }
            this.SubtabComputerInfo1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "SubtabComputerInfo1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills SubtabsArea with the sub-tab menu framed by whitespace. It has the same shape as
        /// the toolbar content builder.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent4(System.Web.UI.Control __ctrl)
        {
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::ASP.uc_subtabmenucomputerinfo_ascx @__ctrl1 = this.__BuildControlSubtabComputerInfo1();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Creates a Literal for the CssArea placeholder. No Text is set here, so it renders
        /// nothing until Text is assigned through the modalPopupCSSLink field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControlmodalPopupCSSLink()
        {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.modalPopupCSSLink = @__ctrl;
            // A plain literal only needs its template owner. Skins are applied only to the radios
            // and text boxes.
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "modalPopupCSSLink";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills CssArea. Its only server control is modalPopupCSSLink, so any stylesheet markup in
        /// that area comes from that literal's Text.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlCss1(System.Web.UI.Control __ctrl)
        {
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::System.Web.UI.WebControls.Literal @__ctrl1 = this.__BuildControlmodalPopupCSSLink();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Creates the message user control. It renders at the top of ContentArea, right after the
        /// script block, and is called only from __BuildControlContent3.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_generalmessage_ascx __BuildControlGeneralMessage1()
        {
            global::ASP.uc_generalmessage_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::ASP.uc_generalmessage_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_generalmessage_ascx))));
            }
            else
            {
                @__ctrl = new global::ASP.uc_generalmessage_ascx();
            }
            this.GeneralMessage1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GeneralMessage1";
            // The extra CSS class is passed as an attribute, not a typed property, so the message
            // control reads it by the name "ExtraCssClass".
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("ExtraCssClass", "actionfeedback");
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the connector user control that heads the record-detail cell, above both hidden
        /// panels. Only the ID is passed to it from this page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_genericclientserverconnector_ascx __BuildControlGenericClientServerConnector1()
        {
            global::ASP.uc_genericclientserverconnector_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::ASP.uc_genericclientserverconnector_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_genericclientserverconnector_ascx))));
            }
            else
            {
                @__ctrl = new global::ASP.uc_genericclientserverconnector_ascx();
            }
            this.GenericClientServerConnector1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "GenericClientServerConnector1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the heading literal inside the h5 of the address panel, Blockquote1. Like every
        /// Literal on this page, it starts with no Text, so the heading is blank unless Text is
        /// assigned through the IPTitle field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControlIPTitle()
        {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.IPTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "IPTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the label for the IPDHCP radio. It goes in the header cell of the first row of
        /// the address panel's layout table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControllitIPDHCP()
        {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litIPDHCP = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litIPDHCP";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the IPDHCP radio, the choice under which the script disables the address boxes.
        /// Checked is not set here, so on a first request neither radio in the IP group is selected
        /// unless it is set through the field. On a postback each radio takes its state from the
        /// posted group value.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.RadioButton __BuildControlIPDHCP()
        {
            global::System.Web.UI.WebControls.RadioButton @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.RadioButton)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.RadioButton))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.RadioButton();
            }
            this.IPDHCP = @__ctrl;
            @__ctrl.TemplateControl = this;
            // The theme skin is applied before the ID and page-specific properties, so the values
            // set below override the skin.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "IPDHCP";
            // The shared group name "IP" makes IPDHCP and IPSpecific mutually exclusive. The DNS
            // radios use the separate group "DNS", so one choice is made per section.
            @__ctrl.GroupName = "IP";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the label for IPSpecific. It sits in the second row of the address panel,
        /// directly above the row that holds the tableAddressTriad table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControllitIPSpecific()
        {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litIPSpecific = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litIPSpecific";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the IPSpecific radio. Its handler in the script is the only place that reaches
        /// into the DNS group, so it is the choice that determines whether DNSDHCP can be picked on
        /// the client.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.RadioButton __BuildControlIPSpecific()
        {
            global::System.Web.UI.WebControls.RadioButton @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.RadioButton)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.RadioButton))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.RadioButton();
            }
            this.IPSpecific = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "IPSpecific";
            // Must keep the same group name as IPDHCP, or both radios could be checked at once.
            @__ctrl.GroupName = "IP";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the label for the address row. This label and the four other row labels (mask,
        /// gateway and the two DNS rows) each sit in a header cell beside their four boxes.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControllitIP()
        {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litIP = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litIP";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the first of four octet boxes for the address, in left-to-right order IP1 to
        /// IP4. No MaxLength is set on any octet box, so a box takes text of any length.
        /// setSocksPort is the only control on the page given a length limit.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlIP1()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.IP1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "IP1";
            // The "IPs" class is shared by all sixteen octet boxes (address, mask, gateway and
            // both DNS servers), so styling changes affect every one of them.
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the second address octet box. Like IP1, it sits inside tableAddressTriad, so the
        /// script disables it when IPDHCP is clicked and enables it when IPSpecific is clicked.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlIP2()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.IP2 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "IP2";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the third address octet box. In the content builder, a dot literal separates it
        /// from IP2.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlIP3()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.IP3 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "IP3";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the fourth and last address octet box, which closes the address row of
        /// tableAddressTriad.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlIP4()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.IP4 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "IP4";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the label for the mask row, the second row of tableAddressTriad.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControllitMask()
        {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litMask = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litMask";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the first mask octet box. The mask boxes share the IPs class and the enclosing
        /// table with the address boxes, so the script enables and disables all eight together.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlIPMask1()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.IPMask1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "IPMask1";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the second mask octet box. It renders between IPMask1 and IPMask3.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlIPMask2()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.IPMask2 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "IPMask2";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the third mask octet box.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlIPMask3()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.IPMask3 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "IPMask3";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the fourth mask octet box, which ends the mask row.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlIPMask4()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.IPMask4 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "IPMask4";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the label for the gateway row, the third and last row of tableAddressTriad.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControllitGateway()
        {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litGateway = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litGateway";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the first gateway octet box. The four gateway boxes are the last inputs inside
        /// tableAddressTriad. Every input after them in the markup falls outside the address group
        /// that the script toggles.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlIPGateway1()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.IPGateway1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "IPGateway1";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the second gateway octet box.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlIPGateway2()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.IPGateway2 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "IPGateway2";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the third gateway octet box.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlIPGateway3()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.IPGateway3 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "IPGateway3";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the fourth gateway octet box, which is the final text input in the address
        /// panel.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlIPGateway4()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.IPGateway4 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "IPGateway4";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the heading literal for the DNS panel, Blockquote2. It is the counterpart of
        /// IPTitle in the address panel.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControlDNSTitle()
        {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.DNSTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "DNSTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the label for DNSDHCP, in the first row of the DNS panel's layout table.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControllitDNSDHCP()
        {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litDNSDHCP = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litDNSDHCP";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the DNSDHCP radio. Of the four radios, it is the only one whose disabled state
        /// the script changes. The IPSpecific handler and the edit link both do so, which ties its
        /// availability to the IP group.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.RadioButton __BuildControlDNSDHCP()
        {
            global::System.Web.UI.WebControls.RadioButton @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.RadioButton)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.RadioButton))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.RadioButton();
            }
            this.DNSDHCP = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DNSDHCP";
            // The group "DNS" is independent of "IP". Only the client script couples the two
            // sections.
            @__ctrl.GroupName = "DNS";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the label for DNSSpecific, in the row just above the one that holds tblDns.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControllitDNSSpecific()
        {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litDNSSpecific = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litDNSSpecific";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the DNSSpecific radio. It is the only radio that the script checks from two
        /// places: a click in any tblDns box, and the IPSpecific handler.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.RadioButton __BuildControlDNSSpecific()
        {
            global::System.Web.UI.WebControls.RadioButton @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.RadioButton)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.RadioButton))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.RadioButton();
            }
            this.DNSSpecific = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DNSSpecific";
            // Must match DNSDHCP's group name for the pair to stay exclusive.
            @__ctrl.GroupName = "DNS";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the label for the first DNS server row inside tblDns.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControllitDNS1()
        {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litDNS1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litDNS1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the first octet box of the first DNS server. The DNS boxes share the IPs class
        /// but live in tblDns, so the DNS radios toggle them apart from the address group.
        /// IPSpecific re-enables both groups at once.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlDNS1IP1()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.DNS1IP1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DNS1IP1";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the second octet box of the first DNS server.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlDNS1IP2()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.DNS1IP2 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DNS1IP2";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the third octet box of the first DNS server.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlDNS1IP3()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.DNS1IP3 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DNS1IP3";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the fourth octet box of the first DNS server, which ends the first row of
        /// tblDns.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlDNS1IP4()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.DNS1IP4 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DNS1IP4";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the label for the second DNS server row, the last row of tblDns.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControllitDNS2()
        {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litDNS2 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litDNS2";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the first octet box of the second DNS server. The DNS2IP boxes mirror DNS1IP1 to
        /// DNS1IP4 in layout and settings.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlDNS2IP1()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.DNS2IP1 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DNS2IP1";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the second octet box of the second DNS server.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlDNS2IP2()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.DNS2IP2 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DNS2IP2";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the third octet box of the second DNS server.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlDNS2IP3()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.DNS2IP3 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DNS2IP3";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the fourth octet box of the second DNS server, which is the last text box in the
        /// DNS panel.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.TextBox __BuildControlDNS2IP4()
        {
            global::System.Web.UI.WebControls.TextBox @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.TextBox)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.TextBox))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.TextBox();
            }
            this.DNS2IP4 = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "DNS2IP4";
            @__ctrl.CssClass = "IPs";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the heading literal of the proxy section. It sits in the only one of the three
        /// panels rendered without display:none, so this section shows on load.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControllitSocksTitle()
        {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else
            {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            this.litSocksTitle = @__ctrl;
            @__ctrl.TemplateControl = this;
            @__ctrl.ID = "litSocksTitle";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the first settings control in the proxy table, a drop-down type. No items or
        /// selection are given here; only the ID is set.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsdropdownlist_ascx __BuildControlsetDomainResolutionPolicy()
        {
            global::ASP.uc_settingsdropdownlist_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::ASP.uc_settingsdropdownlist_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsdropdownlist_ascx))));
            }
            else
            {
                @__ctrl = new global::ASP.uc_settingsdropdownlist_ascx();
            }
            this.setDomainResolutionPolicy = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "setDomainResolutionPolicy";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the second settings control in the proxy table, a boolean type. Like most of the
        /// settings controls, it is configured by ID alone. Only setSocksPort and setSocksPassword
        /// receive an extra property.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsboolean_ascx __BuildControlsetIgnoreProxyOnLocalAddresses()
        {
            global::ASP.uc_settingsboolean_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::ASP.uc_settingsboolean_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsboolean_ascx))));
            }
            else
            {
                @__ctrl = new global::ASP.uc_settingsboolean_ascx();
            }
            this.setIgnoreProxyOnLocalAddresses = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "setIgnoreProxyOnLocalAddresses";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the third settings control, a boolean of the same type as
        /// setIgnoreProxyOnLocalAddresses. The two differ only by ID and field.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsboolean_ascx __BuildControlsetSocksAuthEnabled()
        {
            global::ASP.uc_settingsboolean_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::ASP.uc_settingsboolean_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsboolean_ascx))));
            }
            else
            {
                @__ctrl = new global::ASP.uc_settingsboolean_ascx();
            }
            this.setSocksAuthEnabled = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "setSocksAuthEnabled";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the second drop-down settings control, which shares its type with
        /// setDomainResolutionPolicy.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsdropdownlist_ascx __BuildControlsetSocksProtVersion()
        {
            global::ASP.uc_settingsdropdownlist_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::ASP.uc_settingsdropdownlist_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsdropdownlist_ascx))));
            }
            else
            {
                @__ctrl = new global::ASP.uc_settingsdropdownlist_ascx();
            }
            this.setSocksProtVersion = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "setSocksProtVersion";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the text settings control for the proxy address. Unlike setSocksPort, it gets no
        /// length limit here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingstext_ascx __BuildControlsetSocksAddress()
        {
            global::ASP.uc_settingstext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::ASP.uc_settingstext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingstext_ascx))));
            }
            else
            {
                @__ctrl = new global::ASP.uc_settingstext_ascx();
            }
            this.setSocksAddress = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "setSocksAddress";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the numeric settings control for the proxy port. It is one of only two settings
        /// controls given a property beyond the ID.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingsnumber_ascx __BuildControlsetSocksPort()
        {
            global::ASP.uc_settingsnumber_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::ASP.uc_settingsnumber_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingsnumber_ascx))));
            }
            else
            {
                @__ctrl = new global::ASP.uc_settingsnumber_ascx();
            }
            this.setSocksPort = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "setSocksPort";
            // Five characters fit the largest port, 65535. The length limit does not bound the
            // numeric value, so for example 99999 still fits.
            @__ctrl.MaxLength = 5;
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the text settings control for the proxy user. IsPasswordTypeText is not set
        /// here, unlike on setSocksPassword.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingstext_ascx __BuildControlsetSocksUser()
        {
            global::ASP.uc_settingstext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::ASP.uc_settingstext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingstext_ascx))));
            }
            else
            {
                @__ctrl = new global::ASP.uc_settingstext_ascx();
            }
            this.setSocksUser = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "setSocksUser";
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the text settings control for the proxy password. It has the same type as
        /// setSocksAddress and setSocksUser, and only the password flag sets it apart.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_settingstext_ascx __BuildControlsetSocksPassword()
        {
            global::ASP.uc_settingstext_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::ASP.uc_settingstext_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_settingstext_ascx))));
            }
            else
            {
                @__ctrl = new global::ASP.uc_settingstext_ascx();
            }
            this.setSocksPassword = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "setSocksPassword";
            // Renders the proxy password as a password-type input, so the typed text is masked in
            // the browser.
            @__ctrl.IsPasswordTypeText = true;
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills ContentArea, the main form. It alternates HTML literals with controls, and the
        /// order of the AddParsedSubObject calls is the render order. Moving one call therefore
        /// moves its control into another cell, row or table of the surrounding markup.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent3(System.Web.UI.Control __ctrl)
        {
            // The cast is done once and kept in a local, because this builder adds far more
            // children than the small content builders, which cast on each call.
            System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));
            // This script finds elements by the literal ids 'IPDHCP', 'IPSpecific', 'DNSDHCP',
            // 'DNSSpecific', 'tableAddressTriad', 'tblDns' and 'ToolBar1$ilbEdit'. Renaming any of
            // those controls or tables breaks the client behaviour without a server error. The
            // rules it keeps: clicking a box in either table selects that table's "specific"
            // radio; choosing IPDHCP disables the address boxes and re-enables DNSDHCP; choosing
            // IPSpecific enables both tables, forces DNSSpecific and disables DNSDHCP, so a fixed
            // address never goes with automatic DNS; choosing DNSDHCP or DNSSpecific disables or
            // enables only the DNS boxes. The edit toolbar link reapplies the DNSDHCP lock from
            // the current IP choice.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n\t\twindow.addEvent(\'domready\',function() {\r\n\t\t\t\tvar myClientDataEntry = new clientDataEntry(\'single\');\r\n\r\n//\t\t\t\tvar tdiv = document.getElement(\'div#WkaToolbarArea\');\r\n//\t\t\t\tvar asave = document.getElements(\'a.watGenericSave\', tdiv);\r\n//\r\n//\t\t\t\tasave.each(function(aobj) {\r\n//\t\t\t\t    aobj.addEvent(\'click\', function() {\r\n//\t\t\t\t        setTimeout(\'location.replace = \"http://10.39.4.103/Login.aspx\";\', 6000);\r\n//\t\t\t\t    });\r\n//\t\t\t\t});\r\n//\r\n\r\n\t            document.getElements(\'input[type=text]\', \'tableAddressTriad\').each(function(tip) {\r\n\t                tip.addEvent(\'click\', function() {\r\n\t                    $(\'IPSpecific\').checked = true;\r\n\t                    //alert(\'IP\');\r\n\t                    //document.getElements(\'input[type=text]\', \'tblDns\').each(function(tds) {\r\n\t                    //    tds.disabled = true;\r\n\t                    //});\r\n\t                });\r\n\t            });\r\n\r\n\t            document.getElements(\'input[type=text]\', \'tblDns\').each(function(tds) {\r\n\t                tds.addEvent(\'click\', function() {\r\n\t                    $(\'DNSSpecific\').checked = true;\r\n\t                    //alert(\'DNS\');\r\n\t                });\r\n\t            });\r\n\r\n\t            // click on radio button IPDHCP\r\n\t            $$(\'input#IPDHCP\').each(function(rid) {\r\n\t                rid.addEvent(\'click\', function() {\r\n\t                    document.getElements(\'input[type=text]\', \'tableAddressTriad\').each(function(tad) {\r\n\t                        tad.disabled = true;\r\n\t                    });\r\n\t                    $(\'DNSDHCP\').disabled = false;\r\n\t                });\r\n\t            });\r\n\t            // click on radio button IPSpecific\r\n\t            $$(\'input#IPSpecific\').each(function(rid) {\r\n\t                rid.addEvent(\'click\', function() {\r\n\t                    document.getElements(\'input[type=text]\', \'tableAddressTriad\').each(function(tad) {\r\n\t                        tad.disabled = false;\r\n\t                    });\r\n\t                    document.getElements(\'input[type=text]\', \'tblDns\').each(function(tdn) {\r\n\t                        tdn.disabled = false;\r\n\t                    });\r\n\t                    $(\'DNSSpecific\').checked = true;\r\n\t                    $(\'DNSDHCP\').disabled = true;\r\n\t                });\r\n\t            });\r\n\t            // click on radio button DNSDHCP\r\n\t            $$(\'input#DNSDHCP\').each(function(idd) {\r\n\t                idd.addEvent(\'click\', function() {\r\n\t                    document.getElements(\'input[type=text]\', \'tblDns\').each(function(tdn) {\r\n\t                        tdn.disabled = true;\r\n\t                    });\r\n\t                });\r\n\t            });\r\n\t            // click on radio button DNSSpecific\r\n\t            $$(\'input#DNSSpecific\').each(function(ids) {\r\n\t                ids.addEvent(\'click\', function() {\r\n\t                    document.getElements(\'input[type=text]\', \'tblDns\').each(function(tdn) {\r\n\t                        tdn.disabled = false;\r\n\t                    });\r\n\t                });\r\n\t            });\r\n\r\n\t            // click on edit toolbar link\r\n\t            $(\'ToolBar1$ilbEdit\').addEvent(\'click\',\r\n\t                function() {\r\n\t                        $(\'DNSDHCP\').disabled = $(\'IPSpecific\').checked;\r\n\t                });\r\n\t\t\t});\r\n    </script>\r\n\r\n    "));
            // The message control renders ahead of the box div, outside the data-entry table.
            global::ASP.uc_generalmessage_ascx @__ctrl1 = this.__BuildControlGeneralMessage1();
            __parser.AddParsedSubObject(@__ctrl1);
            // Opens the box div, the wkaDataEntry table and its single detail cell. All the
            // remaining content of this area lives in that one cell.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    <div id=\"box\">\r\n        <table class=\"wkaDataEntry\">\r\n            <tr>\r\n                <td class=\"wdeRecordDetail\">\r\n                    "));
            global::ASP.uc_genericclientserverconnector_ascx @__ctrl2 = this.__BuildControlGenericClientServerConnector1();
            __parser.AddParsedSubObject(@__ctrl2);
            // Opens Blockquote1, the address panel, floated left at half width. Blockquote2 floats
            // right at 48 percent, so the two sit side by side once shown.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                    <p></p>\r\n                    <blockquote id=\"Blockquote1\" class=\"detail\" style=\"width: 50%; float: left; display: none;\">\r\n                        <h5>\r\n                            "));
            global::System.Web.UI.WebControls.Literal @__ctrl3 = this.__BuildControlIPTitle();
            __parser.AddParsedSubObject(@__ctrl3);
            // Closes the heading and opens the panel's layout table: one row for each radio, then
            // a row that holds the nested address table.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h5>\r\n                        <table>\r\n                            <tr>\r\n                                <th>\r\n                                    "));
            global::System.Web.UI.WebControls.Literal @__ctrl4 = this.__BuildControllitIPDHCP();
            __parser.AddParsedSubObject(@__ctrl4);
            // Each radio label sits in a th, and its radio sits in the td beside it.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</th>\r\n                                <td>\r\n                                    "));
            global::System.Web.UI.WebControls.RadioButton @__ctrl5 = this.__BuildControlIPDHCP();
            __parser.AddParsedSubObject(@__ctrl5);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                            </tr>\r\n                            <tr>\r\n                                <th>\r\n                                    "));
            global::System.Web.UI.WebControls.Literal @__ctrl6 = this.__BuildControllitIPSpecific();
            __parser.AddParsedSubObject(@__ctrl6);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</th>\r\n                                <td>\r\n                                    "));
            global::System.Web.UI.WebControls.RadioButton @__ctrl7 = this.__BuildControlIPSpecific();
            __parser.AddParsedSubObject(@__ctrl7);
            // The id tableAddressTriad groups the address, mask and gateway boxes. The script
            // enables or disables everything inside it as one unit.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td>\r\n                                    <table id=\"tableAddressTriad\">\r\n                                        <tr>\r\n                                            <th>\r\n                                                "));
            global::System.Web.UI.WebControls.Literal @__ctrl8 = this.__BuildControllitIP();
            __parser.AddParsedSubObject(@__ctrl8);
            // The address label and its four boxes share one row, and the four boxes share one td.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</th>\r\n                                            <td>\r\n                                                "));
            global::System.Web.UI.WebControls.TextBox @__ctrl9 = this.__BuildControlIP1();
            __parser.AddParsedSubObject(@__ctrl9);
            // A literal dot between the four boxes shows each value as dotted quads. Each box
            // holds one octet.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("."));
            global::System.Web.UI.WebControls.TextBox @__ctrl10 = this.__BuildControlIP2();
            __parser.AddParsedSubObject(@__ctrl10);
            // The dots are plain text, not part of any box. The form therefore posts four separate
            // values for each quad, with no separator.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("."));
            global::System.Web.UI.WebControls.TextBox @__ctrl11 = this.__BuildControlIP3();
            __parser.AddParsedSubObject(@__ctrl11);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("."));
            global::System.Web.UI.WebControls.TextBox @__ctrl12 = this.__BuildControlIP4();
            __parser.AddParsedSubObject(@__ctrl12);
            // Ends the address row and starts the mask row inside tableAddressTriad.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                                        </tr>\r\n                                        <tr>\r\n                                            <th>\r\n                                                "));
            global::System.Web.UI.WebControls.Literal @__ctrl13 = this.__BuildControllitMask();
            __parser.AddParsedSubObject(@__ctrl13);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</th>\r\n                                            <td>\r\n                                                "));
            global::System.Web.UI.WebControls.TextBox @__ctrl14 = this.__BuildControlIPMask1();
            __parser.AddParsedSubObject(@__ctrl14);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("."));
            global::System.Web.UI.WebControls.TextBox @__ctrl15 = this.__BuildControlIPMask2();
            __parser.AddParsedSubObject(@__ctrl15);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("."));
            global::System.Web.UI.WebControls.TextBox @__ctrl16 = this.__BuildControlIPMask3();
            __parser.AddParsedSubObject(@__ctrl16);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("."));
            global::System.Web.UI.WebControls.TextBox @__ctrl17 = this.__BuildControlIPMask4();
            __parser.AddParsedSubObject(@__ctrl17);
            // Ends the mask row and starts the gateway row inside tableAddressTriad.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                                        </tr>\r\n                                        <tr>\r\n                                            <th>\r\n                                                "));
            global::System.Web.UI.WebControls.Literal @__ctrl18 = this.__BuildControllitGateway();
            __parser.AddParsedSubObject(@__ctrl18);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</th>\r\n                                            <td>\r\n                                                "));
            global::System.Web.UI.WebControls.TextBox @__ctrl19 = this.__BuildControlIPGateway1();
            __parser.AddParsedSubObject(@__ctrl19);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("."));
            global::System.Web.UI.WebControls.TextBox @__ctrl20 = this.__BuildControlIPGateway2();
            __parser.AddParsedSubObject(@__ctrl20);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("."));
            global::System.Web.UI.WebControls.TextBox @__ctrl21 = this.__BuildControlIPGateway3();
            __parser.AddParsedSubObject(@__ctrl21);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("."));
            global::System.Web.UI.WebControls.TextBox @__ctrl22 = this.__BuildControlIPGateway4();
            __parser.AddParsedSubObject(@__ctrl22);
            // Both address and DNS panels start with display:none. Something outside this markup
            // must reveal them.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                                        </tr>\r\n                                    </table>\r\n                                </td>\r\n                                <td></td>\r\n                            </tr>\r\n                        </table>\r\n                    </blockquote>\r\n                    <blockquote id=\"Blockquote2\" class=\"detail\" style=\"width: 48%; float: right; display: none;\">\r\n                        <h5>\r\n                            "));
            global::System.Web.UI.WebControls.Literal @__ctrl23 = this.__BuildControlDNSTitle();
            __parser.AddParsedSubObject(@__ctrl23);
            // The DNS panel uses the same layout as the address panel: radio rows first, then a
            // nested table of boxes.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</h5>\r\n                        <table>\r\n                            <tr>\r\n                                <th>\r\n                                    "));
            global::System.Web.UI.WebControls.Literal @__ctrl24 = this.__BuildControllitDNSDHCP();
            __parser.AddParsedSubObject(@__ctrl24);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</th>\r\n                                <td>\r\n                                    "));
            global::System.Web.UI.WebControls.RadioButton @__ctrl25 = this.__BuildControlDNSDHCP();
            __parser.AddParsedSubObject(@__ctrl25);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                            </tr>\r\n                            <tr>\r\n                                <th>\r\n                                    "));
            global::System.Web.UI.WebControls.Literal @__ctrl26 = this.__BuildControllitDNSSpecific();
            __parser.AddParsedSubObject(@__ctrl26);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</th>\r\n                                <td>\r\n                                    "));
            global::System.Web.UI.WebControls.RadioButton @__ctrl27 = this.__BuildControlDNSSpecific();
            __parser.AddParsedSubObject(@__ctrl27);
            // The id tblDns scopes the DNS boxes that the script toggles.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                            </tr>\r\n                            <tr>\r\n                                <td>\r\n                                    <table id=\"tblDns\">\r\n                                        <tr>\r\n                                            <th>\r\n                                                "));
            global::System.Web.UI.WebControls.Literal @__ctrl28 = this.__BuildControllitDNS1();
            __parser.AddParsedSubObject(@__ctrl28);
            // The first DNS row holds its label, then four boxes joined by dots.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</th>\r\n                                            <td>\r\n                                                "));
            global::System.Web.UI.WebControls.TextBox @__ctrl29 = this.__BuildControlDNS1IP1();
            __parser.AddParsedSubObject(@__ctrl29);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("."));
            global::System.Web.UI.WebControls.TextBox @__ctrl30 = this.__BuildControlDNS1IP2();
            __parser.AddParsedSubObject(@__ctrl30);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("."));
            global::System.Web.UI.WebControls.TextBox @__ctrl31 = this.__BuildControlDNS1IP3();
            __parser.AddParsedSubObject(@__ctrl31);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("."));
            global::System.Web.UI.WebControls.TextBox @__ctrl32 = this.__BuildControlDNS1IP4();
            __parser.AddParsedSubObject(@__ctrl32);
            // Ends the first DNS row and starts the second.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                                        </tr>\r\n                                        <tr>\r\n                                            <th>\r\n                                                "));
            global::System.Web.UI.WebControls.Literal @__ctrl33 = this.__BuildControllitDNS2();
            __parser.AddParsedSubObject(@__ctrl33);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</th>\r\n                                            <td>\r\n                                                "));
            global::System.Web.UI.WebControls.TextBox @__ctrl34 = this.__BuildControlDNS2IP1();
            __parser.AddParsedSubObject(@__ctrl34);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("."));
            global::System.Web.UI.WebControls.TextBox @__ctrl35 = this.__BuildControlDNS2IP2();
            __parser.AddParsedSubObject(@__ctrl35);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("."));
            global::System.Web.UI.WebControls.TextBox @__ctrl36 = this.__BuildControlDNS2IP3();
            __parser.AddParsedSubObject(@__ctrl36);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("."));
            global::System.Web.UI.WebControls.TextBox @__ctrl37 = this.__BuildControlDNS2IP4();
            __parser.AddParsedSubObject(@__ctrl37);
            // Closes tblDns and Blockquote2, then opens the full-width proxy blockquote. Its
            // clear: both style places it below both floated panels.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("</td>\r\n                                        </tr>\r\n                                    </table>\r\n                                </td>\r\n                                <td></td>\r\n                            </tr>\r\n                        </table>\r\n                    </blockquote>\r\n                    <p></p>\r\n                    <blockquote class=\"detail\" style=\"width: 100%; clear: both;\">\r\n                        <h5>\r\n                            "));
            global::System.Web.UI.WebControls.Literal @__ctrl38 = this.__BuildControllitSocksTitle();
            __parser.AddParsedSubObject(@__ctrl38);
            // The proxy settings follow in fixed order: resolution policy, local bypass,
            // authentication, protocol version, address, port, user and password.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </h5>\r\n                        <table>\r\n                            "));
            global::ASP.uc_settingsdropdownlist_ascx @__ctrl39 = this.__BuildControlsetDomainResolutionPolicy();
            __parser.AddParsedSubObject(@__ctrl39);
            // Only whitespace separates these controls inside the table element, so whatever rows
            // they render make up the whole content of that table.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            global::ASP.uc_settingsboolean_ascx @__ctrl40 = this.__BuildControlsetIgnoreProxyOnLocalAddresses();
            __parser.AddParsedSubObject(@__ctrl40);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            global::ASP.uc_settingsboolean_ascx @__ctrl41 = this.__BuildControlsetSocksAuthEnabled();
            __parser.AddParsedSubObject(@__ctrl41);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            global::ASP.uc_settingsdropdownlist_ascx @__ctrl42 = this.__BuildControlsetSocksProtVersion();
            __parser.AddParsedSubObject(@__ctrl42);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            global::ASP.uc_settingstext_ascx @__ctrl43 = this.__BuildControlsetSocksAddress();
            __parser.AddParsedSubObject(@__ctrl43);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            global::ASP.uc_settingsnumber_ascx @__ctrl44 = this.__BuildControlsetSocksPort();
            __parser.AddParsedSubObject(@__ctrl44);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            global::ASP.uc_settingstext_ascx @__ctrl45 = this.__BuildControlsetSocksUser();
            __parser.AddParsedSubObject(@__ctrl45);
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                            "));
            global::ASP.uc_settingstext_ascx @__ctrl46 = this.__BuildControlsetSocksPassword();
            __parser.AddParsedSubObject(@__ctrl46);
            // Closes the proxy table and the outer layout. Tags opened in the earlier literals
            // must stay balanced with these.
            __parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                        </table>\r\n                    </blockquote>\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n"));
        }
        
        /// <summary>
        /// Creates the page title user control for PageTitleArea. Only the ID is set.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_pagetitle_ascx __BuildControlPageTitle1()
        {
            global::ASP.uc_pagetitle_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null))
            {
                @__ctrl = ((global::ASP.uc_pagetitle_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_pagetitle_ascx))));
            }
            else
            {
                @__ctrl = new global::ASP.uc_pagetitle_ascx();
            }
            this.PageTitle1 = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "PageTitle1";
            return @__ctrl;
        }
        
        /// <summary>
        /// Fills PageTitleArea with the title control. It has the same shape as the other
        /// single-control content builders.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlContent5(System.Web.UI.Control __ctrl)
        {
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
            global::ASP.uc_pagetitle_ascx @__ctrl1 = this.__BuildControlPageTitle1();
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(@__ctrl1);
            ((System.Web.UI.IParserAccessor)(__ctrl)).AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Called once from FrameworkInitialize with the page itself as the argument, so __ctrl and
        /// this refer to the same object here.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.computer_information_networking_aspx __ctrl)
        {
            // The master must be set before the content templates are added. Each name passed to
            // AddContentTemplate below must match a placeholder in WorkingArea.master, or the page
            // fails to build.
            __ctrl.MasterPageFile = "~/WorkingArea.master";
            // Culture is set before any control is created, so localized text and formats come out
            // in the request's culture.
            this.InitializeCulture();
            // Each content area is filled lazily by its builder method when the master
            // instantiates the matching placeholder.
            this.AddContentTemplate("ToolbarArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent2)));
            // SubtabsArea receives the sub-tab menu. The order of these registrations does not
            // decide where content renders, because the master's placeholders do.
            this.AddContentTemplate("SubtabsArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent4)));
            // CssArea receives only the modalPopupCSSLink literal.
            this.AddContentTemplate("CssArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlCss1)));
            // ContentArea receives the script, the message, the connector and the three settings
            // panels.
            this.AddContentTemplate("ContentArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent3)));
            // PageTitleArea receives the title control.
            this.AddContentTemplate("PageTitleArea", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.__BuildControlContent5)));
            // These whitespace literals lie outside any content area and only keep the page's text
            // layout.
            this.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            this.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            this.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
            this.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        /// <summary>
        /// Runs during page setup, ahead of the life-cycle events. The tree, the dependencies and
        /// validation are therefore in place before Init.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize()
        {
            // The base initialization runs first, so the page infrastructure exists before the
            // tree is built.
            base.FrameworkInitialize();
            // The tree is built before the dependencies are attached and before validation is
            // turned on. All three steps run for every request, unlike the dependency list, which
            // is built only once.
            this.__BuildControlTree(this);
            // Attaches the shared dependency list to this instance, so editing any listed page,
            // user control or master invalidates the cached page.
            this.AddWrappedFileDependencies(computer_information_networking_aspx.__fileDependencies);
            // Request validation runs here, after the control tree is built, so posted values are
            // checked before any control reads them. Posted text that looks like markup, for
            // example in the proxy fields, makes the request fail instead of reaching the page.
            this.Request.ValidateInput();
        }
        
        /// <summary>
        /// A constant, so every instance in every process reports the same type hash for this page.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode()
        {
            // This fixed value identifies the page type in view state. Changing it makes state
            // posted by pages already open in a browser fail to load.
            return 1797647730;
        }
        
        /// <summary>
        /// This is the public entry point required by IHttpHandler. Because the class also
        /// implements IRequiresSessionState, the runtime gives the request read and write access to
        /// session state.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context)
        {
            // Processing is left entirely to the base page.
            base.ProcessRequest(context);
        }
    }
}
#pragma warning restore 1591
