/*
 * Turns a markup file into a TemplateControl whose XmlDocument holds the file's markup.
 * LoadControl first lets ParseHeaders consume the leading "<%@ ... %>" directives. These pick the
 * control type, through GetCodebehindPage or the file extension, and feed Register directives into
 * the control's namespace manager. Only then is the rest of the stream read as XML, so registered
 * prefixes resolve. Parsed documents are cached per full path in RequestCache.LoadedPages under
 * RequestCache.SynchRoot, and both the stored and the returned documents are clones. A
 * MasterPageFile directive loads the master recursively through LoadControl, before the outer lock
 * is taken.
 */
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;
using System;
using System.IO;
using System.Reflection;
using System.Xml;

namespace System.Web.UI
{

    #region Public classes

    public class Parser
    {
        /// <summary>
        /// The extension constants are lowercase because ParseHeaders lowercases the file extension
        /// before comparing it.
        /// </summary>
        private const string ASPXEXTENSION_ASCX = "ascx";
        private const string ASPXEXTENSION_ASPX = "aspx";
        private const string ASPXEXTENSION_MASTER = "master";
        private const string ASPXHEADER_ENABLEVIEWSTATE = "EnableViewState";
        private const string ASPXHEADER_INHERITS = "Inherits";
        private const string ASPXHEADER_MASTERPAGEFILE = "MasterPageFile";
        private const string ASPXHEADER_REGISTER = "Register";
        private const string CLOSETAG_ASPX = "%>";
        private const string CLOSETAG_HTML = "/>";
        private const string FOLDER_EMPTY = "/";
        private const string FOLDER_TILDE = "~/";
        private const string OPENTAG_ASPX = "<%";
        private const string OPENTAG_DOCTYPE = "<!DOCTYPE";
        private const string OPENTAG_HEADER = "<%@ ";
        private const string OPENTAG_HTML = "<";
        private const string SEPARATOR_FILEEXTENSION = ".";
        private const string SYMBOL_SHARP = "#";
        private const string TEXT_SHARP = "Sharp";
        private const string TRUE_LOWERCASE = "true";
        /// <summary>
        /// The assembly searched for the type named by an Inherits directive.
        /// </summary>
        private readonly Assembly _assembly;
        /// <summary>
        /// Given to every page built from an Inherits directive, and used to resolve "~/" in
        /// MasterPageFile.
        /// </summary>
        private readonly HttpContext _context;

        #region Constructors

        public Parser(Assembly assembly, HttpContext context)
        {
            _assembly = assembly;
            _context = context;
        }

        #endregion Constructors

        #region Methods (Public)

        public TemplateControl LoadControl(FileInfo aspx)
        {
            TemplateControl tc = null;
            XmlDocument xmlDocument;
            // The file stream and its CompactStream wrapper stay open until XML reading ends,
            // since the XmlReader reads from aspxStream.
            using (var outerFileStream = aspx.OpenRead())
            {
                using (var aspxStream = new CompactStream(outerFileStream))
                {
                    // Headers are parsed outside the lock, so a nested LoadControl for a master
                    // page runs without this call holding the lock.
                    tc = ParseHeaders(aspxStream);
                    // LOCK WARNING 
                    // The RequestCache manages an object bound to an application instance. 
                    // Since there can be multiple application instances there are no multithreads accesses problem.
                    // The same application instance can access this static property concurrently, 
                    // so its thread safety is necessary. 
                    // For simplicity sake (and since it normally executes very fast) locking can be added here around its whole use.
                    // You don't want too broad so deadlock might occur
                    // You don't want too tight locks otherwise different sessions would wait each other. 
                    object synch = RequestCache.SynchRoot;
                    lock (synch)
                    {
                        // On a cache hit the cached document is cloned, so edits made through the
                        // returned control cannot reach other requests; aspxStream is then not
                        // read past the directives.
                        if (RequestCache.LoadedPages.ContainsKey(aspx.FullName))
                            xmlDocument = (XmlDocument) RequestCache.LoadedPages[aspx.FullName].Clone();
                        else
                        {
                            xmlDocument = new XmlDocument();
                            // The parser context uses the control's namespace manager, which
                            // already holds "asp" and every Register prefix, so tags such as
                            // "asp:Button" parse without xmlns declarations.
                            XmlParserContext parserContext = new XmlParserContext(tc.NamespaceManager.NameTable, tc.NamespaceManager, null, XmlSpace.None);                        
                            XmlReaderSettings s = new XmlReaderSettings();
                            // Fragment conformance allows several top-level elements in one
                            // stream.
                            s.ConformanceLevel = ConformanceLevel.Fragment;
                            XmlReader xmlReader = XmlReader.Create(aspxStream, s, parserContext);
                            // An XmlDocument needs a single root, so each top-level element is
                            // placed under this synthetic element; TemplateControl.XmlNode later
                            // returns it.
                            xmlDocument.AppendChild(xmlDocument.CreateElement("FakeRootElement"));
                            while (xmlReader.Read())
                            {
                                // Only start elements are copied; top-level text between elements
                                // is dropped.
                                if (xmlReader.IsStartElement())
                                {
                                    // The subtree reader covers one element with all its
                                    // descendants. It is loaded into a scratch document and then
                                    // imported, because a node can only be appended to the
                                    // document that created it.
                                    XmlReader subtreeReader = xmlReader.ReadSubtree();
                                    XmlDocument xmlNode = new XmlDocument();
                                    // Moves the subtree reader onto the element itself before Load
                                    // reads it.
                                    subtreeReader.Read();
                                    xmlNode.Load(subtreeReader);
                                    xmlDocument.DocumentElement.AppendChild(xmlDocument.ImportNode(xmlNode.DocumentElement, true));
                                }
                            }
                            // add any new controls to the cache ...
                            if (!RequestCache.LoadedPages.ContainsKey(aspx.FullName))
                            {
                                // it's possible that since we last checked a second session has come along
                                // and added the page to the cache - so check before adding it
                                try
                                {
                                    // A clone is stored, so the document kept for this request and
                                    // the cached one never share nodes.
                                    RequestCache.LoadedPages.Add(aspx.FullName, (XmlDocument)xmlDocument.Clone());
                                }
                                catch (Exception e)
                                {
                                    // A failed add is only traced; the freshly parsed document is
                                    // still returned.
                                    Tracer.Trace(TraceScopeExtender.Scope(TraceLevel.Error, TraceScopes.Web), this, "LoadControl(" + typeof(FieldInfo) + ")", new[] {aspx}, "Error while adding " + aspx.FullName + " to the RequestCache", e);
                                }
                            }
                        }
                    }
                }
            }

            // Each call ends with its own copy of the document, assigned after the lock is
            // released.
            tc.XmlDocument = xmlDocument;
            return tc;
        }

        /// <summary>
        /// Rewrites each directive into a tag AttributeDictionary can read, e.g. &lt;%@ Page
        /// Inherits="X" %&gt; becomes &lt;Page Inherits="X" /&gt;, with "#" turned into "Sharp". The
        /// directive with Inherits makes the page; Register directives apply to it, wherever they stand.
        /// </summary>
        private TemplateControl ParseHeaders(CompactStream reader)
        {
            string strRead = reader.ReadTag();
            TemplateControl page = null;
            var pendingRegisters = new System.Collections.Generic.List<AttributeDictionary>();
            // Tags are consumed while they start with "<%"; the loop ends at the first other tag,
            // or when ReadTag returns null at the end of the stream.
            while (strRead.StartsWith(OPENTAG_ASPX))
            {
                // Example: <%@ Register TagPrefix="uc" Src="~/M.ascx" %> becomes <Register
                // TagPrefix="uc" Src="~/M.ascx" />, whose element name is Register.
                strRead = strRead.Replace(OPENTAG_HEADER, OPENTAG_HTML).Replace(CLOSETAG_ASPX, CLOSETAG_HTML).Replace(SYMBOL_SHARP, TEXT_SHARP);
                var aspxHeaderDictionary = new AttributeDictionary(strRead);
                if (aspxHeaderDictionary.ElementName == ASPXHEADER_REGISTER)
                {
                    // Register directives seen before the Inherits directive are queued, because
                    // there is no control yet to hold them.
                    if (page == null)
                        pendingRegisters.Add(aspxHeaderDictionary);
                    else
                        page.ProcessRegisterDirective(aspxHeaderDictionary);
                }
                else if (aspxHeaderDictionary.ContainsKey(ASPXHEADER_INHERITS))
                {
                    // The page's context is set here, and queued Register directives are applied
                    // in their original order.
                    page = GetCodebehindPage(aspxHeaderDictionary);
                    page.Context = _context;
                    foreach (var pending in pendingRegisters)
                        page.ProcessRegisterDirective(pending);
                    pendingRegisters.Clear();
                }

                strRead = reader.ReadTag();
                if (strRead == null)
                {
                    break;
                }
            }

            // The first non-directive tag is pushed back so the XML reader sees it. A DOCTYPE tag
            // stays consumed and never reaches the XML reader.
            if (strRead != null && !strRead.StartsWith(OPENTAG_DOCTYPE))
            {
                reader.Seek(-strRead.Length, SeekOrigin.Current);
            }

            // With no directive naming Inherits, the type follows the extension, case-insensitive:
            // "Site.Master" gives "master" and a MasterPage. Any other extension returns null.
            if (page == null)
            {
                // With no dot in the name, LastIndexOf gives -1, so the whole name is compared.
                switch (reader.Name.Substring(reader.Name.LastIndexOf(SEPARATOR_FILEEXTENSION) + 1).ToLower())
                {
                    case ASPXEXTENSION_ASPX:
                        return new Page();
                    case ASPXEXTENSION_MASTER:
                        return new MasterPage();
                    case ASPXEXTENSION_ASCX:
                        return new UserControl();
                }
            }

            return page;
        }

        private TemplateControl GetCodebehindPage(System.Collections.Generic.IDictionary<string, string> result)
        {            
            var nameSpace = "";
            Type type = null;
            try
            {
                // The key is present because ParseHeaders calls this only when Inherits exists.
                // GetType with true throws for a missing type; that is traced and leaves type
                // null.
                nameSpace = result[ASPXHEADER_INHERITS];
                type = _assembly.GetType(nameSpace, true);                
            }
            catch
            {
                Tracer.Trace(TraceLevel.Error, this, "GetCodebehindPage(IDictionary<String, String> result)", null, String.Format("Type of name: {0} cannot be found in assembly: {1}", nameSpace, _assembly != null ? _assembly.FullName : "<NULL>"));
            }

            object returnValue = ReflectionHelper.CreateInstance(type);
            // For a non-null instance of another type, the cast below throws InvalidCastException
            // after this trace.
            if (returnValue as TemplateControl == null) Tracer.Trace(TraceLevel.Error, this, "GetCodebehindPage(IDictionary<String, String> result)", null, String.Format("result[ASPXHEADER_INHERITS] is {0} and is not a TemplateControl", returnValue)); 
            var codeBehindPage = (TemplateControl) returnValue;
            // View state stays on unless EnableViewState is given and differs from "true" ignoring
            // case: "True" keeps it on, while "false" or "no" turns it off.
            codeBehindPage.EnableViewState = !result.ContainsKey(ASPXHEADER_ENABLEVIEWSTATE) || result[ASPXHEADER_ENABLEVIEWSTATE].ToLower() == TRUE_LOWERCASE;
            if (result.ContainsKey(ASPXHEADER_MASTERPAGEFILE))
            {
            	// Every "~/" becomes the application root plus "/", so "~/Site.master" under root
            	// "C:\web" gives "C:\web/Site.master". The master goes through LoadControl, so it
            	// is cached and may have its own master.
            	codeBehindPage.Master = LoadControl(new FileInfo(result[ASPXHEADER_MASTERPAGEFILE].Replace(FOLDER_TILDE, _context.Application.RootDirectory.FullName + FOLDER_EMPTY)));
            	// The back link lets the master's placeholders find this page's markup.
            	codeBehindPage.Master.ContentPage = codeBehindPage;
                codeBehindPage.Parent = codeBehindPage.Master;
            }

            return codeBehindPage;
        }

        #endregion Methods (Public)
    }

    #endregion Public classes
}
