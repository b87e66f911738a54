/*
 * Base for pages, master pages and user controls. It owns the markup XmlDocument that Parser
 * assigns, a table of tag-prefix directives, and a namespace manager that maps each prefix to the
 * ASP.NET XML namespace so that markup and XPath queries resolve. Register directives must be
 * processed before the markup is parsed, as Parser does, for custom prefixes to resolve. Lifecycle
 * calls reach an attached Master as well as this control's own children. When there is a master,
 * Render hands the whole output to it, and the master's placeholders pull their markup from
 * ContentPage.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

namespace System.Web.UI
{
    public abstract class TemplateControl : Control
    {
        internal const string HtmlNameSpace = "System.Web.UI.HtmlControls";
        private const string AspCompactXMLNameSpace = "http://schemas.microsoft.com/ASPNET/20";
        static string AspCompactPrefix = "asp";
        static string AspCompactNameSpace = "System.Web.UI.WebControls";
        static string AspxHeaderAssembly = "Assembly";
        static string AspxHeaderNameSpace = "NameSpace";
        static string AspxHeaderTagPrefix = "TagPrefix";
        static string AspxHeaderTagName = "TagName";
        static string AspxHeaderSrc = "Src";

        readonly ControlCollection _controls;
        public TemplateControl Master;
        public string MasterPageFile;
        public TemplateControl ContentPage;
        /// <summary>
        /// Starts empty; Parser.LoadControl replaces it with the parsed document whose root holds
        /// the markup.
        /// </summary>
        private XmlDocument _xmlDocument = new XmlDocument();

        public XmlNamespaceManager NamespaceManager = new XmlNamespaceManager(new NameTable());

        // constructor
        public TemplateControl()
        {
            _directives = new Dictionary<string, RegisterDirective>();
            // Default prefixes: "asp" resolves to the WebControls namespace, and the empty prefix
            // used by unprefixed tags resolves to HtmlControls.
            Directives.Add(AspCompactPrefix, new RegisterDirective(null, null, AspCompactPrefix, AspCompactNameSpace, null));
            Directives.Add(string.Empty, new RegisterDirective(null, null, string.Empty, HtmlNameSpace, null));
            // Only "asp" gets an XML namespace mapping here, so "asp:" tags parse without an xmlns
            // declaration.
            NamespaceManager.AddNamespace(AspCompactPrefix, AspCompactXMLNameSpace);
            // An empty XmlDocument has no root element, so _xmlNode, and the node handed to the
            // collection, are null.
            _xmlNode = new XmlDocument().DocumentElement;
            _controls = new ControlCollection(_xmlNode);
        }

        // public API
        #region public

        public event EventHandler AbortTransaction;
        public event EventHandler CommitTransaction;

        public override ControlCollection Controls { get { return _controls; } }

        public XmlDocument XmlDocument { set { _xmlDocument = value; } get { return _xmlDocument; } }

        public override XmlElement XmlNode
        {
            // After parsing, this is the synthetic root element that holds every top-level element
            // of the markup.
            get { return XmlDocument.DocumentElement; }
            set { throw new InvalidOperationException("TemplateControl XmlNode cannot be set. Use XmlDocument instead"); }
        }

        #endregion

        #region public methods

        /// <summary>
        /// Two forms are accepted. A NameSpace option, with Assembly optional, maps the prefix to a
        /// namespace; otherwise Src and TagName name a user control file. Example:
        /// Src="~/Menu.ascx" under root "C:\web" gives "C:\web/Menu.ascx".
        /// </summary>
        public void ProcessRegisterDirective(IDictionary<string, string> options)
        {
            string tagPrefix = options[AspxHeaderTagPrefix];
            string nameSpace;
            string assembly;
            string src;
            string tagName;
            if (options.ContainsKey(AspxHeaderNameSpace))
            {
                nameSpace = options[AspxHeaderNameSpace];
                if (options.ContainsKey(AspxHeaderAssembly))
                {
                    assembly = options[AspxHeaderAssembly];
                }
                else
                {
                    assembly = null;
                }

                src = null;
                tagName = null;
            }
            else
            {
                nameSpace = null;
                assembly = null;
                // Every "~/" in Src is removed, not only a leading one.
                src = Application.RootDirectory.FullName + "/" + options[AspxHeaderSrc].Replace("~/", string.Empty);
                tagName = options[AspxHeaderTagName];
            }

            // The dictionary throws ArgumentException for a prefix already present, including
            // "asp" or a prefix registered twice.
            _directives.Add(tagPrefix, new RegisterDirective(src, tagName, tagPrefix, nameSpace, assembly));
            // Each registered prefix maps to the same XML namespace URI as "asp".
            NamespaceManager.AddNamespace(tagPrefix, AspCompactXMLNameSpace);
        }

        public Control FindControl(string name)
        {
            return Controls[name];
        }

        #endregion public

        #region protected

        protected virtual void OnAbortTransaction(EventArgs e)
        {
            if (AbortTransaction != null)
                AbortTransaction(this, e);
        }

        protected virtual void OnCommitTransaction(EventArgs e)
        {
            if (CommitTransaction != null)
                CommitTransaction(this, e);
        }

        protected internal override void OnInit(EventArgs e)
        {
            // The master initializes before this control's own tree.
            if (Master != null) Master.OnInit(e);
            base.OnInit(e);
        }

        protected internal override void OnPreRender(EventArgs e)
        {
            // Order: this control's base work first, then the master and its top-level controls,
            // then this control's own controls.
            base.OnPreRender(e);
            if (Master != null)
            {
                Master.OnPreRender(e);
                foreach (Control master in Master.Controls.Values) master.OnPreRender(e);
            }
            foreach (Control control in Controls.Values) control.OnPreRender(e);
        }

        protected internal override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The master loads after this control's base load and before its children.
            if (Master != null) Master.OnLoad(e);
            foreach (Control control in Controls.Values)
            {
                control.OnLoad(e);
            }
        }

        protected override void Render(HtmlTextWriter stream)
        {
            // With a master, only the master renders; this page's markup appears through the
            // master's placeholders.
            if (Master != null) Master.Render(stream); else RenderContent(XmlNode, stream);
        }
        #endregion protected

        internal void BindEventHandlers()
        {
            // Master handlers are bound before this control's own.
            if (Master != null) Master.BindEventHandlers();
            base.BindEventHandlers(this);
        }

        public override void ProcessRequest(HttpContext ctx)
        {
            base.ProcessRequest(ctx);
            if (Master != null) Master.ProcessRequest(ctx);
            // This control's own markup tree is initialized last, after master processing.
            InitNode(XmlNode, this);
        }
    }
}
