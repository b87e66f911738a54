/*
 * Builds the subtab menu for the networks area. A Panel "WkaSubtabsArea" with CSS class
 * "wkaSubtabsArea" holds three subtab item user controls (sbtTab0, sbtTab1, sbtTab2) and a Literal
 * sbtLock, separated by whitespace literals. A literal with an HTML end comment follows the panel.
 * FrameworkInitialize runs the base setup, then __BuildControlTree, which calls the panel builder.
 * The panel builder calls each child builder in order and stores every control in an inherited
 * field. Adding a tab means adding a builder and a matching field and calling it at the right
 * place in the panel builder.
 */
namespace ASP {
    using Dalvato.Go.Shared.Common;
    using Dalvato.Go.Shared.Constants;
    using System.Web;
    using System.Web.DynamicData;
    using System.Web.Mvc;
    using System.Web.Mvc.Html;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.Services;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Dalvato.Go.Presentation.Web;
    using Dalvato.Go.Presentation.Web.Lab;
    using Dalvato.Go.Presentation.Web.UC;
    using Dalvato.Go.Shared.Cda;
    using Dalvato.Go.Presentation.Web.Fw;
    using Dalvato.Go.Presentation.Web.Model.Table;
    using Dalvato.Go.Presentation.Web.Model.DB.Fm;
    using Dalvato.Go.Presentation.Web.Model.DB.Fw;
    
    
    #line 1 "..\..\UC\SubtabMenuNetworks.ascx"
    public class uc_subtabmenunetworks_ascx : global::Dalvato.Go.Presentation.Web.UC.SubtabMenuNetworks {
        
        /// <summary>
        /// The first constructor call sets this shared flag, and no other member here reads it.
        /// </summary>
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_subtabmenunetworks_ascx() {
            // Relative URLs inside the control resolve against this virtual path.
            this.AppRelativeVirtualPath = "~/UC/SubtabMenuNetworks.ascx";
            if ((global::ASP.uc_subtabmenunetworks_ascx.@__initialized == false)) {
                global::ASP.uc_subtabmenunetworks_ascx.@__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The cast requires the request's profile to be a DefaultProfile, or
                // InvalidCastException is thrown.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // The cast requires the application object to be ASP.global_asax.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Builds sbtTab0. The instance comes from the WebObjectActivator if one is set, otherwise
        /// from new.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_subtabitem_ascx @__BuildControlsbtTab0() {
            global::ASP.uc_subtabitem_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_subtabitem_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_subtabitem_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_subtabitem_ascx();
            }
            this.sbtTab0 = @__ctrl;
            // Attaches the code-created user control to the page and initializes it before its ID
            // and ObjId are set.
            @__ctrl.InitializeAsUserControl(this.Page);
            #line 3 "..\..\UC\SubtabMenuNetworks.ascx"
            @__ctrl.ID = "sbtTab0";
            
            #line default
            #line 3 "..\..\UC\SubtabMenuNetworks.ascx"
            // ObjId carries the same text as ID; both must change together to stay aligned.
            @__ctrl.ObjId = "sbtTab0";
            
            #line default
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds sbtTab1 the same way as sbtTab0, with its own ID and ObjId.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_subtabitem_ascx @__BuildControlsbtTab1() {
            global::ASP.uc_subtabitem_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_subtabitem_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_subtabitem_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_subtabitem_ascx();
            }
            this.sbtTab1 = @__ctrl;
            // Needed because the control is constructed directly instead of being loaded from its
            // markup file.
            @__ctrl.InitializeAsUserControl(this.Page);
            #line 4 "..\..\UC\SubtabMenuNetworks.ascx"
            @__ctrl.ID = "sbtTab1";
            
            #line default
            #line 4 "..\..\UC\SubtabMenuNetworks.ascx"
            @__ctrl.ObjId = "sbtTab1";
            
            #line default
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds sbtTab2, the third tab, which the other two subtab menus in this document do not
        /// have.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::ASP.uc_subtabitem_ascx @__BuildControlsbtTab2() {
            global::ASP.uc_subtabitem_ascx @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::ASP.uc_subtabitem_ascx)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::ASP.uc_subtabitem_ascx))));
            }
            else {
                @__ctrl = new global::ASP.uc_subtabitem_ascx();
            }
            this.sbtTab2 = @__ctrl;
            // Like the other tabs, it must be attached to the page before its properties are set.
            @__ctrl.InitializeAsUserControl(this.Page);
            #line 5 "..\..\UC\SubtabMenuNetworks.ascx"
            @__ctrl.ID = "sbtTab2";
            
            #line default
            #line 5 "..\..\UC\SubtabMenuNetworks.ascx"
            // ObjId again equals the control ID, here "sbtTab2".
            @__ctrl.ObjId = "sbtTab2";
            
            #line default
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds the sbtLock Literal. No Text is set here, so it renders empty unless code assigns
        /// it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControlsbtLock() {
            global::System.Web.UI.WebControls.Literal @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            // Stored in the inherited sbtLock field so base-class code can set its content.
            this.sbtLock = @__ctrl;
            #line 6 "..\..\UC\SubtabMenuNetworks.ascx"
            @__ctrl.ID = "sbtLock";
            
            #line default
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the panel and adds its children in markup order: whitespace, sbtTab0,
        /// whitespace, sbtTab1, whitespace, sbtTab2, whitespace, sbtLock and a final newline.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Panel @__BuildControlWkaSubtabsArea() {
            global::System.Web.UI.WebControls.Panel @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Panel)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Panel))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Panel();
            }
            this.WkaSubtabsArea = @__ctrl;
            // The stylesheet-theme skin comes first, so the ID and CssClass set afterwards take
            // precedence over it.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            #line 1 "..\..\UC\SubtabMenuNetworks.ascx"
            @__ctrl.ID = "WkaSubtabsArea";
            
            #line default
            #line 1 "..\..\UC\SubtabMenuNetworks.ascx"
            @__ctrl.CssClass = "wkaSubtabsArea";
            
            #line default
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            // An alias for the same Panel instance; every child below is added through it.
            global::System.Web.UI.WebControls.Panel WkaSubtabsArea1 = @__ctrl;
            // Tabs are built and added one at a time, so each one's position in the panel matches
            // the order of these calls.
            global::ASP.uc_subtabitem_ascx sbtTab01 = this.@__BuildControlsbtTab0();
            #line 1 "..\..\UC\SubtabMenuNetworks.ascx"
            ((global::System.Web.UI.IParserAccessor)(WkaSubtabsArea1)).AddParsedSubObject(sbtTab01);
            
            #line default
            #line 3 "..\..\UC\SubtabMenuNetworks.ascx"
            ((global::System.Web.UI.IParserAccessor)(WkaSubtabsArea1)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            global::ASP.uc_subtabitem_ascx sbtTab11 = this.@__BuildControlsbtTab1();
            #line 1 "..\..\UC\SubtabMenuNetworks.ascx"
            ((global::System.Web.UI.IParserAccessor)(WkaSubtabsArea1)).AddParsedSubObject(sbtTab11);
            
            #line default
            #line 4 "..\..\UC\SubtabMenuNetworks.ascx"
            ((global::System.Web.UI.IParserAccessor)(WkaSubtabsArea1)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            // sbtTab2 goes after sbtTab1 and before the lock literal.
            global::ASP.uc_subtabitem_ascx sbtTab21 = this.@__BuildControlsbtTab2();
            #line 1 "..\..\UC\SubtabMenuNetworks.ascx"
            ((global::System.Web.UI.IParserAccessor)(WkaSubtabsArea1)).AddParsedSubObject(sbtTab21);
            
            #line default
            #line 5 "..\..\UC\SubtabMenuNetworks.ascx"
            ((global::System.Web.UI.IParserAccessor)(WkaSubtabsArea1)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            // The lock literal is the last control inside the panel.
            global::System.Web.UI.WebControls.Literal sbtLock1 = this.@__BuildControlsbtLock();
            #line 1 "..\..\UC\SubtabMenuNetworks.ascx"
            ((global::System.Web.UI.IParserAccessor)(WkaSubtabsArea1)).AddParsedSubObject(sbtLock1);
            
            #line default
            #line 6 "..\..\UC\SubtabMenuNetworks.ascx"
            ((global::System.Web.UI.IParserAccessor)(WkaSubtabsArea1)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            // Returns the same Panel that was stored in WkaSubtabsArea, now filled.
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.uc_subtabmenunetworks_ascx @__ctrl) {
            // The filled panel becomes the first child, and the end-comment literal is added after
            // it.
            global::System.Web.UI.WebControls.Panel WkaSubtabsArea1 = this.@__BuildControlWkaSubtabsArea();
            #line 1 "..\..\UC\SubtabMenuNetworks.ascx"
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(WkaSubtabsArea1);
            
            #line default
            #line 8 "..\..\UC\SubtabMenuNetworks.ascx"
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n<!-- END [wkaSubtabsArea] -->"));
            
            #line default
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base setup runs before the tree is built, so the fields exist before Init runs.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
