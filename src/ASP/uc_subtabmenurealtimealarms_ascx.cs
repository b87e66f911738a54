/*
 * Builds the subtab menu for the real-time alarms area. It has the same shape as the computer-info
 * menu in this document: a Panel "WkaSubtabsArea" (CSS class "wkaSubtabsArea") holding subtab
 * items sbtTab0 and sbtTab1 and a Literal sbtLock, then an HTML end-comment literal after the
 * panel. FrameworkInitialize calls __BuildControlTree after base setup. That method calls the
 * panel builder, which in turn calls each child builder in render order. Each control lands in an
 * inherited field, so base-class code can set tab details and the lock text.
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
    
    
    #line 1 "..\..\UC\SubtabMenuRealTimeAlarms.ascx"
    public class uc_subtabmenurealtimealarms_ascx : global::Dalvato.Go.Presentation.Web.UC.SubtabMenuRealTimeAlarms {
        
        /// <summary>
        /// The first constructor call sets this shared flag, and nothing else in the class reads
        /// it.
        /// </summary>
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_subtabmenurealtimealarms_ascx() {
            // The framework resolves relative URLs inside this control against this path.
            this.AppRelativeVirtualPath = "~/UC/SubtabMenuRealTimeAlarms.ascx";
            if ((global::ASP.uc_subtabmenurealtimealarms_ascx.@__initialized == false)) {
                global::ASP.uc_subtabmenurealtimealarms_ascx.@__initialized = true;
            }
        }
        
        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // This throws InvalidCastException if the configured profile is not a
                // DefaultProfile.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance {
            get {
                // This throws InvalidCastException if the running application is not
                // ASP.global_asax.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }
        
        /// <summary>
        /// Builds sbtTab0 from the WebObjectActivator when one is registered, otherwise with new.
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
            // Attaches the code-built user control to the page and initializes it before ID and
            // ObjId are assigned.
            @__ctrl.InitializeAsUserControl(this.Page);
            #line 3 "..\..\UC\SubtabMenuRealTimeAlarms.ascx"
            @__ctrl.ID = "sbtTab0";
            
            #line default
            #line 3 "..\..\UC\SubtabMenuRealTimeAlarms.ascx"
            // ObjId duplicates the control ID; keep the two values in step.
            @__ctrl.ObjId = "sbtTab0";
            
            #line default
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds sbtTab1 the same way as sbtTab0.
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
            @__ctrl.InitializeAsUserControl(this.Page);
            #line 4 "..\..\UC\SubtabMenuRealTimeAlarms.ascx"
            @__ctrl.ID = "sbtTab1";
            
            #line default
            #line 4 "..\..\UC\SubtabMenuRealTimeAlarms.ascx"
            // ObjId mirrors the ID "sbtTab1".
            @__ctrl.ObjId = "sbtTab1";
            
            #line default
            return @__ctrl;
        }
        
        /// <summary>
        /// Builds sbtLock with no Text, so it renders empty until something assigns it.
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
            this.sbtLock = @__ctrl;
            #line 5 "..\..\UC\SubtabMenuRealTimeAlarms.ascx"
            @__ctrl.ID = "sbtLock";
            
            #line default
            return @__ctrl;
        }
        
        /// <summary>
        /// Creates the panel, applies the page's stylesheet skin, then adds the tabs and lock
        /// literal with whitespace literals between them.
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
            // The skin goes on before ID and CssClass, so the markup's class overrides the
            // theme's.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            #line 1 "..\..\UC\SubtabMenuRealTimeAlarms.ascx"
            @__ctrl.ID = "WkaSubtabsArea";
            
            #line default
            #line 1 "..\..\UC\SubtabMenuRealTimeAlarms.ascx"
            @__ctrl.CssClass = "wkaSubtabsArea";
            
            #line default
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n\r\n    "));
            // Same object as __ctrl; used as the parent for every child below.
            global::System.Web.UI.WebControls.Panel WkaSubtabsArea1 = @__ctrl;
            // The order of these build-and-add calls is the order in which the tabs render.
            global::ASP.uc_subtabitem_ascx sbtTab01 = this.@__BuildControlsbtTab0();
            #line 1 "..\..\UC\SubtabMenuRealTimeAlarms.ascx"
            ((global::System.Web.UI.IParserAccessor)(WkaSubtabsArea1)).AddParsedSubObject(sbtTab01);
            
            #line default
            #line 3 "..\..\UC\SubtabMenuRealTimeAlarms.ascx"
            ((global::System.Web.UI.IParserAccessor)(WkaSubtabsArea1)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            
            #line default
            global::ASP.uc_subtabitem_ascx sbtTab11 = this.@__BuildControlsbtTab1();
            #line 1 "..\..\UC\SubtabMenuRealTimeAlarms.ascx"
            ((global::System.Web.UI.IParserAccessor)(WkaSubtabsArea1)).AddParsedSubObject(sbtTab11);
            
            #line default
            #line 4 "..\..\UC\SubtabMenuRealTimeAlarms.ascx"
            ((global::System.Web.UI.IParserAccessor)(WkaSubtabsArea1)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n    "));
            // The lock literal is added after both tabs, as the last control in the panel.
            global::System.Web.UI.WebControls.Literal sbtLock1 = this.@__BuildControlsbtLock();
            #line 1 "..\..\UC\SubtabMenuRealTimeAlarms.ascx"
            ((global::System.Web.UI.IParserAccessor)(WkaSubtabsArea1)).AddParsedSubObject(sbtLock1);
            
            #line default
            #line 5 "..\..\UC\SubtabMenuRealTimeAlarms.ascx"
            ((global::System.Web.UI.IParserAccessor)(WkaSubtabsArea1)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n"));
            
            #line default
            // Returns the filled panel, the same instance held in WkaSubtabsArea.
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.uc_subtabmenurealtimealarms_ascx @__ctrl) {
            // The panel is added first, then the closing comment literal.
            global::System.Web.UI.WebControls.Panel WkaSubtabsArea1 = this.@__BuildControlWkaSubtabsArea();
            #line 1 "..\..\UC\SubtabMenuRealTimeAlarms.ascx"
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(WkaSubtabsArea1);
            
            #line default
            #line 7 "..\..\UC\SubtabMenuRealTimeAlarms.ascx"
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n<!-- END [wkaSubtabsArea] -->"));
            
            #line default
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization precedes tree construction, so the child fields are set before
            // later lifecycle stages.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
