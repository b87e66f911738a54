/*
 * Defines the runtime class for the ~/UC/WebApiStats.ascx user control, derived from WebApiStats.
 * It renders an inline style block and a small script, followed by a Panel that holds a Repeater.
 * The Repeater's header, item and footer templates together build an HTML table with one row per
 * WebApiCallStats item. The base class binds the Repeater through the inherited MainRepeater
 * field. Each item row is filled by a DataBinding handler that reads the item and HTML-encodes its
 * six values.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Web;
using System.Web.Configuration;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.Profile;
using System.Web.Security;
using System;

using Dalvato.Go.Frontend.Web.UC;
using Dalvato.Go.Backend.Shared;

namespace ASP
{
    public class uc_webapistats_ascx : Dalvato.Go.Frontend.Web.UC.WebApiStats 
    {
        private static bool __initialized;

        [System.Diagnostics.DebuggerNonUserCode]
        public uc_webapistats_ascx()
        {
            // Sets the app-relative path used when resolving relative URLs from within this
            // control.
            base.AppRelativeVirtualPath = "~/UC/WebApiStats.ascx";
            if (!global::ASP.uc_webapistats_ascx.__initialized)
            {
                global::ASP.uc_webapistats_ascx.__initialized = true;
            }
        }

        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return ((System.Web.Profile.DefaultProfile)(this.Context.Profile));
            }
        }

        protected global_asax ApplicationInstance
        {
            get
            {
                return ((global_asax)(this.Context.ApplicationInstance));
            }
        }

        [System.Diagnostics.DebuggerNonUserCode]
        private void __BuildControl__control2(System.Web.UI.Control __ctrl)  {

// Header template: it opens the table with id webApiStatsTable, writes the column headings and
// opens tbody. The first heading cell calls hideWebApiStats when clicked. That function sets
// display to none on the table only, and only in the browser, so the table reappears on the next
// page render.
System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n            <table class=\"sticky-left-table\" id=\"webApiStatsTable\">\r\n                <thead>\r\n                <th style=\"color: red;text-align:center\" onclick=\"hideWebApiStats()\" style=\"cursor: pointer;text-align:center\" title=\"hide panel until next postback\">🗙<" +
"/th>\r\n                    <th>Time</th>\r\n                    <th>Url</th>\r\n                    <th c" +
"lass=\"right\">sec.</th>\r\n                    <th class=\"right\">KB</th>\r\n                " +
"</thead>\r\n                <tbody>\r\n        "));
}

[System.Diagnostics.DebuggerNonUserCode]
private System.Web.UI.DataBoundLiteralControl __BuildControl__control4()  {
    // Holds 7 static strings and 6 data-bound strings, rendered alternately: static 0, bound 0,
    // static 1, and so on, ending with static 6. Bound slot 3 sits between static 2 and 3, which
    // places the first of those values inside the title attribute.
    System.Web.UI.DataBoundLiteralControl __ctrl = new System.Web.UI.DataBoundLiteralControl(7, 6);
                __ctrl.TemplateControl = this;
                __ctrl.SetStaticString(0, "\r\n            <tr>\r\n                <td style=\"text-align:center\">");
                __ctrl.SetStaticString(1, "</td>\r\n                <td style=\"text-align:center\">");
                __ctrl.SetStaticString(2, "</td>\r\n                <td style=\"word-break:break-word\" title=\"");
                __ctrl.SetStaticString(3, "\">");
                __ctrl.SetStaticString(4, "</td>\r\n                <td class=\"right\">");
                __ctrl.SetStaticString(5, "</td>\r\n                <td class=\"right\">");
                __ctrl.SetStaticString(6, "</td>\r\n            </tr> \r\n        ");
                // The handler runs each time the enclosing RepeaterItem is data-bound, which fills
                // the six bound slots for that item.
                __ctrl.DataBinding += new System.EventHandler(this.__DataBind__control4);
                return __ctrl;
        }
        
        public void __DataBind__control4(object sender, System.EventArgs e)  {
            System.Web.UI.DataBoundLiteralControl Target;
            WebApiCallStats container;
            Target = ((System.Web.UI.DataBoundLiteralControl)(sender));
            // Takes the item from the repeater row that contains this control. If the Repeater is
            // bound to objects of another type, this cast throws InvalidCastException.
            container = ((WebApiCallStats)(((System.Web.UI.WebControls.RepeaterItem)(Target.BindingContainer)).DataItem));
            Target.SetDataBoundString(0, System.Web.HttpUtility.HtmlEncode(container.Method));
            Target.SetDataBoundString(1, System.Web.HttpUtility.HtmlEncode(container.TimeStamp));
            // Args fills the cell's title attribute. HtmlEncode turns double quotes into entities,
            // so an Args value that contains a quote does not end the attribute early.
            Target.SetDataBoundString(2, System.Web.HttpUtility.HtmlEncode(container.Args));
            // Name is the visible text of the Url cell, while Args appears only as its hover
            // title.
            Target.SetDataBoundString(3, System.Web.HttpUtility.HtmlEncode(container.Name));
            // Duration and size go into the two right-aligned cells, under the sec. and KB
            // headings.
            Target.SetDataBoundString(4, System.Web.HttpUtility.HtmlEncode(container.DurationSeconds));
            Target.SetDataBoundString(5, System.Web.HttpUtility.HtmlEncode(container.ContentLengthKb));
        }

[System.Diagnostics.DebuggerNonUserCode]
private void __BuildControl__control3(System.Web.UI.Control __ctrl)  {

// Item template: it is instantiated once for each data item, and each instance gets its own
// literal, bound by the handler above.
System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

System.Web.UI.DataBoundLiteralControl __ctrl1;
__ctrl1 = this.__BuildControl__control4();
__parser.AddParsedSubObject(__ctrl1);
}

[System.Diagnostics.DebuggerNonUserCode]
private void __BuildControl__control5(System.Web.UI.Control __ctrl)  {

System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

// Footer template: it closes the tbody and table opened in the header template.
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n                </tbody>\r\n            </table>\r\n        "));
}

[System.Diagnostics.DebuggerNonUserCode]
private System.Web.UI.WebControls.Repeater __BuildControlMainRepeater() {
    System.Web.UI.WebControls.Repeater @__ctrl;
    if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
        @__ctrl = ((System.Web.UI.WebControls.Repeater)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Repeater))));
    }
    else {
        @__ctrl = new System.Web.UI.WebControls.Repeater();
    }
    this.MainRepeater = @__ctrl;
    // Each CompiledTemplateBuilder calls its build method with the container that the Repeater
    // supplies. The header and footer are built once each, and the item template is built once for
    // every bound item.
    @__ctrl.HeaderTemplate = new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__control2);
    @__ctrl.ItemTemplate = new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__control3);
    @__ctrl.FooterTemplate = new System.Web.UI.CompiledTemplateBuilder(this.__BuildControl__control5);
    @__ctrl.ID = "MainRepeater";
    // Declares the item type by name, which allows strongly typed Item expressions in the
    // templates.
    @__ctrl.ItemType = "Dalvato.Go.Backend.Shared.WebApiCallStats";
    return @__ctrl;
}

[System.Diagnostics.DebuggerNonUserCode]
private System.Web.UI.WebControls.Panel __BuildControlwebApiStatsPanel() {
    System.Web.UI.WebControls.Panel @__ctrl;
    if ((System.Web.HttpRuntime.WebObjectActivator != null)) {
        @__ctrl = ((System.Web.UI.WebControls.Panel)(System.Web.HttpRuntime.WebObjectActivator.GetService(typeof(System.Web.UI.WebControls.Panel))));
    }
    else {
        @__ctrl = new System.Web.UI.WebControls.Panel();
    }
    this.webApiStatsPanel = @__ctrl;
    // Applies the page skin before the ID is set, so that later property assignments override the
    // skin.
    @__ctrl.ApplyStyleSheetSkin(this.Page);
    @__ctrl.ID = "webApiStatsPanel";

System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(@__ctrl));

__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n    "));
System.Web.UI.WebControls.Repeater __ctrl2;
__ctrl2 = this.__BuildControlMainRepeater();
// The Repeater is the Panel's only control, surrounded by whitespace literals. Hiding the Panel on
// the server therefore removes the whole table.
__parser.AddParsedSubObject(__ctrl2);
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl(" \r\n"));
return @__ctrl;
}

[System.Diagnostics.DebuggerNonUserCode]
private void __BuildControlTree(uc_webapistats_ascx __ctrl)  { 

System.Web.UI.IParserAccessor __parser = ((System.Web.UI.IParserAccessor)(__ctrl));

// The style block positions the table fixed at the right edge of the viewport, 300px wide and
// vertically centred. The script defines the hide function that the header's first cell uses. Both
// are written once per control, so two instances on one page repeat them and share the same table
// id.
__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n\r\n\r\n<style>\r\n     \r\n    .sticky-left-table {\r\n        position: fixed;\r\n          right: 0" +
";\r\n          top: 50%;\r\n          width: 300px;\r\n          margin-top: -2.5em;\r\n\r\n  " +
"      border: solid 1px #DDEEEE;\r\n        border-collapse: collapse;\r\n        border" +
"-spacing: 0;\r\n        font: normal 11px \"Arial\", Courier, monospace;\r\n    }\r\n    .stic" +
"ky-left-table thead th {\r\n        background-color: #d9d9d9;\r\n        border: solid 1" +
"px #aaaaaa;\r\n        color: #201505; \r\n        padding: 2px;\r\n    }\r\n    .sticky-left-table" +
" tbody td {\r\n        border: solid 1px #aaaaaa;\r\n        color: #333;  \r\n        b" +
"ackground-color:white;\r\n        padding: 2px;\r\n    }\r\n\r\n    .sticky-left-table .right {\r\n   " +
"     text-align: right;\r\n    }\r\n\r\n</style>\r\n\r\n<script>\r\n\r\n    function hideWebApiStats() {\r\n    " +
"    var table = document.getElementById(\"webApiStatsTable\");\r\n        table.style.disp" +
"lay = \"none\";\r\n    }\r\n\r\n</script>\r\n\r\n"));
System.Web.UI.WebControls.Panel __ctrl1;
__ctrl1 = this.__BuildControlwebApiStatsPanel();
__parser.AddParsedSubObject(__ctrl1);
}

[System.Diagnostics.DebuggerNonUserCode]
protected override void FrameworkInitialize()  {
    base.FrameworkInitialize();
    // Base initialization runs before the tree build, so MainRepeater and webApiStatsPanel are set
    // before Init.
    this.__BuildControlTree(this);
}

    }

}
