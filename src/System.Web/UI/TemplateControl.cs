/*
 * Serves as the base for pages and templates whose markup is held as an XML document. It keeps the
 * control tree, a table of register directives that maps each tag prefix to a code namespace or a
 * source file, and an XML namespace manager for those prefixes. When Master is set, the lifecycle
 * steps also run through the master, and rendering is handed to the master alone. The transaction
 * events use lock-free subscription and are raised by the protected On methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace System.Web.UI
{
    public abstract class TemplateControl : Control
    {
        #region Const and Var

        internal const string HtmlNameSpace = "System.Web.UI.HtmlControls";
        private static string AspCompactPrefix = "asp";
        private static string AspCompactNameSpace = "System.Web.UI.WebControls";
        private const string AspCompactXMLNameSpace = "http://schemas.microsoft.com/ASPNET/20";
        private static string AspxHeaderAssembly = "Assembly";
        private static string AspxHeaderNameSpace = "NameSpace";
        private static string AspxHeaderTagPrefix = "TagPrefix";
        private static string AspxHeaderTagName = "TagName";
        private static string AspxHeaderSrc = "Src";

        private readonly ControlCollection _controls;
        /// <summary>
        /// When set, the master also takes part in BindEventHandlers, ProcessRequest, OnInit,
        /// OnLoad and OnPreRender, and Render draws the master in place of this control's own
        /// markup.
        /// </summary>
        public TemplateControl Master;
        public string MasterPageFile;
        public TemplateControl ContentPage;

        /// <summary>
        /// The document starts empty, so XmlNode returns null until a loaded document is assigned
        /// through XmlDocument.
        /// </summary>
        private XmlDocument _xmlDocument = new XmlDocument();
        /// <summary>
        /// Every registered tag prefix, including "asp", is mapped here to the same XML namespace.
        /// </summary>
        public XmlNamespaceManager NamespaceManager = new XmlNamespaceManager(new NameTable());

        #endregion

        #region Events

        private EventHandler abortTransaction;
        private EventHandler commitTransaction;

        public event EventHandler AbortTransaction
        {
            // Lock-free subscribe: the handler is combined with the value last read and published
            // only if the field still holds that value. If another thread changed the field in
            // between, CompareExchange returns the newer value and the loop retries with it.
            add
            {
                EventHandler handler = abortTransaction;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    var updatedHandler = (EventHandler)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref abortTransaction, updatedHandler, comparand);
                } while (handler != comparand);
            }
            // Uses the same retry loop as add, but with Delegate.Remove; removing a handler that
            // was never subscribed leaves the list unchanged.
            remove
            {
                EventHandler handler = abortTransaction;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    var updatedHandler = (EventHandler)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref abortTransaction, updatedHandler, comparand);
                } while (handler != comparand);
            }
        }

        public event EventHandler CommitTransaction
        {
            // Uses the same compare-and-retry scheme as AbortTransaction.
            add
            {
                EventHandler handler = commitTransaction;
                EventHandler comparand;
                do {
                    comparand = handler;
                    var updatedHandler = (EventHandler)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref commitTransaction, updatedHandler, comparand);
                } while (handler != comparand);
            }
            remove
            {
                EventHandler handler = commitTransaction;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    var updatedHandler = (EventHandler)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange(ref commitTransaction, updatedHandler, comparand);
                } while (handler != comparand);
            }
        }

        #endregion

        #region Properties

        public override ControlCollection Controls
        {
            get
            {
                return _controls;
            }
        }

        public XmlDocument XmlDocument
        {
            get
            {
                return _xmlDocument;
            }
            set
            {
                _xmlDocument = value;
            }
        }

        /// <summary>
        /// Always returns the root element of the current XmlDocument; assigning it throws, so a
        /// new tree has to be supplied through XmlDocument.
        /// </summary>
        public override XmlElement XmlNode
        {
            get
            {
                return(XmlDocument.DocumentElement);
            }
            set
            {
                throw new InvalidOperationException("TemplateControl XmlNode cannot be set. Use XmlDocument instead");
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Seeds the directive table with two prefixes: "asp" points to the WebControls namespace
        /// and the empty prefix points to the HtmlControls namespace. Both go in through
        /// Dictionary.Add, so a later Register directive that reuses either prefix throws.
        /// </summary>
        public TemplateControl()
        {
            _directives = new Dictionary<string, RegisterDirective>();
            Directives.Add(AspCompactPrefix, new RegisterDirective(null, null, AspCompactPrefix, AspCompactNameSpace, null));
            Directives.Add(String.Empty, new RegisterDirective(null, null, String.Empty, HtmlNameSpace, null));
            NamespaceManager.AddNamespace(AspCompactPrefix, AspCompactXMLNameSpace);
            // A new XmlDocument has no root element, so _xmlNode and the node handed to the
            // control collection start out null.
            _xmlNode = new XmlDocument().DocumentElement;
            _controls = new ControlCollection(_xmlNode);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// With a master set, all output comes from Master.Render and this control's own node is
        /// not rendered here.
        /// </summary>
        protected override void Render(HtmlTextWriter stream)
        {
            if (Master != null)
            {
                Master.Render(stream);
            }
            else
            {
                RenderContent(XmlNode, stream);
            }
        }

        internal void BindEventHandlers()
        {
            if (Master != null)
                Master.BindEventHandlers();
            base.BindEventHandlers(this);
        }

        /// <summary>
        /// Runs the base handling first, then the master's, and initializes this control's own XML
        /// tree last.
        /// </summary>
        public override void ProcessRequest(HttpContext ctx)
        {
            base.ProcessRequest(ctx);
            if (Master != null)
                Master.ProcessRequest(ctx);
            InitNode(XmlNode, this);
        }

        /// <summary>
        /// Handles a Register directive in one of two forms. With NameSpace, plus an optional
        /// Assembly, the prefix maps to code types. Otherwise Src and TagName are read, and Src
        /// becomes absolute under the application root: root "/srv/app" with Src "~/ctl/Menu.ascx"
        /// gives "/srv/app/ctl/Menu.ascx". TagPrefix is read in both cases, and a prefix that is
        /// already registered makes Dictionary.Add throw.
        /// </summary>
        public void ProcessRegisterDirective(IDictionary<string, string> options)
        {
            string tagPrefix = options[AspxHeaderTagPrefix];
            string nameSpace;
            string src;
            string tagName;
            string assembly;
            if (options.ContainsKey(AspxHeaderNameSpace))
            {
                // nameSpace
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
                // src
                nameSpace = null;
                assembly = null;
                // Replace removes every "~/" in the path, not only a leading one, before the path
                // is joined to the root with '/'.
                src = Application.RootDirectory.FullName + "/" + options[AspxHeaderSrc].Replace("~/", String.Empty);
                tagName = options[AspxHeaderTagName];
            }
            _directives.Add(tagPrefix, new RegisterDirective(src, tagName, tagPrefix, nameSpace, assembly));
            NamespaceManager.AddNamespace(tagPrefix, AspCompactXMLNameSpace);

        }

        #endregion

        #region Protected and Internal Methods

        /// <summary>
        /// Calls the subscribed handlers with this control as the sender and does nothing when
        /// there are none.
        /// </summary>
        protected virtual void OnAbortTransaction(EventArgs e)
        {
            if (abortTransaction != null)
                abortTransaction(this, e);
        }

        protected virtual void OnCommitTransaction(EventArgs e)
        {
            if (commitTransaction != null)
                commitTransaction(this, e);
        }

        /// <summary>
        /// The master is initialized before this control's base OnInit, which is the reverse of
        /// OnLoad, where base runs first.
        /// </summary>
        internal protected override void OnInit(EventArgs e)
        {
            if (Master != null)
                Master.OnInit(e);
            base.OnInit(e);
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Runs this control's base PreRender first, then the master and each of the master's
        /// controls, then each of this control's own controls.
        /// </summary>
        internal protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Render the PreRender process

            if (Master != null)
            {
                Master.OnPreRender(e);

                // Let the controls do the PreRender process.
                foreach (var ctrl in Master.Controls.Values)
                {
                    ctrl.OnPreRender(e);
                }
            }

            foreach (var ctrl in Controls.Values)
            {
                ctrl.OnPreRender(e);
            }
        }

        /// <summary>
        /// Unlike OnPreRender, this method does not visit the master's controls; only this
        /// control's own controls receive OnLoad.
        /// </summary>
        internal protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (Master != null)
                Master.OnLoad(e);
            foreach (var ctrl in Controls.Values)
            {
                ctrl.OnLoad(e);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Searches only this control's own collection; the master's controls are not searched.
        /// </summary>
        public Control FindControl(string name)
        {
            return Controls[name];
        }

        #endregion
    }


    public class MasterPage : TemplateControl
    {
        private IDictionary _contentTemplates;

        public MasterPage()
        {

        }

        /// <summary>
        /// The dictionary is created on first read, so it exists only once something asks for it.
        /// </summary>
        public IDictionary ContentTemplates
        {
            get
            {
                return _contentTemplates ?? (_contentTemplates = new CompactDictionary<Control>());
            }
        }
    }

    /// <summary>
    /// Carries the target name and the argument string of an invoked event.
    /// </summary>
    public class OnInvokeEventArgs : EventArgs
    {
        private string _eventArgument;
        private string _eventTarget;

        public OnInvokeEventArgs(string eventTarget, string eventArgument)
        {
            EventTarget = eventTarget;
            EventArgument = eventArgument;
        }

        public string EventTarget
        {
            get
            {
                return _eventTarget;
            }
            set
            {
                _eventTarget = value;
            }
        }

        public string EventArgument
        {
            get
            {
                return _eventArgument;
            }
            set
            {
                _eventArgument = value;
            }
        }
    }
}
