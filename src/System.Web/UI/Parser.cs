/*
 * Turns a page, master or user-control file into a TemplateControl plus the XML tree of its
 * markup. LoadControl first lets ParseHeaders read the leading directives, which pick and
 * configure the code-behind instance; GetCodebehindPage loads any master page by calling
 * LoadControl again. Then, under RequestCache.SynchRoot, it clones the cached tree for the file's
 * full path or parses the rest of the stream as XML fragments and caches a clone. Each returned
 * template owns its own copy of the tree, so later edits to it leave the cache untouched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace System.Web.UI
{
    public class Parser
    {
        #region Fields

        /// <summary>
        /// Assembly searched for the type named by an Inherits directive.
        /// </summary>
        private readonly Assembly _assembly;
        /// <summary>
        /// Given to every created template and used to resolve "~/" in master page paths.
        /// </summary>
        private readonly HttpContext _context;

        #region Constants

        /// <summary>
        /// Compared in lower case with the file extension to pick a plain template when no
        /// directive names a code-behind type.
        /// </summary>
        private const String ASPXEXTENSION_ASPX = "aspx";
        private const String ASPXEXTENSION_ASCX = "ascx";
        private const String ASPXEXTENSION_MASTER = "master";
        private const String ASPXHEADER_ENABLEVIEWSTATE = "EnableViewState";
        private const String ASPXHEADER_INHERITS = "Inherits";
        private const String ASPXHEADER_MASTERPAGEFILE = "MasterPageFile";
        private const String ASPXHEADER_REGISTER = "Register";
        private const String CLOSETAG_ASPX = "%>";
        private const String CLOSETAG_HTML = "/>";
        private const String FOLDER_EMPTY = "/";
        private const String FOLDER_TILDE = "~/";
        private const String OPENTAG_ASPX = "<%";
        private const String OPENTAG_DOCTYPE = "<!DOCTYPE";
        /// <summary>
        /// Rewriting "&lt;%@ " to "&lt;" and "%&gt;" to "/&gt;" lets a directive read as an empty
        /// element.
        /// </summary>
        private const String OPENTAG_HEADER = "<%@ ";
        private const String OPENTAG_HTML = "<";
        private const String SEPARATOR_FILEEXTENSION = ".";
        private const String SYMBOL_SHARP = "#";
        private const String TEXT_SHARP = "Sharp";
        private const String TRUE_LOWERCASE = "true";

        #endregion
        
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Parser"/> class.
        /// </summary>
        /// <param name="assembly">The assembly.</param>
        /// <param name="context">The context.</param>
        public Parser(Assembly assembly, HttpContext context)
        {
            _assembly = assembly;
            _context = context;
        }

        #endregion

        /// <summary>
        /// Reads an aspx page
        /// <remarks>
        /// Strictly reads a file with aspx extension.
        /// </remarks>
        /// </summary>
        /// <param name="aspx"></param>
        /// <returns></returns>
        public TemplateControl LoadControl(FileInfo aspx)
        {
            TemplateControl baseTemplate = null;
            XmlDocument wholeContent;

            using (FileStream stream = aspx.OpenRead())
            using (CompactStream reader = new CompactStream(stream))
            {
                // Headers are parsed on every call, even when the markup is cached, so each call
                // gets a new code-behind instance; the reader is left just past the directives and
                // any doctype.
                baseTemplate = ParseHeaders(reader);

                // The lock covers lookup and add together, so two requests for one uncached file
                // do not both insert it; a hit is cloned because XmlDocument.Clone copies the
                // whole tree.
                lock (RequestCache.SynchRoot)
                {
                    if (RequestCache.LoadedPages.ContainsKey(aspx.FullName))
                        wholeContent = (XmlDocument) RequestCache.LoadedPages[aspx.FullName].Clone();
                    else
                    {
                        wholeContent = new XmlDocument();

                        // The template's name table and namespace manager let prefixes declared
                        // there resolve in the markup; fragment conformance allows several
                        // top-level elements.
                        XmlParserContext context = new XmlParserContext(baseTemplate.NamespaceManager.NameTable, baseTemplate.NamespaceManager, null, XmlSpace.None);
                        XmlReaderSettings settings = new XmlReaderSettings();
                        settings.ConformanceLevel = ConformanceLevel.Fragment;

                        XmlReader xmlReader = XmlReader.Create(reader, settings, context);
                        
                        // An XmlDocument holds one document element, so each top-level element
                        // becomes a child of this wrapper root.
                        wholeContent.AppendChild(wholeContent.CreateElement("FakeRootElement"));

                        while (xmlReader.Read())
                        {
                            // Only top-level start elements are kept; text, comments and other
                            // nodes between them are skipped.
                            if (!xmlReader.IsStartElement()) continue;

                            // Each element is read through a subtree reader into its own document,
                            // then imported deeply into wholeContent.
                            XmlReader childReader = xmlReader.ReadSubtree();
                            XmlDocument childDocument = new XmlDocument();
                            childReader.Read();
                            childDocument.Load(childReader);
                            wholeContent.DocumentElement.AppendChild(wholeContent.ImportNode(childDocument.DocumentElement, true));
                        }

                        if (!RequestCache.LoadedPages.ContainsKey(aspx.FullName))
                        {
                            try
                            {
                                // A clone is cached so the caller's edits never reach the cached
                                // tree; a failing add is only traced and the parsed tree is still
                                // used.
                                RequestCache.LoadedPages.Add(aspx.FullName, (XmlDocument)wholeContent.Clone());
                            }
                            catch (Exception ex)
                            {
                                Tracer.Trace(TraceLevel.Warning.Scope(HttpServerUtility.WebServerTag), this, "LoadControl(FileInfo)", new Object[] { aspx }, String.Format("Error while adding {0} to the {1}", aspx.FullName, typeof(RequestCache).Name), ex);
                            }
                        }
                    }
                }
            }

            baseTemplate.XmlDocument = wholeContent;
            return baseTemplate;
        }

        #region Private Members

        /// <summary>
        /// Reads tags from the start of the stream while they begin with "&lt;%", building or
        /// configuring the template from each directive, then rewinds so the XML parse starts at
        /// the first markup tag.
        /// </summary>
        private TemplateControl ParseHeaders(CompactStream reader)
        {
            String line = reader.ReadTag();
            TemplateControl baseTemplate = null;
            List<AttributeDictionary> pendingRegisters = new List<AttributeDictionary>();

            while (line.StartsWith(OPENTAG_ASPX))
            {
                // Example: <%@ Page Language="C#" Inherits="A.B" %> becomes <Page
                // Language="CSharp" Inherits="A.B" />, read as element Page with two attributes.
                line = line.Replace(OPENTAG_HEADER, OPENTAG_HTML).Replace(CLOSETAG_ASPX, CLOSETAG_HTML).Replace(SYMBOL_SHARP, TEXT_SHARP);

                AttributeDictionary result = new AttributeDictionary(line);

                // Register directives seen before the Inherits directive are held and replayed
                // once the template exists, so for them the order in the file does not matter.
                if (result.ElementName == ASPXHEADER_REGISTER)
                {
                    if (baseTemplate == null)
                        pendingRegisters.Add(result);
                    else
                        baseTemplate.ProcessRegisterDirective(result);
                }
                else if (result.ContainsKey(ASPXHEADER_INHERITS))
                {
                    baseTemplate = GetCodebehindPage(result);
                    baseTemplate.Context = _context;
                    foreach (AttributeDictionary pending in pendingRegisters)
                        baseTemplate.ProcessRegisterDirective(pending);
                    pendingRegisters.Clear();
                }

                line = reader.ReadTag();

                if (line == null)
                {
                    break;
                }
            }

            // The first non-directive tag was already consumed; seeking back by its length hands
            // it to the XML parse, except a doctype, which is dropped.
            if (line != null && !line.StartsWith(OPENTAG_DOCTYPE))
            {
                reader.Seek(-line.Length, SeekOrigin.Current);
            }

            // With no Inherits directive the extension picks a plain template: "Default.aspx"
            // gives "aspx" and a Page; an unlisted extension returns null.
            if (baseTemplate == null)
            {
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

            return baseTemplate;
        }

        /// <summary>
        /// Creates the Inherits type from _assembly and applies the EnableViewState and
        /// MasterPageFile attributes of the same directive.
        /// </summary>
        private TemplateControl GetCodebehindPage(IDictionary<String, String> result)
        {
            String inherits = "";
            Type compiler = null;

            // A type that cannot be found is traced as a warning and compiler stays null.
            try
            {
                inherits = result[ASPXHEADER_INHERITS];
                compiler = _assembly.GetType(inherits, true);
            }
            catch
            {
                Tracer.Trace(TraceLevel.Warning, this, "GetCodebehindPage(IDictionary<String, String> result)", null, String.Format("Type of name: {0} cannot be found in assembly: {1}", inherits, _assembly != null ? _assembly.FullName : "<NULL>"));
            }

            Object instance = ReflectionHelper.CreateInstance(compiler);

            // The warning is traced before the cast below, which runs regardless.
            if (instance as TemplateControl == null)
                Tracer.Trace(TraceLevel.Warning, this, "GetCodebehindPage(IDictionary<String, String> result)", null, String.Format("result[ASPXHEADER_INHERITS] is {0} and is not a TemplateControl", instance));

            TemplateControl baseTemplate = (TemplateControl)instance;

            // View state is on unless the attribute is present with a value other than "true" in
            // any case: absent or "True" gives true, "false" gives false.
            baseTemplate.EnableViewState = !result.ContainsKey(ASPXHEADER_ENABLEVIEWSTATE) || result[ASPXHEADER_ENABLEVIEWSTATE].ToLower() == TRUE_LOWERCASE;

            if (result.ContainsKey(ASPXHEADER_MASTERPAGEFILE))
            {
                // Each "~/" maps to the application root, so "~/Site.master" becomes the root
                // directory path plus "/Site.master"; the master is loaded recursively, with its
                // own headers and cache entry.
                baseTemplate.Master = LoadControl(new FileInfo(result[ASPXHEADER_MASTERPAGEFILE].Replace(FOLDER_TILDE, _context.Application.RootDirectory.FullName + FOLDER_EMPTY)));
                // The link goes both ways: the master knows its content page, and the content
                // page's parent is the master.
                baseTemplate.Master.ContentPage = baseTemplate;
                baseTemplate.Parent = baseTemplate.Master;
            }
            return baseTemplate;
        }

        #endregion
    }
}
