/*
 * Runs one page request over the page's XML tree and carries state and client events across
 * postbacks. ProcessRequest binds the page to the context and starts OnInit, and the On... methods
 * raise the handlers kept by the lock-free event accessors. On a postback, RestoreViewState loads
 * __VIEWSTATE only when its HMAC-SHA256 signature matches the process key, and CheckEvents walks
 * the '$'-separated __EVENTTARGET path down the control tree to fire the target's event.
 * SaveViewState works the other way: it signs the serialized state and adds it, the two event
 * fields and a __doPostBack script to the form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;

namespace System.Web.UI
{
    /// <summary>
    /// Defines the Page to use
    /// </summary>
    public class Page : TemplateControl, IHttpHandler
    {
        #region Fields

        private readonly ClientScriptManager _clientScript;
        /// <summary>
        /// Cached head wrapper; null until Header first builds it or the internal setter assigns
        /// one.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlHead _header;

        /// <summary>
        /// The key that signs the view state this server writes (a new one at each start).
        /// </summary>
        private static readonly byte[] _viewStateKey = CreateViewStateKey();
        
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Page"/> class.
        /// </summary>
        public Page()
        {
            _clientScript = new ClientScriptManager(this);
        }

        #endregion

        #region Properties

        public ClientScriptManager ClientScript
        {
            get { return _clientScript; }
        }

        /// <summary>
        /// Get or set the Header of the page
        /// </summary>
        public System.Web.UI.HtmlControls.HtmlHead Header
        {
            // Built on first read from the first head element of this template or, failing that,
            // of the nearest master that has one; later reads return the same wrapper, so the
            // meta, link and startup-script controls added to it all gather on one head.
            get { return this._header ?? (this._header = new System.Web.UI.HtmlControls.HtmlHead(this.ExtractElement(this, "head"))); }
            internal set { this._header = value; }
        }

        #endregion

        #region Methods
        
        /// <summary>
        /// Checks if an event was triggered
        /// </summary>
        public void CheckEvents()
        {
            // Holds control names joined by '$', as written by the __doPostBack script that
            // SaveViewState emits.
            string clientName = Request.Form["__EVENTTARGET"];

            // A plain submit leaves the field at the empty value SaveViewState wrote, so no event
            // is raised.
            if (String.IsNullOrEmpty(clientName)) return;

            // The trailing '$' makes every segment, including the last, end at a '$', so the loop
            // needs no special case for the final name.
            clientName += "$";

            // Example: "Panel1$Button1" becomes "Panel1$Button1$"; the first pass looks up
            // "Panel1" in the page's Controls and leaves "Button1$", the second looks up "Button1"
            // in Panel1's Controls and leaves "", which ends the loop. The control reached last is
            // cast to WebControl to raise its event.
            Control senderControl = this;
            do
            {
                senderControl = senderControl.Controls[clientName.Substring(0, clientName.IndexOf("$"))];
                clientName = clientName.Remove(0, clientName.IndexOf("$") + 1);
            } while (clientName != String.Empty);

            ((WebControl)senderControl).OnInvokeEvent(new OnInvokeEventArgs(clientName, Request.Form["__EVENTARGUMENT"]));
        }

        /// <summary>
        /// Returns the first element named tagName in baseTemplate's XML, climbing the Master chain
        /// until a template has one; the XmlNodeList indexer yields null for an empty list, so the
        /// result is null when neither the template nor any master contains the tag.
        /// </summary>
        public XmlElement ExtractElement(TemplateControl baseTemplate, string tagName)
        {
            XmlElement currentElement = (XmlElement)baseTemplate.XmlNode.GetElementsByTagName(tagName)[0];

            while (currentElement == null && baseTemplate.Master != null)
            {
                baseTemplate = baseTemplate.Master;
                currentElement = (XmlElement)baseTemplate.XmlNode.GetElementsByTagName(tagName)[0];
            }

            return currentElement;
        }
        
        /// <summary>
        /// Registers the script of a page
        /// </summary>
        /// <param name="strKey">Key to identify the script</param>
        /// <param name="strScript">Script of the page</param>
        public void RegisterStartupScript(string strKey, string strScript)
        {
            // strScript must be well-formed XML with a single root, such as one script element;
            // LoadXml throws on anything else.
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities named in the
            // markup.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(strScript);

            // The parsed root is wrapped as a control and appended to the head after whatever it
            // already holds.
            Header.Controls.Add(new System.Web.UI.HtmlControls.HtmlControl(xmlDocument.DocumentElement));
        }

        /// <summary>
        /// Reading Header here builds the head wrapper first if no earlier call has.
        /// </summary>
        public bool IsStartupScriptRegistered(string strKey)
        {
            return Header.Controls.ContainsKey(strKey);
        }

        public void RenderPage(HtmlTextWriter stream)
        {
            Render(stream);
        }
        
        #endregion

        /// <summary>
        /// Reverses SaveViewState: Base64-decodes the field, splits off the trailing 32-byte HMAC
        /// and loads the leading UTF-8 XML into ViewState.
        /// </summary>
        public void RestoreViewState()
        {
            string viewState = Request.Form["__VIEWSTATE"];

            // A missing or empty field, as on a first request or when the form was written with
            // EnableViewState off, leaves ViewState as it is.
            if (String.IsNullOrEmpty(viewState)) return;

            // A value that is not valid Base64 makes Convert.FromBase64String throw here, before
            // any signature check.
            byte[] buffer = Convert.FromBase64String(viewState);

            // The state is read back only with the signature SaveViewState put after it; one that
            // lacks it (altered, or from before a restart) is left out as an empty one.
            int length = buffer.Length - 32;
            // Example: a 100-byte buffer gives length 68, so bytes 0-67 are hashed and compared
            // with bytes 68-99; a buffer shorter than 32 bytes gives a negative length and returns
            // before hashing.
            if (length < 0 || !IsViewStateMac(ComputeViewStateMac(buffer, length), buffer, length)) return;

            ((ISerializable)ViewState).FromXml(System.Text.Encoding.UTF8.GetString(buffer, 0, length));
        }

        /// <summary>
        /// Serializes ViewState, signs it, then adds the postback fields and script to the form
        /// found in this page or its masters.
        /// </summary>
        public void SaveViewState()
        {
            string viewState = ((ISerializable)ViewState).ToXml();
            
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(viewState);
            // The 32-byte HMAC-SHA256 goes after the UTF-8 bytes, the layout RestoreViewState
            // splits on: everything but the last 32 bytes is the signed state.
            viewState = Convert.ToBase64String(buffer.Concat(ComputeViewStateMac(buffer, buffer.Length)).ToArray());

            XmlElement form = ExtractElement(this, "form");

            // case when there is no form in the content page (e.g. loading page)
            if (form == null) return;

            // The form posts back by POST to the requested file name, where RestoreViewState and
            // CheckEvents read Request.Form.
            form.SetAttribute("action", Request.Filename.Name);
            form.SetAttribute("method", "POST");

            // GetAttribute returns an empty string for a missing attribute, so the upper-case ID
            // is copied when no lower-case id exists; the script below finds the form by id.
            if (form.GetAttribute("id") == String.Empty)
            {
                // set form id if not set (e.g. for editing)
                form.SetAttribute("id", form.GetAttribute("ID"));
            }

            XmlElement input = form.OwnerDocument.CreateElement("input");
            input.SetAttribute("type", "hidden");
            input.SetAttribute("name", "__VIEWSTATE");
            if (EnableViewState)
            {
                // The __VIEWSTATE parameter must be posted whether EnableViewState is true or not,
                // otherwise the Page.CheckEvents and Page.RestoreViewState do not work at all!
                input.SetAttribute("value", viewState);
            }
            form.InsertBefore(input, form.FirstChild);

            // Both event fields start empty; __doPostBack fills them just before submitting.
            XmlElement eventTargetInput = form.OwnerDocument.CreateElement("input");
            eventTargetInput.SetAttribute("type", "hidden");
            eventTargetInput.SetAttribute("name", "__EVENTTARGET");
            eventTargetInput.SetAttribute("id", "__EVENTTARGET");
            eventTargetInput.SetAttribute("value", String.Empty);
            form.InsertBefore(eventTargetInput, form.FirstChild);

            XmlElement eventArgumentInput = form.OwnerDocument.CreateElement("input");
            eventArgumentInput.SetAttribute("type", "hidden");
            eventArgumentInput.SetAttribute("name", "__EVENTARGUMENT");
            eventArgumentInput.SetAttribute("id", "__EVENTARGUMENT");
            eventArgumentInput.SetAttribute("value", String.Empty);
            form.InsertBefore(eventArgumentInput, form.FirstChild);

            XmlElement scriptElement = form.OwnerDocument.CreateElement("script");
            scriptElement.SetAttribute("type", "text/javascript");
            // The script finds the form by the id set above, falls back to document.aspnetForm,
            // and defines __doPostBack, which runs any onsubmit handler and submits unless it
            // returns false.
            scriptElement.InnerText = "\r\n        var theForm = document.forms['" + form.GetAttribute("id") + "'];\r\n        if (!theForm) \r\n            theForm = document.aspnetForm;\r\n        function __doPostBack(eventTarget, eventArgument) {\r\n            if (!theForm.onsubmit || (theForm.onsubmit() != false)) {\r\n                theForm.__EVENTTARGET.value = eventTarget;\r\n                theForm.__EVENTARGUMENT.value = eventArgument;\r\n                theForm.submit();\r\n            }\r\n        }\r\n        //";

            // Each element goes before the current first child, so the form finally starts with
            // the script, then __EVENTARGUMENT, __EVENTTARGET and __VIEWSTATE.
            form.InsertBefore(scriptElement, form.FirstChild);
        }

        /// <summary>
        /// Fills 32 bytes from the platform's cryptographic random generator; the static
        /// initializer calls it once, so every Page in the process signs and checks with the same
        /// key.
        /// </summary>
        private static byte[] CreateViewStateKey()
        {
            byte[] key = new byte[32];
            using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
                generator.GetBytes(key);
            return key;
        }

        /// <summary>
        /// Hashes only the first count bytes of buffer under the process key and returns the
        /// 32-byte MAC; SaveViewState passes the whole buffer, RestoreViewState all but its
        /// trailing MAC.
        /// </summary>
        private static byte[] ComputeViewStateMac(byte[] buffer, int count)
        {
            using (HMACSHA256 hmac = new HMACSHA256(_viewStateKey))
                return hmac.ComputeHash(buffer, 0, count);
        }

        /// <summary>
        /// ORs the XOR of each byte pair, so the loop runs over all of mac with no early exit and
        /// any mismatch leaves a non-zero result; buffer must hold offset + mac.Length bytes, which
        /// RestoreViewState ensures by setting offset to its length minus 32.
        /// </summary>
        private static bool IsViewStateMac(byte[] mac, byte[] buffer, int offset)
        {
            int difference = 0;
            for (int i = 0; i < mac.Length; i++)
                difference |= mac[i] ^ buffer[offset + i];
            return difference == 0;
        }
        
        #region Events

        private EventHandler _initComplete;
        /// <summary>
        /// Changes the handler list without a lock: each pass combines the delegate last read with
        /// value and stores it only if the field still holds that delegate; otherwise
        /// CompareExchange returns the newer one and the loop retries from it, so no concurrent add
        /// or remove is lost.
        /// </summary>
        public event EventHandler InitComplete
        {
            add
            {
                EventHandler handler = this._initComplete;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler updatedHandler = (EventHandler)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._initComplete, updatedHandler, comparand);
                }
                while (!object.ReferenceEquals(handler, comparand));
            }
            remove
            {
                EventHandler handler = this._initComplete;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    // Delegate.Remove returns the list unchanged when value is not in it, and null
                    // once the last handler is removed.
                    EventHandler updatedHandler = (EventHandler)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._initComplete, updatedHandler, comparand);
                }
                while (!object.ReferenceEquals(handler, comparand));
            }
        }

        private EventHandler _loadComplete;
        /// <summary>
        /// Same compare-and-swap add and remove as InitComplete, over _loadComplete; PreInit,
        /// PreLoad and UnLoad below repeat it on their own fields.
        /// </summary>
        public event EventHandler LoadComplete
        {
            add
            {
                EventHandler handler = this._loadComplete;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler updatedHandler = (EventHandler)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._loadComplete, updatedHandler, comparand);
                }
                while (!object.ReferenceEquals(handler, comparand));
            }
            remove
            {
                EventHandler handler = this._loadComplete;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler updatedHandler = (EventHandler)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._loadComplete, updatedHandler, comparand);
                }
                while (!object.ReferenceEquals(handler, comparand));
            }
        }

        private EventHandler _preInit;
        public event EventHandler PreInit
        {
            add
            {
                EventHandler handler = this._preInit;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler updatedHandler = (EventHandler)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._preInit, updatedHandler, comparand);
                }
                while (!object.ReferenceEquals(handler, comparand));
            }
            remove
            {
                EventHandler handler = this._preInit;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler updatedHandler = (EventHandler)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._preInit, updatedHandler, comparand);
                }
                while (!object.ReferenceEquals(handler, comparand));
            }
        }

        private EventHandler _preLoad;
        public event EventHandler PreLoad
        {
            add
            {
                EventHandler handler = this._preLoad;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler updatedHandler = (EventHandler)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._preLoad, updatedHandler, comparand);
                }
                while (!object.ReferenceEquals(handler, comparand));
            }
            remove
            {
                EventHandler handler = this._preLoad;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler updatedHandler = (EventHandler)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._preLoad, updatedHandler, comparand);
                }
                while (!object.ReferenceEquals(handler, comparand));
            }
        }

        private EventHandler _unLoad;
        public event EventHandler UnLoad
        {
            add
            {
                EventHandler handler = this._unLoad;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler updatedHandler = (EventHandler)Delegate.Combine(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._unLoad, updatedHandler, comparand);
                }
                while (!object.ReferenceEquals(handler, comparand));
            }
            remove
            {
                EventHandler handler = this._unLoad;
                EventHandler comparand;
                do
                {
                    comparand = handler;
                    EventHandler updatedHandler = (EventHandler)Delegate.Remove(comparand, value);
                    handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this._unLoad, updatedHandler, comparand);
                }
                while (!object.ReferenceEquals(handler, comparand));
            }
        }
        #endregion

        #region IHttpHandler Members

        /// <summary>
        /// Gets a value indicating whether another request can use the
        /// <see cref="T:System.Web.IHttpHandler"/> instance.
        /// </summary>
        /// <returns>true if the <see cref="T:System.Web.IHttpHandler"/> instance is reusable; otherwise, false.</returns>
        public bool IsReusable { get { return false; } }

        #endregion

        /// <summary>
        /// Enables processing of HTTP Web requests by a custom
        /// HttpHandler that implements the 
        /// <see cref="T:System.Web.IHttpHandler"/>
        /// interface.
        /// </summary>
        /// <param name="newContext">An <see cref="T:System.Web.HttpContext"/> object that provides references to the intrinsic server objects (for example, Request, Response, Session, and Server) used to service HTTP requests.</param>
        public override void ProcessRequest(HttpContext newContext)
        {
            // Set before base.ProcessRequest, so the context already refers to this page during
            // that call and during OnInit.
            newContext.Page = this;
            base.ProcessRequest(newContext);

            OnInit(EventArgs.Empty);
        }

        #region Page's life cycle

        /// <summary>
        /// Raises InitComplete with this page as sender only when a handler is attached; the other
        /// On... methods follow the same rule.
        /// </summary>
        protected internal void OnInitComplete(EventArgs e)
        {
            if (_initComplete != null)
                _initComplete(this, e);
        }

        protected internal void OnLoadComplete(EventArgs e)
        {
            if (this._loadComplete != null)
                this._loadComplete(this, e);
        }

        protected internal void OnPreInit(EventArgs e)
        {
            if (_preInit != null)
                _preInit(this, e);
 
            // Added after the PreInit handlers run, so each call appends a UTF-8 Content-Type meta
            // and a favicon link to the head that Header builds.
            this.Header.Controls.Add(new HtmlControls.HtmlMeta("Content-Type", "text/html; charset=utf-8"));
            this.Header.Controls.Add(new HtmlControls.HtmlLink("shortcut icon", "/favicon.ico"));
        }

        protected internal void OnPreLoad(EventArgs e)
        {
            if (_preLoad != null)
                _preLoad(this, e);
        }

        protected internal void OnUnLoad(EventArgs e)
        {
            if (_unLoad != null)
                _unLoad(this, e);
        }
        #endregion

        /// <summary>
        /// The XHTML 1.0 Transitional doctype is written before the base rendering, so it comes
        /// before all markup.
        /// </summary>
        protected override void Render(HtmlTextWriter stream)
        {
            stream.Write(@"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">");

            base.Render(stream);
        }
    }
}
