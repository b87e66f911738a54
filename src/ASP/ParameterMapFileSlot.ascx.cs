/*
 * Renders one table row for the ParameterMapFileSlot base class from
 * ~/UC/ParameterMapFileSlot.ascx. The row holds four Labels (lblSlotNumber, mapFileSlot,
 * lblFileSize, lblFileDate) and a delete Button, each in its own cell. FrameworkInitialize builds
 * the tree, and each builder creates one control, stores it in its field, applies the page's
 * stylesheet skin and then sets ID and CssClass. The output is a bare tr, so it only forms valid
 * HTML when the host places the control inside a table.
 */
namespace ASP
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Dalvato.Go.Presentation.Web.UC;
    
    
    public class uc_parametermapfileslot_ascx : Dalvato.Go.Presentation.Web.UC.ParameterMapFileSlot {
        
        private static bool @__initialized;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_parametermapfileslot_ascx() {
            // The path is kept per instance for relative path resolution. The static flag is set
            // to true by the first instance only.
            this.AppRelativeVirtualPath = "~/UC/ParameterMapFileSlot.ascx";
            if ((global::ASP.uc_parametermapfileslot_ascx.@__initialized == false)) {
                global::ASP.uc_parametermapfileslot_ascx.@__initialized = true;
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
        private global::System.Web.UI.WebControls.Label @__BuildControllblSlotNumber() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            // An application-wide activator, if registered, supplies the Label; otherwise it is
            // created with new. Every builder below makes the same choice.
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            // The field is assigned so code in the control can reach the Label without an ID
            // lookup.
            this.@lblSlotNumber = @__ctrl;
            // The stylesheet skin is applied before ID and CssClass are set, so those explicit
            // values override what the page's stylesheet theme supplies. Moving this call below
            // them would let the skin win.
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblSlotNumber";
            // All four Labels share spanLinkClass, so restyling that class changes every text cell
            // at once.
            @__ctrl.CssClass = "spanLinkClass";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControlmapFileSlot() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.@mapFileSlot = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "mapFileSlot";
            @__ctrl.CssClass = "spanLinkClass";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblFileSize() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.@lblFileSize = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblFileSize";
            @__ctrl.CssClass = "spanLinkClass";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblFileDate() {
            global::System.Web.UI.WebControls.Label @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Label)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Label))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Label();
            }
            this.@lblFileDate = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "lblFileDate";
            @__ctrl.CssClass = "spanLinkClass";
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Button @__BuildControlbtnDeleteFileMap() {
            global::System.Web.UI.WebControls.Button @__ctrl;
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                @__ctrl = ((global::System.Web.UI.WebControls.Button)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Button))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Button();
            }
            this.@btnDeleteFileMap = @__ctrl;
            @__ctrl.ApplyStyleSheetSkin(this.Page);
            @__ctrl.ID = "btnDeleteFileMap";
            // Removing before adding leaves a single Delete_Click subscription from this code even
            // if the builder runs again on a reused button. Removing a handler that was never
            // attached does nothing.
            @__ctrl.Click -= new global::System.EventHandler(this.Delete_Click);
            @__ctrl.Click += new global::System.EventHandler(this.Delete_Click);
            return @__ctrl;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(global::ASP.uc_parametermapfileslot_ascx @__ctrl) {
            // View state is on for the whole control, so values set on the Labels in one request
            // are restored on postback.
            @__ctrl.EnableViewState = true;
            global::System.Web.UI.IParserAccessor @__parser = ((global::System.Web.UI.IParserAccessor)(@__ctrl));
            // Fragments and controls are added in render order. The first fragment opens the tr
            // and the last one closes it, so any new cell must go between them with its own td
            // tags.
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
<tr class=""highlightingRow"">
    <td>
        "));
            global::System.Web.UI.WebControls.Label @__ctrl1 = this.@__BuildControllblSlotNumber();
            @__parser.AddParsedSubObject(@__ctrl1);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
    </td>
    <td class=""inputfile"">
        "));
            global::System.Web.UI.WebControls.Label @__ctrl2 = this.@__BuildControlmapFileSlot();
            @__parser.AddParsedSubObject(@__ctrl2);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
    </td>
    <td style=""text-align: right"">
        "));
            // The size Label sits in a right-aligned cell, so sizes in stacked rows line up on
            // their right edge.
            global::System.Web.UI.WebControls.Label @__ctrl3 = this.@__BuildControllblFileSize();
            @__parser.AddParsedSubObject(@__ctrl3);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
    </td>
    <td>
        "));
            global::System.Web.UI.WebControls.Label @__ctrl4 = this.@__BuildControllblFileDate();
            @__parser.AddParsedSubObject(@__ctrl4);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
    </td>
    <td>
        "));
            // The delete Button goes in the last cell, and its click reaches Delete_Click on
            // postback through the handler attached in its builder.
            global::System.Web.UI.WebControls.Button @__ctrl5 = this.@__BuildControlbtnDeleteFileMap();
            @__parser.AddParsedSubObject(@__ctrl5);
            @__parser.AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
    </td>
</tr>"));
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // Base initialization runs before the row is built, so all five child controls exist
            // by the control's later lifecycle steps.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}
