/*
 * Builds the smart element user control from five server-side Literal controls, joined by newline
 * literals. In order, they are an opening div, an image, info text, a description and a closing
 * div. Each builder stores its Literal in the matching field, so the base class can set their text
 * once FrameworkInitialize has run. All five start empty. The status bar page creates nine
 * instances and sets DivId, DivCssClass and, on one of them, Target.
 */
#pragma warning disable 1591

namespace ASP {
    
    
    /// <summary>
    /// uc_sysmartelement_ascx class.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class uc_sysmartelement_ascx : global::Dalvato.Go.Presentation.Web.UC.SySmartElement {
        
        /// <summary>
        /// Static and shared by every instance; the first constructor sets it, and no other state
        /// depends on it here.
        /// </summary>
        private static bool @__initialized = false;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_sysmartelement_ascx() {
            // The path is set on every instance, whether or not the static flag is already set.
            this.AppRelativeVirtualPath = "~/UC/SySmartElement.ascx";
            if ((global::ASP.uc_sysmartelement_ascx.@__initialized == false)) {
                global::ASP.uc_sysmartelement_ascx.@__initialized = true;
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
        private global::System.Web.UI.WebControls.Literal @__BuildControllitDivOpen() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            // The literal gets only an ID and no text, so it renders nothing until the base class
            // fills it.
            __ctrl = new global::System.Web.UI.WebControls.Literal();
            this.litDivOpen = __ctrl;
            __ctrl.ID = "litDivOpen";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitImg() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            // The image literal is also empty at creation; whatever it shows comes from text set
            // later.
            __ctrl = new global::System.Web.UI.WebControls.Literal();
            this.litImg = __ctrl;
            __ctrl.ID = "litImg";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllblInfo() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            // Despite its lbl prefix this is a Literal, not a Label, so it renders its text
            // without a wrapping span.
            __ctrl = new global::System.Web.UI.WebControls.Literal();
            this.lblInfo = __ctrl;
            __ctrl.ID = "lblInfo";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitDes() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.Literal();
            this.litDes = __ctrl;
            __ctrl.ID = "litDes";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal @__BuildControllitDivClose() {
            global::System.Web.UI.WebControls.Literal __ctrl;
            __ctrl = new global::System.Web.UI.WebControls.Literal();
            this.litDivClose = __ctrl;
            __ctrl.ID = "litDivClose";
            return __ctrl;
        }
        
        /// <summary>
        /// Build control tree method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.uc_sysmartelement_ascx @__ctrl) {
            global::System.Web.UI.WebControls.Literal @__ctrl1;
            global::System.Web.UI.WebControls.Literal @__ctrl2;
            global::System.Web.UI.WebControls.Literal @__ctrl3;
            global::System.Web.UI.WebControls.Literal @__ctrl4;
            global::System.Web.UI.WebControls.Literal @__ctrl5;
            // The order matters: litDivOpen comes first and litDivClose last, so markup put in
            // them wraps the image, info and description literals.
            @__ctrl1 = this.@__BuildControllitDivOpen();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl1);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
"));
            @__ctrl2 = this.@__BuildControllitImg();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl2);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
"));
            @__ctrl3 = this.@__BuildControllblInfo();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl3);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
"));
            @__ctrl4 = this.@__BuildControllitDes();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl4);
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(new global::System.Web.UI.LiteralControl(@"
"));
            @__ctrl5 = this.@__BuildControllitDivClose();
            ((global::System.Web.UI.IParserAccessor)(@__ctrl)).AddParsedSubObject(@__ctrl5);
        }
        
        /// <summary>
        /// Framework initialization method.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base initialisation runs before the tree is built, as it does in the page.
            base.FrameworkInitialize();
            this.@__BuildControlTree(this);
        }
    }
}

#pragma warning restore 1591
