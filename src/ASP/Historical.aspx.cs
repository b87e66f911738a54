/*
 * Builds the control tree of a page that shows historical data as a table or chart inside the
 * WorkingArea master page. FrameworkInitialize calls BuildPage, which picks the master page, fixes
 * static client IDs and registers five builder methods, one per content placeholder. Each builder
 * makes its labels, literals, hidden fields, radio buttons, text boxes and drop-down lists through
 * small factory helpers, then weaves them into static HTML with AddParsed, so argument order is
 * render order. The control fields stay null until the master page instantiates the matching
 * template. Most panels and messages start hidden, and the HTML buttons carry no handlers of their
 * own.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Dalvato.Go.Presentation.Web.Data;

namespace ASP
{
    public partial class data_historical_aspx : Historical, System.Web.SessionState.IRequiresSessionState
    {
        /// <summary>
        /// Construction only records where the page lives. The control tree is not built here but
        /// in FrameworkInitialize, which the runtime calls later while processing the request.
        /// </summary>
        public data_historical_aspx()
        {
            // Controls resolve relative URLs against the directory of their template, so relative
            // links resolved by this page's controls are taken from the ~/Data/ folder. "~" paths
            // such as the master page file are unaffected and always start at the application
            // root.
            AppRelativeVirtualPath = "~/Data/Historical.aspx";
        }

        /// <summary>
        /// Typed access to the current request's profile. The cast throws InvalidCastException if
        /// the configured profile object is not a DefaultProfile, and a null profile comes back as
        /// null.
        /// </summary>
        protected System.Web.Profile.DefaultProfile Profile
        {
            get
            {
                return (System.Web.Profile.DefaultProfile)Context.Profile;
            }
        }

        /// <summary>
        /// Typed access to the HttpApplication instance serving this request. The cast throws
        /// InvalidCastException if the application class is not global_asax.
        /// </summary>
        protected global_asax ApplicationInstance
        {
        get
        {
            return (global_asax)Context.ApplicationInstance;
        }
    }

        /// <summary>
        /// Lifecycle hook that the page runs before PreInit and every other page event. The master
        /// page choice, the content templates and request validation are all set up here.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            // Base initialization runs first, so whatever the base classes prepare already exists
            // when this class starts adding to the page.
            base.FrameworkInitialize();
            // BuildPage must run here rather than in Init or Load. MasterPageFile may only be set
            // up to the PreInit stage and throws after it, and the content templates must be
            // registered before the master page is applied to the page.
            BuildPage();
            // Turns on request validation for the Form, QueryString and Cookies collections. The
            // check is lazy: it runs the first time a collection is read, and a value that looks
            // like markup or script makes that read throw HttpRequestValidationException.
            Request.ValidateInput();
        }

        /// <summary>
        /// Sets up the page itself: the master page, the client ID mode and the culture, plus one
        /// builder per content placeholder. Nothing is created for display yet; each builder runs
        /// only when the master page instantiates its template, so the control fields are null
        /// until then.
        /// </summary>
        private void BuildPage()
        {
            // The page renders inside this master page. Each key passed to AddContentTemplate
            // below must match a ContentPlaceHolder ID in the master, or applying the master
            // throws an HttpException naming the missing placeholder.
            MasterPageFile = "~/WorkingArea.master";
            // Static mode makes every control render its server ID unchanged as the HTML id, and
            // child controls inherit the mode. The static HTML relies on this: <label
            // for="radioButtonArchiveUseHistoricalData"> and similar attributes point at controls
            // by their plain ID. Only the id attribute is affected; the name attributes that carry
            // posted values still follow UniqueID with container prefixes.
            ClientIDMode = ClientIDMode.Static;
            // Runs before any template builder, since those run only later when the master page is
            // applied. Whatever culture InitializeCulture selects is therefore already set when
            // the labels and inputs are created.
            InitializeCulture();

            // Each call pairs a placeholder key with a CompiledTemplateBuilder that wraps a method
            // filling the container it receives. The order of registration does not decide when a
            // builder runs; the master page calls them as it builds its own placeholders.
            AddContentTemplate("ScriptArea", new CompiledTemplateBuilder(BuildScriptArea));
            // Stylesheet links only. This template creates no server controls, so no field depends
            // on it.
            AddContentTemplate("CssArea", new CompiledTemplateBuilder(BuildCssArea));
            // Fills the top placeholder with the resource-selector popup, the wait popup and the
            // left toolbar strip whose buttons open the panels built in BuildContentArea.
            AddContentTemplate("TopForm", new CompiledTemplateBuilder(BuildTopForm));
            // The largest template. It holds the hidden state fields, the six left-toolbar panels,
            // the message boxes, the table and chart containers, the statistics tables and the
            // chart context menus.
            AddContentTemplate("ContentArea", new CompiledTemplateBuilder(BuildContentArea));
            // Holds only the PageTitle1 user control.
            AddContentTemplate("PageTitleArea", new CompiledTemplateBuilder(BuildPageTitleArea));

            // The page's own child list receives only line breaks here. This is the whitespace
            // around the content sections and carries no controls or visible text.
            AddParsed(this, "\r\n\r\n", "\r\n\r\n", "\r\n\r\n", "\r\n", "\r\n");
        }

        /// <summary>
        /// Appends each part to container in the order given, so argument order is render order.
        /// Example from BuildPageTitleArea: ("\r\n    ", PageTitle1, "\r\n") gives three children,
        /// a LiteralControl, the user control and a second LiteralControl, rendered in that order.
        /// Moving a control argument one place moves its output in the HTML by one fragment.
        /// </summary>
        private static void AddParsed(Control container, params object[] parts)
        {
            // Calling through IParserAccessor uses the same entry point the page parser feeds, so
            // a container that customises parsed children handles these parts the same way.
            IParserAccessor accessor = container;
            // Parts are handled strictly left to right. No sorting or grouping happens, and an
            // empty parts array adds nothing.
            foreach (object part in parts)
            {
                string html = part as string;
                // Only real strings become literals. A null part is not a string, so it takes the
                // other branch and is passed on as it is.
                if (html != null)
                {
                    // Each text fragment becomes its own LiteralControl, which writes its text
                    // exactly as given, without HTML encoding. The fragments can therefore hold
                    // raw tags that open before a control and close after it.
                    accessor.AddParsedSubObject(new LiteralControl(html));
                }
                else
                {
                    // Non-string parts are passed through unchanged. In this class every such part
                    // is a Control created by one of the builders.
                    accessor.AddParsedSubObject(part);
                }
            }
        }

        /// <summary>
        /// Creates a control of type T. If the application has registered
        /// HttpRuntime.WebObjectActivator, a service provider used for dependency injection,
        /// creation is handed to it; otherwise the parameterless constructor guaranteed by the
        /// new() constraint is used.
        /// </summary>
        private static T Activate<T>() where T : Control, new()
        {
            if (HttpRuntime.WebObjectActivator != null)
            {
                // The provider's result is cast to T, so a provider that returns an object of some
                // other type makes this cast throw InvalidCastException.
                return (T)HttpRuntime.WebObjectActivator.GetService(typeof(T));
            }
            // This path is taken whenever no activator is registered, and the control is then a
            // plain new instance.
            return new T();
        }

        /// <summary>
        /// Literal factory. A Literal renders only its Text with no surrounding element, which
        /// suits spots inside &lt;th&gt;, &lt;caption&gt;, &lt;option&gt; or paragraphs where an
        /// extra tag would not belong. Unlike the Label and input factories, no theme skin is
        /// applied.
        /// </summary>
        private Literal NewLiteral(string id)
        {
            Literal literal = Activate<Literal>();
            // Linking the control to this page as its template makes its template source directory
            // the page's, so URLs the control resolves are taken relative to ~/Data/.
            literal.TemplateControl = this;
            // Under static ID mode this ID is also the rendered id, so it must stay unique across
            // all five templates.
            literal.ID = id;
            return literal;
        }

        /// <summary>
        /// Label factory. The page's style sheet theme skin is applied before this class sets
        /// anything else, so values set afterwards, such as CssClass in the overload below, take
        /// precedence over the skin. With no AssociatedControlID set, the Label renders as a span
        /// carrying this id.
        /// </summary>
        private Label NewLabel(string id)
        {
            Label label = Activate<Label>();
            label.TemplateControl = this;
            // The skin is applied before the ID is assigned and before any explicit property.
            // Setting properties first and then applying the skin would let skin values overwrite
            // them.
            label.ApplyStyleSheetSkin(this);
            label.ID = id;
            return label;
        }

        /// <summary>
        /// Overload for labels that need a class. It is used for the archive titles
        /// ("archive-title"), the subtitles ("archive-subtitle") and the spinner captions
        /// ("spinner-label").
        /// </summary>
        private Label NewLabel(string id, string cssClass)
        {
            Label label = NewLabel(id);
            // Set after NewLabel has applied the skin, so this class overrides any CssClass the
            // skin supplies.
            label.CssClass = cssClass;
            return label;
        }

        /// <summary>
        /// Hidden-field factory. The value is only the default written out on the first render. On
        /// a postback HtmlInputHidden loads the posted form value instead, so a value changed in
        /// the browser comes back to the server. No skin is applied to these fields.
        /// </summary>
        private HtmlInputHidden NewHidden(string id, string value)
        {
            HtmlInputHidden hidden = Activate<HtmlInputHidden>();
            hidden.TemplateControl = this;
            hidden.ID = id;
            ((IAttributeAccessor)hidden).SetAttribute("type", "hidden");
            hidden.Value = value;
            hidden.Name = id;
            return hidden;
        }

        /// <summary>
        /// Radio factory for the archive panel's four choices. Sharing GroupName
        /// "ArchiveDataSelectionRadio" makes them a single browser radio group, so checking one
        /// clears the others. Their rendered name comes from this group name and may carry a
        /// naming-container prefix, so client code that looks them up by name must allow for that.
        /// </summary>
        private RadioButton NewArchiveRadio(string id, string dataLabel)
        {
            RadioButton radio = Activate<RadioButton>();
            radio.TemplateControl = this;
            radio.ApplyStyleSheetSkin(this);
            ((IAttributeAccessor)radio).SetAttribute("data-label", dataLabel);
            radio.ID = id;
            // All four archive radios must keep this same group name; giving one a different name
            // would let two archive modes be checked at once.
            radio.GroupName = "ArchiveDataSelectionRadio";
            radio.CssClass = "cursor-pointer";
            return radio;
        }

        /// <summary>
        /// Text box factory, with the skin applied before the explicit values. With AutoPostBack
        /// off, editing the box causes no server round trip; its Text reaches the server only with
        /// the next form post, when TextBox loads the posted value.
        /// </summary>
        private TextBox NewTextBox(string id)
        {
            TextBox textBox = Activate<TextBox>();
            textBox.TemplateControl = this;
            textBox.ApplyStyleSheetSkin(this);
            textBox.ID = id;
            textBox.AutoPostBack = false;
            return textBox;
        }

        /// <summary>
        /// Drop-down list factory following the same pattern, skin first and then ID and
        /// AutoPostBack. This class adds no items to the lists it creates.
        /// </summary>
        private DropDownList NewDropDownList(string id)
        {
            DropDownList list = Activate<DropDownList>();
            list.TemplateControl = this;
            list.ApplyStyleSheetSkin(this);
            list.ID = id;
            // With AutoPostBack off, changing the selection does not submit the form. The new
            // selection is read only on the next post.
            list.AutoPostBack = false;
            return list;
        }

        /// <summary>
        /// Fills the script placeholder: fixed script references first, then three Literals whose
        /// Text is written out verbatim after them. The fields are assigned before AddParsed so
        /// that the instances placed in the tree are the same ones the page's fields refer to.
        /// </summary>
        private void BuildScriptArea(Control container)
        {
            // These three fields are null until this builder runs. Code that sets their Text must
            // therefore run after the master page has instantiated this template.
            literalLanguageJavascript = NewLiteral("literalLanguageJavascript");
            jsDateTimePickerDictionaries = NewLiteral("jsDateTimePickerDictionaries");
            jsDateTimePickerMinMaxDates = NewLiteral("jsDateTimePickerMinMaxDates");

            // The script src paths begin with "/", so they resolve against the host root, not the
            // application root, and assume the application is served from there. Browsers run
            // these scripts in document order, so the three literals that follow run after every
            // listed file.
            AddParsed(container,
                "\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/moorainbow/mootools-more-moorainbow.js\"></script>\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/moorainbow/moorainbow.js\"></script>\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/amchartsjs/amcharts.js\"></script>\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/amchartsjs/serial.js\"></script>\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/amchartsjs/amstock.js\"></script>\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/QTYBox/qtybox.js\"></script>\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/chartmanager.js\"></script>\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/historicaldatatable.js\"></script>\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/historicalmanager.js\"></script>\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/liteGrid.js\"></script>\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/datepicker.js\"></script>\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\" src=\"/script/js/jxlib.js\"></script>\r\n\r\n\r\n    ",
                literalLanguageJavascript,
                "\r\n    ",
                jsDateTimePickerDictionaries,
                "\r\n    ",
                jsDateTimePickerMinMaxDates,
                "\r\n");
        }

        /// <summary>
        /// Adds static stylesheet links only. chartsPrint.css is limited to media="print" and
        /// charts.css, mooRainbow.css and historical.css to screen; the links with no media
        /// attribute apply to both.
        /// </summary>
        private void BuildCssArea(Control container)
        {
            AddParsed(container,
                "\r\n    <link rel=\"stylesheet\" href=\"/media/css/mooRainbow.css\" type=\"text/css\" media=\"screen\" />\r\n    <link rel=\"stylesheet\" href=\"/media/css/chartsPrint.css\" type=\"text/css\" media=\"print\" />\r\n    <link rel=\"stylesheet\" href=\"/media/css/charts.css\" type=\"text/css\" media=\"screen\" />\r\n    <link rel=\"stylesheet\" href=\"/media/css/historical.css\" type=\"text/css\" media=\"screen\" />\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/datepicker_vista.css\" />\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/jxt/jxtheme.css\" />\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/ModalPopUp.css\" />\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/QTYBox.css\" />\r\n    <link rel=\"stylesheet\" type=\"text/css\" href=\"/media/css/compacthistoricaltable.css\" />\r\n");
        }

        /// <summary>
        /// Builds the resource-selector popup, the wait popup and the left toolbar. The label and
        /// literal fields are created first and then placed between HTML fragments in a single
        /// AddParsed call, so each control's position in the argument list is its place in the
        /// output.
        /// </summary>
        private void BuildTopForm(Control container)
        {
            // The six toolbar captions render as spans inside href="#" anchors whose ids, such as
            // resource-selector-expand-all-button, are the only hooks the HTML gives for
            // behaviour.
            labelGridExpandAll = NewLabel("labelGridExpandAll");
            labelGridCollapseAll = NewLabel("labelGridCollapseAll");
            labelSelectAll = NewLabel("labelSelectAll");
            labelUnselectAll = NewLabel("labelUnselectAll");
            labelConfirmResources = NewLabel("labelConfirmResources");
            labelCloseResources = NewLabel("labelCloseResources");
            // A Literal rather than a Label, so only its text lands inside the message paragraph.
            // The surrounding div, selectAtLeastOneDevice, starts with display:none.
            literalSelectAtLeastOneDeviceMessage = NewLiteral("literalSelectAtLeastOneDeviceMessage");
            // The filter captions render inside h6 spans and form label elements. The filter
            // inputs themselves are plain HTML with fixed ids, not server controls, so the server
            // never reads them.
            labelFilterTitle = NewLabel("labelFilterTitle");
            labelFilterShowSelectedOnly = NewLabel("labelFilterShowSelectedOnly");
            labelFilterDevice = NewLabel("labelFilterDevice");
            labelFilterDeviceDescription = NewLabel("labelFilterDeviceDescription");
            labelFilterResources = NewLabel("labelFilterResources");
            labelFilterResourcesDescription = NewLabel("labelFilterResourcesDescription");
            labelFilterClear = NewLabel("labelFilterClear");
            // The HACCP title, checkbox caption and hint belong to the plain
            // resource-selector-haccp checkbox, which is HTML only and has no server-side field.
            labelResourceSelectorHaccpTitle = NewLabel("labelResourceSelectorHaccpTitle");
            labelResourceSelectorAsHaccp = NewLabel("labelResourceSelectorAsHaccp");
            labelResourceSelectorHaccpHint = NewLabel("labelResourceSelectorHaccpHint");
            // The loading and canceling captions sit side by side in the wait popup, and no
            // visibility is set on them here. The cancel caption goes inside the anchor with id
            // cancelLink.
            labelLoadingMessage = NewLabel("labelLoadingMessage");
            labelCancelingMessage = NewLabel("labelCancelingMessage");
            labelCancelInvocation = NewLabel("labelCancelInvocation");

            // The data-panel-target values on the toolbar buttons (archive-panel, profiles-panel,
            // time-panel, resources-panel, legend-panel, print-panel) must equal the panel ids
            // emitted by BuildContentArea. The popups use fixed pixel sizes of 780x580 and 300x300
            // with overflow hidden, so content larger than that is clipped.
            AddParsed(container,
                "\r\n    <div class=\"modalPopup\" id=\"modalPopUpContainerResources\">\r\n        <div class=\"overlay-decorator\">\r\n            <!--&nbsp;-->\r\n        </div>\r\n        <div class=\"overlay-wrap\">\r\n            <div class=\"overlay\">\r\n                <div class=\"dialog-decorator\">\r\n                    <!--&nbsp;-->\r\n                </div>\r\n                <div class=\"dialog-wrap\">\r\n                    <div id=\"modalPopUpInnerContainerResources\" class=\"content_div\" style=\"width: 780px; height: 580px; padding: 10px; overflow: hidden\">\r\n                        <div style=\"height: 100%\">\r\n                            <div class=\"inner_div resouce-selector-inner-div\">\r\n                                <div id=\"resource-selector-toolbar\">\r\n                                    <table style=\"width: 100%\">\r\n                                        <tr>\r\n                                            <td id=\"resource-selector-toolbar-buttons\">\r\n                                                <a class=\"resource-selector-toolbar-button\" id=\"resource-selector-expand-all-button\" href=\"#\">\r\n                                                    ",
                labelGridExpandAll,
                "\r\n                                                </a>\r\n                                                <a class=\"resource-selector-toolbar-button\" id=\"resource-selector-collapse-all-button\" href=\"#\">\r\n                                                    ",
                labelGridCollapseAll,
                "\r\n                                                </a>\r\n                                                <a class=\"resource-selector-toolbar-button\" id=\"resource-selector-select-all-button\" href=\"#\">\r\n                                                    ",
                labelSelectAll,
                "\r\n                                                </a>\r\n                                                <a class=\"resource-selector-toolbar-button\" id=\"resource-selector-unselect-all-button\" href=\"#\">\r\n                                                    ",
                labelUnselectAll,
                "\r\n                                                </a>\r\n                                                <a class=\"resource-selector-toolbar-button\" id=\"resource-selector-confirm-button\" href=\"#\">\r\n                                                    ",
                labelConfirmResources,
                "\r\n                                                </a>\r\n                                                <a class=\"resource-selector-toolbar-button\" id=\"resource-selector-close-button\" href=\"#\">\r\n                                                    ",
                labelCloseResources,
                "\r\n                                                </a>\r\n                                            </td>\r\n                                        </tr>\r\n                                    </table>\r\n                                </div>\r\n                                <div id=\"selectAtLeastOneDevice\" style=\"display: none\" class='generalmessage actionfeedback'>\r\n                                    <p>\r\n                                        ",
                literalSelectAtLeastOneDeviceMessage,
                "\r\n                                    </p>\r\n                                </div>\r\n                                <div id=\"resources-table-main\">\r\n                                    <div class=\"wkaFilterArea\" id=\"resources-table-filters\">\r\n                                        <h6><span>\r\n                                            ",
                labelFilterTitle,
                "</span></h6>\r\n                                        <div>\r\n                                            <input type=\"checkbox\" id=\"resource-selector-filter-onlyslected\" />\r\n                                            <label class=\"archive-cb-label\" for=\"resource-selector-filter-onlyslected\">\r\n                                                ",
                labelFilterShowSelectedOnly,
                "</label>\r\n                                        </div>\r\n                                        <h6><span>\r\n                                            ",
                labelFilterDevice,
                "</span></h6>\r\n                                        <p>\r\n                                            ",
                labelFilterDeviceDescription,
                "\r\n                                        </p>\r\n                                        <div>\r\n                                            <input id=\"resource-selector-filter-device-input\" type=\"text\" />\r\n                                        </div>\r\n                                        <h6><span>\r\n                                            ",
                labelFilterResources,
                "</span></h6>\r\n                                        <p>\r\n                                            ",
                labelFilterResourcesDescription,
                "\r\n                                        </p>\r\n                                        <div>\r\n                                            <input id=\"resource-selector-filter-resource-input\" type=\"text\" />\r\n                                        </div>\r\n                                        <a id=\"resource-selector-filter-clear\" href=\"#\">\r\n                                            ",
                labelFilterClear,
                "\r\n\r\n                                        </a>\r\n                                        <h6><span>\r\n                                            ",
                labelResourceSelectorHaccpTitle,
                "</span></h6>\r\n                                        <div>\r\n                                            <input type=\"checkbox\" id=\"resource-selector-haccp\" />\r\n                                            <label class=\"archive-cb-label\" for=\"resource-selector-haccp\">\r\n                                                ",
                labelResourceSelectorAsHaccp,
                "</label>\r\n\r\n                                            <p>\r\n                                                ",
                labelResourceSelectorHaccpHint,
                "\r\n                                            </p>\r\n                                        </div>\r\n                                    </div>\r\n                                    <div id=\"resources-table-container\">\r\n                                        <!--&nbsp;-->\r\n                                    </div>\r\n                                    <div style=\"clear: both\">\r\n                                        <!--&nbsp;-->\r\n                                    </div>\r\n                                </div>\r\n\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    <div class=\"modalPopup\" id=\"modalPopUpContainerWait\">\r\n        <div class=\"overlay-decorator\">\r\n            <!--&nbsp;-->\r\n        </div>\r\n        <div class=\"overlay-wrap\">\r\n            <div class=\"overlay\">\r\n                <div class=\"dialog-decorator\">\r\n                    <!--&nbsp;-->\r\n                </div>\r\n                <div class=\"dialog-wrap\">\r\n                    <div id=\"modalPopUpInnerContainerWait\" class=\"content_div\" style=\"width: 300px; height: 300px; padding: 10px; overflow: hidden\">\r\n                        <div style=\"height: 100%\">\r\n                            <div class=\"inner_div\" style=\"height: 100%; overflow: auto\">\r\n                                <img id=\"load-waiter\" src=\"/media/img/DataToolbar/load_waiter.gif\" alt=\"Waiter Image\" />\r\n                                ",
                labelLoadingMessage,
                "\r\n                                ",
                labelCancelingMessage,
                "\r\n                                <a href=\"#\" id=\"cancelLink\">\r\n                                    ",
                labelCancelInvocation,
                "\r\n                                </a>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n    </div>\r\n\r\n    <div id=\"left-horizontal-toolbar\">\r\n        <a class=\"left-toolbar-button\" id=\"refresh-data-button\" href=\"#\">\r\n            <!--&nbsp;-->\r\n        </a>\r\n        <div class=\"seprator\">\r\n            <!--&nbsp;-->\r\n        </div>\r\n        <a class=\"left-toolbar-button panel-activator\" data-button-target=\"archive-button\" data-panel-target=\"archive-panel\" id=\"archive-button\" href=\"#\">\r\n            <!--&nbsp;-->\r\n        </a>\r\n        <a class=\"left-toolbar-button panel-activator\" data-button-target=\"profiles-button\" data-panel-target=\"profiles-panel\" id=\"profiles-button\" href=\"#\">\r\n            <!--&nbsp;-->\r\n        </a>\r\n        <a class=\"left-toolbar-button panel-activator\" data-button-target=\"time-button\" data-panel-target=\"time-panel\" id=\"time-button\" href=\"#\">\r\n            <!--&nbsp;-->\r\n        </a>\r\n        <a class=\"left-toolbar-button panel-activator\" data-button-target=\"resources-button\" data-panel-target=\"resources-panel\" id=\"resources-button\" href=\"#\">\r\n            <!--&nbsp;-->\r\n        </a>\r\n        <a class=\"left-toolbar-button panel-activator\" data-button-target=\"legend-button\" data-panel-target=\"legend-panel\" id=\"legend-button\" href=\"#\">\r\n            <!--&nbsp;-->\r\n        </a>\r\n        <a class=\"left-toolbar-button panel-activator\" data-button-target=\"printexport-button\" data-panel-target=\"print-panel\" id=\"printexport-button\" href=\"#\">\r\n            <!--&nbsp;-->\r\n        </a>\r\n    </div>\r\n");
        }

        /// <summary>
        /// Builds the main working area in one pass: hidden state fields, six left-toolbar panels,
        /// message boxes, table and chart containers, statistics tables and chart context menus.
        /// What decides the output is each control's position in the final AddParsed call, not the
        /// order in which it is created.
        /// </summary>
        private void BuildContentArea(Control container)
        {
            // The inline script placed right after this literal reads
            // urlFragmentForSelectingMenuLink and mySmartMenu. Neither is defined in this class's
            // static HTML, so both must exist on the client by the time the MooTools domready
            // event fires.
            LiteralJsUrlFragmentForSelectingMenuLink = NewLiteral("LiteralJsUrlFragmentForSelectingMenuLink");
            javascriptArrays = NewLiteral("javascriptArrays");

            // Default values: "table", "new", "0", three empty strings, "false", and later "100"
            // for hiddenStartingRowCount. They apply only to the first render; on a postback each
            // field takes the value the browser posts.
            hiddenRepresentationType = NewHidden("hiddenRepresentationType", "table");
            hiddenProfileId = NewHidden("hiddenProfileId", "new");
            hiddenRunAtStart = NewHidden("hiddenRunAtStart", "0");
            hiddenDeleteConfirm = NewHidden("hiddenDeleteConfirm", "");
            hiddenTimeIntervalFrom = NewHidden("hiddenTimeIntervalFrom", "");
            hiddenTimeIntervalTo = NewHidden("hiddenTimeIntervalTo", "");
            hiddenShowPrintFlash = NewHidden("hiddenShowPrintFlash", "false");

            labelPanelArchive = NewLabel("labelPanelArchive");
            // This class sets Checked on none of the four radios, so the first render shows no
            // archive mode selected. Each radio's id must stay equal to the for attribute of the
            // HTML label next to it.
            radioButtonArchiveUseHistoricalData = NewArchiveRadio("radioButtonArchiveUseHistoricalData", "None");
            labelArchiveUseHistoricalData = NewLabel("labelArchiveUseHistoricalData");
            ((IAttributeAccessor)labelArchiveUseHistoricalData).SetAttribute("name", "labelArchiveUseHistoricalData");
            labelArchiveUseHistoricalData.CssClass = "archive-title";
            labelArchiveUseHistoricalDataSub = NewLabel("labelArchiveUseHistoricalDataSub");
            ((IAttributeAccessor)labelArchiveUseHistoricalDataSub).SetAttribute("name", "labelArchiveUseHistoricalDataSub");
            labelArchiveUseHistoricalDataSub.CssClass = "archive-subtitle";
            radioButtonArchiveUseHistoricalDataWithUndersampling = NewArchiveRadio("radioButtonArchiveUseHistoricalDataWithUndersampling", "None");
            // The same title and subtitle pairing as the first option, built through the overload,
            // so the class is set after the skin.
            labelArchiveUseHistoricalDataWithUndersampling = NewLabel("labelArchiveUseHistoricalDataWithUndersampling", "archive-title");
            labelArchiveUseHistoricalDataWithUndersamplingSub = NewLabel("labelArchiveUseHistoricalDataWithUndersamplingSub", "archive-subtitle");
            // This caption and the text box after it sit in a QTYBox div inside the row
            // boxArchiveHistoricalAprxSamples. qtybox.js and QTYBox.css are referenced in the
            // script and CSS templates.
            labelArchiveHistoricalAprxSamples = NewLabel("labelArchiveHistoricalAprxSamples", "spinner-label");
            tbArchiveHistoricalAprxSamples = NewTextBox("tbArchiveHistoricalAprxSamples");
            // The third and fourth choices follow the same pattern, with data-label values "Quick"
            // and "Energy".
            radioButtonArchiveUseTemporary = NewArchiveRadio("radioButtonArchiveUseTemporary", "Quick");
            labelArchiveUseHistoricalTemporary = NewLabel("labelArchiveUseHistoricalTemporary", "archive-title");
            labelArchiveUseHistoricalTemporarySub = NewLabel("labelArchiveUseHistoricalTemporarySub", "archive-subtitle");
            radioButtonArchiveUseEnergy = NewArchiveRadio("radioButtonArchiveUseEnergy", "Energy");
            labelArchiveUseEnergy = NewLabel("labelArchiveUseEnergy", "archive-title");
            labelArchiveUseEnergySub = NewLabel("labelArchiveUseEnergySub", "archive-subtitle");
            labelArchiveEnergyDifferentialMultiplier = NewLabel("labelArchiveEnergyDifferentialMultiplier", "spinner-label");
            tbArchiveEnergyDifferentialMultiplier = NewTextBox("tbArchiveEnergyDifferentialMultiplier");
            // The multiplier starts at "1". On a postback the posted text replaces it, and the
            // tbArchiveHistoricalAprxSamples box starts empty.
            tbArchiveEnergyDifferentialMultiplier.Text = "1";

            labelPanelProfile = NewLabel("labelPanelProfile");
            // Rendered with no items from this class, and changes do not post back because
            // AutoPostBack is off.
            dropDownListProfiles = NewDropDownList("dropDownListProfiles");
            labelLoadQueryAndRetrieveData = NewLabel("labelLoadQueryAndRetrieveData");
            labelDeleteSelectedProfile = NewLabel("labelDeleteSelectedProfile");
            labelSaveCurrentSelectionAs = NewLabel("labelSaveCurrentSelectionAs");

            labelPanelTimeIntervals = NewLabel("labelPanelTimeIntervals");
            // The interval-type list follows the same rules as the profile list, with no items
            // added here and no automatic postback.
            dropDownListIntervalTypes = NewDropDownList("dropDownListIntervalTypes");
            labelDateTimeFrom = NewLabel("labelDateTimeFrom");
            // The visible from and to boxes are separate controls from hiddenTimeIntervalFrom and
            // hiddenTimeIntervalTo, and this class copies no value between them.
            textBoxFromDate = NewTextBox("textBoxFromDate");
            labelDateTimeTo = NewLabel("labelDateTimeTo");
            textBoxToDate = NewTextBox("textBoxToDate");
            labelTimeIntervalSpan = NewLabel("labelTimeIntervalSpan");

            // The resource panel's captions surround plain HTML elements whose ids, such as
            // resources-display-conf-count, start empty.
            labelPanelResources = NewLabel("labelPanelResources");
            labelConfigurations = NewLabel("labelConfigurations");
            labelSelectResources = NewLabel("labelSelectResources");
            labelNoHaccpMessage = NewLabel("labelNoHaccpMessage");
            labelPanelLegend = NewLabel("labelPanelLegend");

            // The print and export captions label plain HTML checkboxes and radios. Of the two
            // radios, only print-layout-landscape starts checked.
            labelPanelPrintExport = NewLabel("labelPanelPrintExport");
            labelShowStatistics = NewLabel("labelShowStatistics");
            labelShowLegend = NewLabel("labelShowLegend");
            labelShowHeader = NewLabel("labelShowHeader");
            labelLandscape = NewLabel("labelLandscape");
            labelPortrait = NewLabel("labelPortrait");
            labelPrint = NewLabel("labelPrint");
            labelPrintFlash = NewLabel("labelPrintFlash");
            labelExport = NewLabel("labelExport");

            // Each of these three literals sits in a div that starts with display:none. The
            // threshold and no-data messages use the actionfeedback class and the timeout message
            // uses actionstop.
            literalResourcesThresholdWarning = NewLiteral("literalResourcesThresholdWarning");
            literalNoData = NewLiteral("literalNoData");
            literalTimeout = NewLiteral("literalTimeout");
            // Placed inside data-container rather than with the other hidden fields. Its
            // first-render default is "100".
            hiddenStartingRowCount = NewHidden("hiddenStartingRowCount", "100");
            labelPlantName = NewLabel("labelPlantName");

            // Named like labels but built as Literals, so they write plain text with no span into
            // the <caption> and <th> cells of the statistics tables.
            labelStatTableAnalogCaption = NewLiteral("labelStatTableAnalogCaption");
            labelStatTableAnalogLegend = NewLiteral("labelStatTableAnalogLegend");
            labelStatTableAnalogLabel = NewLiteral("labelStatTableAnalogLabel");
            labelStatTableAnalogAverage = NewLiteral("labelStatTableAnalogAverage");
            labelStatTableAnalogMin = NewLiteral("labelStatTableAnalogMin");
            labelStatTableAnalogMax = NewLiteral("labelStatTableAnalogMax");
            labelStatTableDigitalCaption = NewLiteral("labelStatTableDigitalCaption");
            labelStatTableDigitLegend = NewLiteral("labelStatTableDigitLegend");
            labelStatTableDigitLabel = NewLiteral("labelStatTableDigitLabel");
            labelStatTableDigitSwitchCount = NewLiteral("labelStatTableDigitSwitchCount");
            labelStatTableDigitUpPerc = NewLiteral("labelStatTableDigitUpPerc");

            // The context-menu texts are Literals for the same reason. Two of them land inside
            // <option> elements, where only text is allowed and a span would not be valid.
            labelAxisSetDefault = NewLiteral("labelAxisSetDefault");
            labelAxisChangeColor = NewLiteral("labelAxisChangeColor");
            labelAxisChangeMinMax = NewLiteral("labelAxisChangeMinMax");
            labelAxisChangeBands = NewLiteral("labelAxisChangeBands");
            labelLegendChangeColor = NewLiteral("labelLegendChangeColor");
            labelLegendMarker = NewLiteral("labelLegendMarker");
            labelAxisBandsPaint = NewLiteral("labelAxisBandsPaint");
            labelAxisBandsPaintInside = NewLiteral("labelAxisBandsPaintInside");
            labelAxisBandsPaintOutside = NewLiteral("labelAxisBandsPaintOutside");
            labelAxisBandsValueA = NewLiteral("labelAxisBandsValueA");
            labelAxisBandsValueB = NewLiteral("labelAxisBandsValueB");
            labelAxisBandsOkButton = NewLiteral("labelAxisBandsOkButton");
            labelAxisBandsClearButton = NewLiteral("labelAxisBandsClearButton");
            labelAxisMinMaxSteps1 = NewLiteral("labelAxisMinMaxSteps1");
            labelAxisMinMaxSteps2 = NewLiteral("labelAxisMinMaxSteps2");
            labelAxisMin = NewLiteral("labelAxisMin");
            labelAxisMax = NewLiteral("labelAxisMax");
            labelAxisMinMaxOkButton = NewLiteral("labelAxisMinMaxOkButton");

            // A single AddParsed call lays out the whole area, and argument order is output order.
            // Every left-toolbar-panel starts with display:none, and each close button repeats the
            // data-panel-target and data-button-target pair of the toolbar button that opens its
            // panel. The table and chart containers also start hidden, and both statistics tbody
            // elements start empty.
            AddParsed(container,
                "\r\n\r\n    ",
                LiteralJsUrlFragmentForSelectingMenuLink,
                "\r\n\r\n    <script language=\"JavaScript\" type=\"text/JavaScript\">\r\n        window.addEvent('domready', function () {\r\n            mySmartMenu.setActiveFromPage(urlFragmentForSelectingMenuLink);\r\n\r\n        });\r\n\r\n    </script>\r\n    ",
                javascriptArrays,
                "\r\n\r\n    ",
                hiddenRepresentationType,
                "\r\n    ",
                hiddenProfileId,
                "\r\n    ",
                hiddenRunAtStart,
                "\r\n    ",
                hiddenDeleteConfirm,
                "\r\n    ",
                hiddenTimeIntervalFrom,
                "\r\n    ",
                hiddenTimeIntervalTo,
                "\r\n    ",
                hiddenShowPrintFlash,
                "\r\n\r\n    <div id=\"data-main-content\">\r\n        <div id=\"left-toolbar-panels\">\r\n            <div class=\"left-toolbar-panel\" id=\"archive-panel\"  style=\"display: none\" >\r\n                <div class=\"left-toolbar-panel-header\" >\r\n                    <div class=\"panel-icon\" id=\"archive-icon\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                    <div class=\"panel-title\">",
                labelPanelArchive,
                "</div>\r\n                    <a href=\"#\" class=\"panel-close-button\" data-panel-target=\"archive-panel\" data-button-target=\"archive-button\">\r\n                        <!--&nbsp;-->\r\n                    </a>\r\n                    <div style=\"clear: both\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                    <div class=\"panel-hr\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                </div>\r\n                <div class=\"left-toolbar-panel-body\">\r\n                    <table class=\"selectors\">\r\n                        <tr>\r\n                            <td class=\"radio-container-td\">\r\n                                ",
                radioButtonArchiveUseHistoricalData,
                "\r\n                            </td>\r\n                            <td>\r\n                                <label for=\"radioButtonArchiveUseHistoricalData\" class=\"archive-cb-label\">\r\n                                    ",
                labelArchiveUseHistoricalData,
                "<br/>\r\n                                    ",
                labelArchiveUseHistoricalDataSub,
                "\r\n                                </label>\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td class=\"radio-container-td\">\r\n                                ",
                radioButtonArchiveUseHistoricalDataWithUndersampling,
                "\r\n                            </td>\r\n                            <td>\r\n                                <label for=\"radioButtonArchiveUseHistoricalDataWithUndersampling\" class=\"archive-cb-label\">\r\n                                    ",
                labelArchiveUseHistoricalDataWithUndersampling,
                "<br/>\r\n                                    ",
                labelArchiveUseHistoricalDataWithUndersamplingSub,
                "\r\n                                </label>\r\n                            </td>\r\n                        </tr>\r\n                        <tr id=\"boxArchiveHistoricalAprxSamples\">\r\n                            <td></td>\r\n                            <td>\r\n                                <div class=\"QTYBox\">\r\n                                    ",
                labelArchiveHistoricalAprxSamples,
                "                                    \r\n                                    ",
                tbArchiveHistoricalAprxSamples,
                "\r\n                                </div>\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td class=\"radio-container-td\">\r\n                                ",
                radioButtonArchiveUseTemporary,
                "\r\n                            </td>\r\n                            <td>\r\n                                <label for=\"radioButtonArchiveUseTemporary\" class=\"archive-cb-label\">\r\n                                    ",
                labelArchiveUseHistoricalTemporary,
                "<br/>\r\n                                    ",
                labelArchiveUseHistoricalTemporarySub,
                "\r\n                                </label>\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <td class=\"radio-container-td\">\r\n                                ",
                radioButtonArchiveUseEnergy,
                "\r\n                            </td>\r\n                            <td>\r\n                                <label for=\"radioButtonArchiveUseEnergy\" class=\"archive-cb-label\">\r\n                                      ",
                labelArchiveUseEnergy,
                "<br/>\r\n                                      ",
                labelArchiveUseEnergySub,
                "\r\n                                </label>\r\n                            </td>\r\n                        </tr>\r\n                        <tr id=\"boxArchiveEnergyDifferentialMultiplier\">\r\n                            <td></td>\r\n                            <td>\r\n                                <div class=\"QTYBox\">                               \r\n                                    ",
                labelArchiveEnergyDifferentialMultiplier,
                "                                    \r\n                                    ",
                tbArchiveEnergyDifferentialMultiplier,
                "\r\n                                </div>\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                </div>\r\n            </div>\r\n            <div class=\"left-toolbar-panel\" id=\"profiles-panel\" style=\"display: none\" >\r\n                <div class=\"left-toolbar-panel-header\">\r\n                    <div class=\"panel-icon\" id=\"profiles-icon\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                    <div class=\"panel-title\">\r\n                        ",
                labelPanelProfile,
                "\r\n                    </div>\r\n                    <a href=\"#\" class=\"panel-close-button\" data-panel-target=\"profiles-panel\" data-button-target=\"profiles-button\">\r\n                        <!--&nbsp;-->\r\n                    </a>\r\n                    <div style=\"clear: both\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                    <div class=\"panel-hr\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                </div>\r\n                <div class=\"left-toolbar-panel-body\">\r\n                    ",
                dropDownListProfiles,
                "\r\n\r\n                    <a class=\"panel-generic-button\" id=\"profile-load-button\" href=\"#\">",
                labelLoadQueryAndRetrieveData,
                "</a>\r\n                    <a class=\"panel-generic-button\" id=\"profile-delete-button\" href=\"#\">",
                labelDeleteSelectedProfile,
                "</a>\r\n                    <a class=\"panel-generic-button\" id=\"profile-save-button\" href=\"#\">",
                labelSaveCurrentSelectionAs,
                "</a>\r\n\r\n                    <div id=\"profile-saveas-container\" style=\"display: none\">\r\n                        <input type=\"text\" id=\"profile-input-name\" />\r\n                        <a id=\"profile-saveas-button\" href=\"#\">\r\n                            <!--&nbsp;-->\r\n                        </a>\r\n                        <div style=\"clear: both\">\r\n                            <!--&nbsp;-->\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n            <div class=\"left-toolbar-panel\" id=\"time-panel\" style=\"display: none\">\r\n                <div class=\"left-toolbar-panel-header\">\r\n                    <div class=\"panel-icon\" id=\"time-icon\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                    <div class=\"panel-title\">\r\n                        ",
                labelPanelTimeIntervals,
                "\r\n                    </div>\r\n                    <a href=\"#\" class=\"panel-close-button\" data-panel-target=\"time-panel\"  data-button-target=\"time-button\">\r\n                        <!--&nbsp;-->\r\n                    </a>\r\n                    <div style=\"clear: both\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                    <div class=\"panel-hr\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                </div>\r\n                <div class=\"left-toolbar-panel-body\">\r\n                    ",
                dropDownListIntervalTypes,
                "\r\n                    <div>\r\n                        <div id=\"time-interval-controls\">\r\n                            ",
                labelDateTimeFrom,
                "\r\n                            ",
                textBoxFromDate,
                "\r\n                            ",
                labelDateTimeTo,
                "\r\n                            ",
                textBoxToDate,
                "\r\n                        </div>\r\n                        <div id=\"time-interval-quick-jump\">\r\n                            <div style=\"float: left\">\r\n                                <a class=\"time-interval-button\" id=\"time-interval-button-move-prev\" href=\"#\">\r\n                                    <!--&nbsp;-->\r\n                                </a>\r\n                            </div>\r\n                            ",
                labelTimeIntervalSpan,
                "\r\n                            <div style=\"float: left\">\r\n                                <a class=\"time-interval-button\" id=\"time-interval-button-move-next\" href=\"#\">\r\n                                    <!--&nbsp;-->\r\n                                </a>\r\n                            </div>\r\n                            <div style=\"clear: both\">\r\n                                <!--&nbsp;-->\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n            <div class=\"left-toolbar-panel\" id=\"resources-panel\" style=\"display: none\">\r\n                <div class=\"left-toolbar-panel-header\">\r\n                    <div class=\"panel-icon\" id=\"resources-icon\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                    <div class=\"panel-title\">",
                labelPanelResources,
                "</div>\r\n                    <a href=\"#\" class=\"panel-close-button\" data-panel-target=\"resources-panel\" data-button-target=\"resources-button\">\r\n                        <!--&nbsp;-->\r\n                    </a>\r\n                    <div style=\"clear: both\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                    <div class=\"panel-hr\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                </div>\r\n                <div class=\"left-toolbar-panel-body\">\r\n                    <p id=\"resources-display-conf-count-box\">\r\n                        <strong><span id=\"resources-display-conf-count\"></span></strong>\r\n                        <!--&nbsp;-->\r\n                        ",
                labelConfigurations,
                "\r\n                    </p>\r\n                    <a class=\"panel-generic-button\" id=\"select-resources-button\" href=\"#\">",
                labelSelectResources,
                "</a>\r\n                    <div id=\"resources-display-conf-tree\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                    <p id=\"resources-display-conf-haccp\">\r\n                        ",
                labelNoHaccpMessage,
                "\r\n                    </p>\r\n                </div>\r\n            </div>\r\n            <div class=\"left-toolbar-panel\" id=\"legend-panel\" style=\"display: none\">\r\n                <div class=\"left-toolbar-panel-header\">\r\n                    <div class=\"panel-icon\" id=\"legend-icon\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                    <div class=\"panel-title\">",
                labelPanelLegend,
                "</div>\r\n                    <a href=\"#\" class=\"panel-close-button\" data-panel-target=\"legend-panel\" data-button-target=\"legend-button\">\r\n                        <!--&nbsp;-->\r\n                    </a>\r\n                    <div style=\"clear: both\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                    <div class=\"panel-hr\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                </div>\r\n                <div class=\"left-toolbar-panel-body\">\r\n                    <div id=\"legendContainer\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                </div>\r\n            </div>\r\n            <div class=\"left-toolbar-panel\" id=\"print-panel\" style=\"display: none\">\r\n                <div class=\"left-toolbar-panel-header\">\r\n                    <div class=\"panel-icon\" id=\"print-icon\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                    <div class=\"panel-title\">",
                labelPanelPrintExport,
                "</div>\r\n                    <a href=\"#\" class=\"panel-close-button\" data-panel-target=\"print-panel\" data-button-target=\"printexport-button\">\r\n                        <!--&nbsp;-->\r\n                    </a>\r\n                    <div style=\"clear: both\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                    <div class=\"panel-hr\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                </div>\r\n                <div class=\"left-toolbar-panel-body\">\r\n                    <div id=\"print-chart-settings\">\r\n                        <div class=\"archive-cb-box\">\r\n                            <input type=\"checkbox\" id=\"print-include-statistics\" />\r\n                            <label class=\"archive-cb-label\" for=\"print-include-statistics\">",
                labelShowStatistics,
                "</label>\r\n                        </div>\r\n                        <div class=\"archive-cb-box\">\r\n                            <input type=\"checkbox\" id=\"print-include-legend\" />\r\n                            <label class=\"archive-cb-label\" for=\"print-include-legend\">",
                labelShowLegend,
                "</label>\r\n                        </div>\r\n                        <div class=\"archive-cb-box\">\r\n                            <input type=\"checkbox\" id=\"print-include-header\" />\r\n                            <label class=\"archive-cb-label\" for=\"print-include-header\">",
                labelShowHeader,
                "</label>\r\n                        </div>\r\n\r\n                        <div class=\"archive-cb-box\">\r\n                            <input type=\"radio\" id=\"print-layout-landscape\" name=\"rb-print-layout\" checked=\"checked\" />\r\n                            <label class=\"archive-cb-label\" for=\"print-layout-landscape\">",
                labelLandscape,
                "</label>\r\n                        </div>\r\n                        <div class=\"archive-cb-box\">\r\n                            <input type=\"radio\" id=\"print-layout-portrait\" name=\"rb-print-layout\" />\r\n                            <label class=\"archive-cb-label\" for=\"print-layout-portrait\">",
                labelPortrait,
                "</label>\r\n                        </div>\r\n                    </div>\r\n                    <a class=\"panel-generic-button\" id=\"print-button\" href=\"#\">\r\n                        ",
                labelPrint,
                "</a> \r\n                    <a class=\"panel-generic-button\" id=\"print-button-flash\" href=\"#\">\r\n                        ",
                labelPrintFlash,
                "</a>\r\n                    <a class=\"panel-generic-button\" id=\"export-button\" href=\"#\">\r\n                        ",
                labelExport,
                "</a>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div id=\"data-container\">\r\n            <div id=\"resourcesThresholdMessage\" style=\"display: none\" class='generalmessage actionfeedback'>\r\n                <p>\r\n                    ",
                literalResourcesThresholdWarning,
                "\r\n                </p>\r\n            </div>\r\n            <div id=\"noDataMessage\" style=\"display: none\" class='generalmessage actionfeedback'>\r\n                <p>\r\n                    ",
                literalNoData,
                "\r\n                </p>\r\n            </div>  \r\n            <div id=\"timeoutMessage\" style=\"display: none\" class='generalmessage actionstop'>\r\n                <p>\r\n                    ",
                literalTimeout,
                "\r\n                </p>\r\n            </div>\r\n            ",
                hiddenStartingRowCount,
                "\r\n            <div id=\"table-container\" style=\"display: none\">\r\n                <div id=\"toolHistoricalFiller0\">\r\n                    <!--&nbsp;-->\r\n                </div>\r\n            </div>\r\n            <div id=\"chart-container\" style=\"display: none; height: 100%; width: 100%\">\r\n                <div id=\"chart-print-header\" style=\"display: none\">\r\n                    ",
                labelPlantName,
                "<!--&nbsp;--><span id=\"print-date\"></span>\r\n                </div>\r\n                <div id=\"chartdiv\" style=\"position: relative; width: 100%;\">\r\n                    <!--&nbsp;-->\r\n                </div>\r\n                <div style=\"clear: both\">\r\n                    <!--&nbsp;-->\r\n                </div>\r\n                <div id=\"stat-box\">\r\n                    <div style=\"float: left\">\r\n                        <table class=\"stat-table\" id=\"stat-tab-an-table\">\r\n                            <caption id=\"stat-tab-an-caption\">\r\n                                ",
                labelStatTableAnalogCaption,
                "\r\n                                <small id=\"dateRangeAnalog\">\r\n                                    <!--&nbsp;-->\r\n                                </small>\r\n                            </caption>\r\n                            <thead>\r\n                                <tr>\r\n                                    <th>\r\n                                        ",
                labelStatTableAnalogLegend,
                "</th>\r\n                                    <th>\r\n                                        ",
                labelStatTableAnalogLabel,
                "</th>\r\n                                    <th>\r\n                                        ",
                labelStatTableAnalogAverage,
                "</th>\r\n                                    <th>\r\n                                        ",
                labelStatTableAnalogMin,
                "</th>\r\n                                    <th>\r\n                                        ",
                labelStatTableAnalogMax,
                "</th>\r\n                                    <th>\r\n                                        <!--&nbsp;-->\r\n                                    </th>\r\n                                </tr>\r\n                            </thead>\r\n                            <tbody id=\"stat-tab-an-tbody\">\r\n                                <!--&nbsp;-->\r\n                            </tbody>\r\n                        </table>\r\n                    </div>\r\n                    <div style=\"float: left; margin-left: 10px\">\r\n                        <table class=\"stat-table\" id=\"stat-tab-di-table\">\r\n                            <caption id=\"stat-tab-di-caption\">\r\n                                ",
                labelStatTableDigitalCaption,
                "\r\n                                <small id=\"dateRangeDigital\">\r\n                                    <!--&nbsp;-->\r\n                                </small>\r\n                            </caption>\r\n                            <thead>\r\n                                <tr>\r\n                                    <th>\r\n                                        ",
                labelStatTableDigitLegend,
                "</th>\r\n                                    <th>\r\n                                        ",
                labelStatTableDigitLabel,
                "</th>\r\n                                    <th>\r\n                                        ",
                labelStatTableDigitSwitchCount,
                "</th>\r\n                                    <th>\r\n                                        ",
                labelStatTableDigitUpPerc,
                "</th>\r\n                                </tr>\r\n                            </thead>\r\n                            <tbody id=\"stat-tab-di-tbody\">\r\n                                <!--&nbsp;-->\r\n                            </tbody>\r\n                        </table>\r\n                    </div>\r\n                    <div style=\"clear: both\">\r\n                        <!--&nbsp;-->\r\n                    </div>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        <div style=\"clear: both\">\r\n            <!--&nbsp;-->\r\n        </div>\r\n    </div>\r\n    <div id=\"legendContainerOnPrint\">\r\n        <!--&nbsp;-->\r\n    </div>\r\n    <div class=\"context-menu\" id=\"axis-context-menu\">\r\n        <ul class=\"menu\">\r\n            <li id=\"actual-menuitem\"><a id=\"change-axis-actual-button\" href=\"#\">\r\n                <p>\r\n                    ",
                labelAxisSetDefault,
                "\r\n                </p>\r\n            </a></li>\r\n            <li><a id=\"change-axis-color-button\" href=\"#\">\r\n                <p>\r\n                    ",
                labelAxisChangeColor,
                "\r\n                </p>\r\n            </a></li>\r\n            <li><a id=\"change-axis-minmax-button\" href=\"#\">\r\n                <p>\r\n                    ",
                labelAxisChangeMinMax,
                "\r\n                </p>\r\n            </a></li>\r\n            <li><a id=\"change-axis-bands-button\" href=\"#\">\r\n                <p>\r\n                    ",
                labelAxisChangeBands,
                "\r\n                </p>\r\n            </a></li>\r\n        </ul>\r\n    </div>\r\n    <div class=\"context-menu\" id=\"analog-context-menu\">\r\n        <h3 id=\"analog-context-title\">\r\n            <!--&nbsp;-->\r\n        </h3>\r\n        <ul class=\"menu\">\r\n            <li><a id=\"change-color-button\" href=\"#\">\r\n                ",
                labelLegendChangeColor,
                "</a></li>\r\n            <li id=\"hide-show-marker-menuitem\"><a id=\"hide-show-marker-button\">\r\n                ",
                labelLegendMarker,
                "</a></li>\r\n        </ul>\r\n    </div>\r\n    <div class=\"context-menu\" id=\"axis-bands-control\">\r\n        <div>\r\n            <span class=\"lbDescription\">\r\n                ",
                labelAxisBandsPaint,
                "</span>\r\n            <select id=\"bandsSelect\" name=\"bandsSelect\">\r\n                <option value=\"true\" selected=\"selected\">\r\n                    ",
                labelAxisBandsPaintInside,
                "</option>\r\n                <option value=\"false\">\r\n                    ",
                labelAxisBandsPaintOutside,
                "</option>\r\n            </select>\r\n        </div>\r\n        <div>\r\n            <span class=\"lbDescription\">\r\n                ",
                labelAxisBandsValueA,
                "</span>\r\n            <input type=\"text\" id=\"bands-tb-min\" />\r\n            <span id=\"minBandsRequisite\" style=\"display: none; color: red\">*</span>\r\n        </div>\r\n        <div>\r\n            <span class=\"lbDescription\">\r\n                ",
                labelAxisBandsValueB,
                "</span><input type=\"text\" id=\"bands-tb-max\" />\r\n            <span id=\"maxBandsRequisite\" style=\"display: none; color: red\">*</span>\r\n        </div>\r\n        <a class=\"amChartsButton\" id=\"assign-axis-bands-button\">\r\n            ",
                labelAxisBandsOkButton,
                "</a>\r\n        <a class=\"amChartsButton\" id=\"clear-axis-bands-button\">\r\n            ",
                labelAxisBandsClearButton,
                "</a>\r\n    </div>\r\n    <div class=\"context-menu\" id=\"axis-min-max-control\">\r\n        <div>\r\n            <p>\r\n                <span class=\"lbDescription\">\r\n                    ",
                labelAxisMinMaxSteps1,
                "</span>\r\n                <span id=\"axis-lb-step\" class=\"lbDescription\">\r\n                    <!--&nbsp;-->\r\n                </span>\r\n                <span class=\"lbDescription\">\r\n                    ",
                labelAxisMinMaxSteps2,
                "</span>\r\n            </p>\r\n        </div>\r\n        <div>\r\n            <span class=\"lbDescription\">\r\n                ",
                labelAxisMin,
                "</span><input type=\"text\" id=\"axis-tb-min\" />\r\n            <span id=\"minRequisite\" style=\"display: none; color: red\">*</span>\r\n        </div>\r\n        <div>\r\n            <span class=\"lbDescription\">\r\n                ",
                labelAxisMax,
                "</span><input type=\"text\" id=\"axis-tb-max\" />\r\n            <span id=\"maxRequisite\" style=\"display: none; color: red\">*</span>\r\n        </div>\r\n        <a class=\"amChartsButton\" id=\"assign-axis-minmax-button\">\r\n            ",
                labelAxisMinMaxOkButton,
                "</a>\r\n    </div>\r\n");
        }

        /// <summary>
        /// Puts the page-title user control into its placeholder, surrounded by line-break
        /// literals.
        /// </summary>
        private void BuildPageTitleArea(Control container)
        {
            // Created by type through Activate like every other control, instead of being loaded
            // from its user-control file path.
            PageTitle1 = Activate<uc_pagetitle_ascx>();
            // A user control created by type is not set up the way a declared one is. This call
            // attaches it to the page and runs that initialization, so its own children exist
            // before it joins the tree.
            PageTitle1.InitializeAsUserControl(Page);
            // The ID is set after initialization, and under static ID mode it renders as the id
            // "PageTitle1".
            PageTitle1.ID = "PageTitle1";

            AddParsed(container, "\r\n    ", PageTitle1, "\r\n");
        }
    }
}
