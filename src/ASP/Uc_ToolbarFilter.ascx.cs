/*
 * Builds the toolbar filter user control: a single-cell table with an inline style block, then a
 * label and drop-down for profiles and a label and drop-down for a column count. Both drop-downs
 * post the form back when their selection changes. View state is enabled explicitly so that items
 * and selections filled in code survive those postbacks. The labels and lists start empty and are
 * stored in fields for the base class to fill. Each control receives the page's stylesheet skin
 * before its own ID and CSS class are set.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// uc_toolbarfilter_ascx class.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class uc_toolbarfilter_ascx : global::Dalvato.Go.Presentation.Web.UC.ToolBarFilter {
        
        /// <summary>
        /// Static and shared by every instance; the first constructor sets it, and no other state
        /// depends on it here.
        /// </summary>
        private static bool @__initialized = false;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_toolbarfilter_ascx() {
            // The path is set on every instance, whether or not the static flag is already set.
            this.AppRelativeVirtualPath = "~/UC/ToolBarFilter.ascx";
            if ((global::ASP.uc_toolbarfilter_ascx.@__initialized == false)) {
                global::ASP.uc_toolbarfilter_ascx.@__initialized = true;
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // The explicit cast throws if the context profile is not a DefaultProfile.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global::ASP.global_asax ApplicationInstance {
            get {
                // The explicit cast throws if the running application object is not of the
                // global_asax type.
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllabelProfile() {
            global::System.Web.UI.WebControls.Label __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.Label();
            this.labelProfile = __ctrl;
            // ApplyStyleSheetSkin applies the page's stylesheet theme first. The CssClass set
            // afterwards is a local value and overrides any class the skin gives.
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "labelProfile";
            // A Label renders as a span, so the filterLabel class matches the td span.filterLabel
            // rule in the inline style: bold text with a 20px left margin.
            __ctrl.CssClass = "filterLabel";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControldropDownListProfiles() {
            global::System.Web.UI.WebControls.DropDownList __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.DropDownList();
            this.dropDownListProfiles = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "dropDownListProfiles";
            // AutoPostBack makes a change of profile post the form at once, without a separate
            // submit button.
            __ctrl.AutoPostBack = true;
            __ctrl.CssClass = "filterSelect";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Label @__BuildControllblColumnsCount() {
            global::System.Web.UI.WebControls.Label __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.Label();
            this.lblColumnsCount = __ctrl;
            // The skin is applied before local properties, in the same order as for the profile
            // label.
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "lblColumnsCount";
            __ctrl.CssClass = "filterLabel";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.DropDownList @__BuildControlddlColumnsCount() {
            global::System.Web.UI.WebControls.DropDownList __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.DropDownList();
            this.ddlColumnsCount = __ctrl;
            __ctrl.ApplyStyleSheetSkin(this.Page);
            __ctrl.ID = "ddlColumnsCount";
            // The column count list also posts back as soon as its selection changes.
            __ctrl.AutoPostBack = true;
            __ctrl.CssClass = "filterSelect";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.uc_toolbarfilter_ascx @__ctrl) {
            global::System.Web.UI.WebControls.Label @__ctrl1;
            global::System.Web.UI.WebControls.DropDownList @__ctrl2;
            global::System.Web.UI.WebControls.Label @__ctrl3;
            global::System.Web.UI.WebControls.DropDownList @__ctrl4;
            // Both settings are needed. ViewStateMode Enabled keeps view state on even if a
            // containing control sets its mode to Disabled, but EnableViewState false on the page
            // would still turn it off.
            @__ctrl.EnableViewState = true;
            @__ctrl.ViewStateMode = global::System.Web.UI.ViewStateMode.Enabled;
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
<table>
    <tr>
        <td class=""dosome toolbarFilter""> 

            <style>
                td span.filterLabel {
                    font-weight: bold;
                    margin-left:20px;
                }

                #workingArea .wkaWrapperArea .wkaToolbarArea td {
                    height:30px;
                }

                #workingArea .wkaWrapperArea .wkaToolbarArea td.dosome select.filterSelect {
                    margin:2px; 
                }
            </style>
             
            "));
            // The style block above makes filter labels bold with a 20px left margin. Its other
            // two rules, which set 30px cell height and a 2px margin on filterSelect lists, match
            // only inside #workingArea .wkaWrapperArea .wkaToolbarArea.
            @__ctrl1 = this.@__BuildControllabelProfile();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"

            "));
            @__ctrl2 = this.@__BuildControldropDownListProfiles();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"

            "));
            @__ctrl3 = this.@__BuildControllblColumnsCount();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl3);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"

            "));
            // The column count list is the last control; the closing literal after it ends the
            // cell, the row and the table.
            @__ctrl4 = this.@__BuildControlddlColumnsCount();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl4);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"

        </td>
    </tr>
</table>"));
        }
        
        /// <summary>
        /// Framework initialization method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base initialisation runs before the tree is built, as it does in the other
            // controls.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
