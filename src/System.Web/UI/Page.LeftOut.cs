/*
 * Runs one request as an HTTP handler over XML markup. ProcessRequest registers the page on the
 * context and raises Init, CheckEvents routes a post back to the control named in __EVENTTARGET,
 * and Render writes a doctype before the markup. View state travels in a hidden field:
 * SaveViewState serializes the shared ViewState, appends an HMAC-SHA256 tag keyed by a per-process
 * random key plus ViewStateUserKey, and injects it into the form together with the post-back
 * fields and script. RestoreViewState reads it back only when the tag matches. Header and form are
 * taken from the page's markup or, failing that, from its master chain.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Xml;

namespace System.Web.UI
{
    public class Page : TemplateControl, IHttpHandler
    {
        private readonly ClientScriptManager _clientScript;
        private HtmlHead _header;

        // Signs the view state this server writes; a new key at each start.
        private static readonly byte[] ViewStateKey = CreateViewStateKey();

        public Page()
        {
            this._clientScript = new ClientScriptManager(this);
        }

        public ClientScriptManager ClientScript
        {
            get
            {
                return this._clientScript;
            }
        }

        /// <summary>
        /// Mixed into every view-state tag, so state saved under one value fails the check when
        /// posted back under another. Null counts as an empty string.
        /// </summary>
        public string ViewStateUserKey { get; set; }

        public HtmlHead Header
        {
            get
            {
                // Created from the first head element in the page or its masters; HtmlHead
                // receives null if none of them has one.
                return this._header ?? (this._header = new HtmlHead(ExtractElement(this, "head")));
            }
            internal set
            {
                this._header = value;
            }
        }

        public bool IsReusable
        {
            get
            {
                // Each request needs a new Page instance.
                return false;
            }
        }

        /// <summary>
        /// Must run after the last change to ViewState, because the serialized snapshot is taken at
        /// the very start.
        /// </summary>
        public void SaveViewState()
        {
            var viewState = ((ISerializable)this.ViewState).ToXml();
            var buffer = Encoding.UTF8.GetBytes(viewState);
            // The payload is the UTF-8 XML followed by its 32-byte tag, e.g. 100 bytes of XML
            // become 132 bytes before Base64 encoding.
            viewState = Convert.ToBase64String(buffer.Concat(ComputeViewStateMac(buffer, buffer.Length)).ToArray());

            var form = ExtractElement(this, "form");
            // Without a form, the state is computed but written nowhere.
            if (form == null)
                return;

            // The form posts back to the requested file itself.
            form.SetAttribute("action", this.Request.Filename.Name);
            form.SetAttribute("method", "POST");

            // GetAttribute returns an empty string for a missing attribute, so an uppercase ID is
            // copied to id for the script's document.forms lookup.
            if (form.GetAttribute("id") == string.Empty)
                form.SetAttribute("id", form.GetAttribute("ID"));

            var el = form.OwnerDocument.CreateElement("input");
            el.SetAttribute("type", "hidden");
            el.SetAttribute("name", "__VIEWSTATE");

            // With view state disabled, the field is still emitted but without a value, so
            // RestoreViewState finds it empty and returns.
            if (this.EnableViewState)
                el.SetAttribute("value", viewState);

            // Each insert goes before the current first child, so the final order is script,
            // __EVENTARGUMENT, __EVENTTARGET, __VIEWSTATE.
            form.InsertBefore(el, form.FirstChild);

            el = form.OwnerDocument.CreateElement("input");
            el.SetAttribute("type", "hidden");
            el.SetAttribute("name", "__EVENTTARGET");
            el.SetAttribute("id", "__EVENTTARGET");
            el.SetAttribute("value", string.Empty);
            form.InsertBefore(el, form.FirstChild);

            el = form.OwnerDocument.CreateElement("input");
            el.SetAttribute("type", "hidden");
            el.SetAttribute("name", "__EVENTARGUMENT");
            el.SetAttribute("id", "__EVENTARGUMENT");
            el.SetAttribute("value", string.Empty);
            form.InsertBefore(el, form.FirstChild);

            var script = form.OwnerDocument.CreateElement("script");
            script.SetAttribute("type", "text/javascript");
            // __doPostBack writes its two arguments into the hidden fields and submits the form,
            // unless an onsubmit handler returns false. CheckEvents reads those fields on the next
            // request.
            script.InnerText = "\r\n        var theForm = document.forms['" + form.GetAttribute("id") + "'];\r\n        if (!theForm) \r\n            theForm = document.aspnetForm;\r\n        function __doPostBack(eventTarget, eventArgument) {\r\n            if (!theForm.onsubmit || (theForm.onsubmit() != false)) {\r\n                theForm.__EVENTTARGET.value = eventTarget;\r\n                theForm.__EVENTARGUMENT.value = eventArgument;\r\n                theForm.submit();\r\n            }\r\n        }\r\n        //";
            form.InsertBefore(script, form.FirstChild);
        }
        public event EventHandler InitComplete;
        public event EventHandler LoadComplete;
        public event EventHandler PreInit;
        public event EventHandler PreLoad;
        public event EventHandler UnLoad;

        /// <summary>
        /// Both the context's page and this page's Context are set before Init is raised, so Init
        /// handlers can use Page, Request and Session.
        /// </summary>
        public override void ProcessRequest(HttpContext newContext)
        {
            newContext.Page = this;

            base.ProcessRequest(newContext);

            this.OnInit(EventArgs.Empty); // forse non è la cosa migliore
        }

        /// <summary>
        /// Resolves the __EVENTTARGET path one segment at a time through Controls and hands
        /// __EVENTARGUMENT to the WebControl found. Example: "uc1$btn" becomes "uc1$btn$"; the loop
        /// takes "uc1" from this page's Controls, then "btn" from uc1.Controls, and stops on the
        /// empty remainder.
        /// </summary>
        public void CheckEvents()
        {
            var event1 = Request.Form["__EVENTTARGET"];

            if (string.IsNullOrEmpty(event1))
                return;

            event1 = event1 + '$';
            Control c = this;
            do
            {
                c = c.Controls[event1.Substring(0, event1.IndexOf("$", StringComparison.Ordinal))];
                event1 = event1.Remove(0, event1.IndexOf("$", StringComparison.Ordinal) + 1);
            }
            while (event1 != string.Empty);

            ((WebControl)c).OnInvokeEvent(new OnInvokeEventArgs(event1, Request.Form["__EVENTARGUMENT"]));
        }

        /// <summary>
        /// Searches baseTemplate's markup for the first element named tagName, then each Master in
        /// turn. Returns null if none of them has one.
        /// </summary>
        public XmlElement ExtractElement(TemplateControl baseTemplate, string tagName)
        {
            var element = (XmlElement)baseTemplate.XmlNode.GetElementsByTagName(tagName)[0];

            for (; element == null && baseTemplate.Master != null; baseTemplate = baseTemplate.Master, element = (XmlElement)baseTemplate.XmlNode.GetElementsByTagName(tagName)[0]);

            return element;
        }

        public bool IsStartupScriptRegistered(string strKey)
        {
            return this.Header.Controls.ContainsKey(strKey);
        }

        public void RegisterStartupScript(string strKey, string strScript)
        {
            // A null XmlResolver stops the parser from loading external DTDs or entities.
            // strScript must be well-formed XML with one root element, or LoadXml throws
            // XmlException.
            var tmpdoc = new XmlDocument();
            tmpdoc.XmlResolver = null;
            tmpdoc.LoadXml(strScript);
            this.Header.Controls.Add(new HtmlControl(tmpdoc.DocumentElement));
        }

        public void RenderPage(HtmlTextWriter stream)
        {
            // Writes the doctype, then the page's XML when it is visible.
            Render(stream);
        }

        public void RestoreViewState()
        {
            var viewState = Request.Form["__VIEWSTATE"];

            if (string.IsNullOrEmpty(viewState))
                return;

            // Input that is not valid Base64 makes FromBase64String throw FormatException.
            var buffer = Convert.FromBase64String(viewState);

            // Only a state carrying the signature SaveViewState gave it (with this page's user key)
            // is read back; any other is left out as an empty one.
            var length = buffer.Length - 32;
            // The last 32 bytes are the tag, and it is recomputed over the bytes before it; input
            // shorter than 32 bytes is dropped. Example: 132 decoded bytes give a length of 100.
            if (length < 0 || !IsViewStateMac(ComputeViewStateMac(buffer, length), buffer, length))
                return;

            ((ISerializable)ViewState).FromXml(Encoding.UTF8.GetString(buffer, 0, length));
        }

        /// <summary>
        /// Filled once per process from the platform's cryptographic random generator. State
        /// written before a restart, or by another process, therefore fails the check and is
        /// ignored.
        /// </summary>
        private static byte[] CreateViewStateKey()
        {
            var key = new byte[32];
            using (var generator = RandomNumberGenerator.Create())
                generator.GetBytes(key);
            return key;
        }

        /// <summary>
        /// Computes HMAC-SHA256 over the first count bytes of buffer followed by the UTF-8
        /// ViewStateUserKey. The result is 32 bytes, which RestoreViewState assumes.
        /// </summary>
        private byte[] ComputeViewStateMac(byte[] buffer, int count)
        {
            var userKey = Encoding.UTF8.GetBytes(ViewStateUserKey ?? string.Empty);
            using (var hmac = new HMACSHA256(ViewStateKey))
            {
                hmac.TransformBlock(buffer, 0, count, null, 0);
                hmac.TransformFinalBlock(userKey, 0, userKey.Length);
                return hmac.Hash;
            }
        }

        /// <summary>
        /// Compares mac with buffer from offset onward, ORing the XOR of each byte pair so every
        /// byte is examined wherever a difference lies. Returns true only when all bytes match;
        /// buffer must hold mac.Length bytes past offset.
        /// </summary>
        private static bool IsViewStateMac(byte[] mac, byte[] buffer, int offset)
        {
            var difference = 0;
            for (var i = 0; i < mac.Length; i++)
                difference |= mac[i] ^ buffer[offset + i];
            return difference == 0;
        }

        protected internal void OnInitComplete(EventArgs e)
        {
            this.InitComplete?.Invoke(this, e);
        }

        protected internal void OnLoadComplete(EventArgs e)
        {
            this.LoadComplete?.Invoke(this, e);
        }

        /// <summary>
        /// Adds the content-type meta and favicon link after PreInit handlers have run. Each call
        /// adds another pair.
        /// </summary>
        protected internal void OnPreInit(EventArgs e)
        {
            this.PreInit?.Invoke(this, e);

            this.Header.Controls.Add(new HtmlMeta("Content-Type", "text/html; charset=utf-8"));
            this.Header.Controls.Add(new HtmlLink("shortcut icon", "/favicon.ico"));
        }

        protected internal void OnPreLoad(EventArgs e)
        {
            this.PreLoad?.Invoke(this, e);
        }

        protected internal void OnUnLoad(EventArgs e)
        {
            this.UnLoad?.Invoke(this, e);
        }

        protected override void Render(HtmlTextWriter stream)
        {
            // The doctype is written even when the page is not Visible, because base.Render checks
            // visibility only after this line.
            stream.Write("<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">");
            base.Render(stream);
        }
    }
}
