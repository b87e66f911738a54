/*
 * Builds this user control's child controls when the page framework initializes it.
 * FrameworkInitialize first runs the base setup, then __BuildControlTree appends three children in
 * order: a literal holding an opening div and a key-handling script, the litFilter Literal, and a
 * literal with the closing div tag. As a result, whatever litFilter holds renders inside that div,
 * after the script. The litFilter instance is stored in the inherited litFilter field, so the base
 * class can reach it.
 */
namespace ASP {
    using System.Web;
    
    
    public class uc_networkfilter_ascx : Dalvato.Go.Presentation.Web.UC.NetworkFilter {

        private static bool @__initialized;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public uc_networkfilter_ascx() {
            // The virtual path is set on every construction, while the static flag below is
            // switched on only by the first instance and gates nothing else in this class.
            base.AppRelativeVirtualPath = "~/UC/NetworkFilter.ascx";
            if ((global::ASP.uc_networkfilter_ascx.@__initialized == false)) {
                global::ASP.uc_networkfilter_ascx.@__initialized = true;
            }
        }

        protected global::System.Web.Profile.DefaultProfile Profile {
            get {
                // A direct cast, so it throws InvalidCastException if the current context's
                // profile is not a DefaultProfile.
                return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global::ASP.global_asax ApplicationInstance {
            get {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        // Определите метод __BuildControllitFilter.
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private global::System.Web.UI.WebControls.Literal __BuildControllitFilter() {
            global::System.Web.UI.WebControls.Literal @__ctrl;

            // Создание экземпляра элемента управления "litFilter".
            if ((global::System.Web.HttpRuntime.WebObjectActivator != null)) {
                // When an activator is registered, it supplies the Literal so that dependency
                // injection can take part; otherwise the control is constructed directly.
                @__ctrl = ((global::System.Web.UI.WebControls.Literal)(global::System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(global::System.Web.UI.WebControls.Literal))));
            }
            else {
                @__ctrl = new global::System.Web.UI.WebControls.Literal();
            }
            global::System.Web.UI.WebControls.Literal __ctrl1 = @__ctrl;

            // Начать инициализацию.
            this.litFilter = __ctrl1;

            // Установить свойство "ID".
            __ctrl1.ID = "litFilter";
            return @__ctrl;
        }

        // Определите метод __BuildControlTree.
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void __BuildControlTree(global::ASP.uc_networkfilter_ascx __ctrl) {
            global::System.Web.UI.WebControls.Literal @__ctrl2;

            // Добавить разобранный литерал со скриптом, игнорирующим нажатие Enter в текстовых полях.
            __ctrl.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n<div>\r\n    <script language=\"javascript\" type=\"text/javascript\">\r\n        //<![CDATA[\"\r\n" +
                        "        function ignoreReturnKeypress(evt) {\r\n            var evt = (evt) ? evt" +
                        " : ((event) ? event : null);\r\n            var node = (evt.target) ? evt.target " +
                        ": ((evt.srcElement) ? evt.srcElement : null);\r\n            if ((evt.keyCode = " +
                        "= 13) && (node.type == \"text\")) { return false; }\r\n        }\r\n\r\n        docume" +
                        "nt.onkeypress = ignoreReturnKeypress;\r\n        //]]>\r\n    </script>\r\n    "));
            global::ASP.uc_networkfilter_ascx __ctrl3 = __ctrl;

            // Выполнить построение элемента управления "litFilter".
            @__ctrl2 = this.__BuildControllitFilter();
            // The order of the AddParsedSubObject calls sets the render order, so moving this call
            // would move the filter text outside the div or ahead of the script.
            __ctrl3.AddParsedSubObject(@__ctrl2);
            __ctrl3.AddParsedSubObject(new global::System.Web.UI.LiteralControl("\r\n</div>"));
        }

        // Определите метод FrameworkInitialize.
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            // The base initialization runs before any children are added, so its setup is in place
            // first.
            base.FrameworkInitialize();
            global::ASP.uc_networkfilter_ascx @__ctrl = this;
            this.__BuildControlTree(@__ctrl);
        }
    }
}
