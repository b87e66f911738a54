using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using System;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Xml.Serialization;

namespace Dalvato.Go.Presentation.Web
{
    public abstract class WebPage : BaseWebPage
    {
        public abstract string RouteId { get; }

        protected abstract void SetImages();

        protected abstract void SetLabels();

        internal string Translate(TranslationEntry entry)
        {
            return entry.Translate(CultureCode);
        }
        internal string Translate(TranslationInfo info, params object[] arguments)
        {
            return info.Translate(CultureCode, arguments);
        }

        internal string Translate(short labelCode)
        {
            return Translate(labelCode, 1);
        }

        internal string TranslateFormat(TranslationEntry entry, params object[] args)
        {
            var text = Translate(entry);
            try
            {
                return string.Format(text, args);
            }
            catch
            {
                return text;
            }
        }

        protected virtual bool DoesRefreshSession => true;

        /// <summary>
        /// Gets or sets the serialized navigation information of the current page.
        /// It is kept in Session["CurrentNavigationInfo"], which in turn can aid with navigation history handling.
        /// </summary>
        protected string SessionCurrentNavigationInfo
        {
            get
            {
                return (Session["CurrentNavigationInfo"] ?? "").ToString();
            }
            set
            {
                Session["CurrentNavigationInfo"] = value;
            }
        }

        protected virtual bool SkipPreRender => false;

        protected string GetXMLTextFromResources(string baseName, string resourceName, Assembly assembly)
        {
            var resXWithModsResources = new ResourceManager(baseName, assembly);
            object retval;
            try
            {
                retval = resXWithModsResources.GetObject(resourceName);
            }
            catch (MissingManifestResourceException)
            {
                retval = string.Empty;
            }
            finally
            {
                resXWithModsResources.ReleaseAllResources();
            }
            if (retval == null)
            {
                return string.Empty;
            }
            return retval.ToString();
        }

        protected override void OnError(EventArgs e)
        {
            var ex = Server.GetLastError();
            Dalvato.Go.Trace.Tracer.Trace(Dalvato.Go.Trace.TraceLevel.Error, "OnError", ex);
            // Tell the system that this error has been dealt with
            Server.ClearError();
            WebHelper.RedirectToErrorPage(ex);
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Null session: probably we're already in an exception page
            if (Session == null)
            {
                return;
            }
            var refreshSession = DoesRefreshSession;
        }

        protected override void OnPreRender(EventArgs e)
        {
            if (!SkipPreRender)
            {
                UpdateNavigationInfo();
                // Check page redirect forcing
                if (Session["PageRedirect"] != null)
                {
                    var redirPath = Session["PageRedirect"].ToString();
                    Session["PageRedirect"] = null;
                    Response.Redirect(redirPath);
                }
            }
            base.OnPreRender(e);
        }

        protected void SamePageRedirectWithoutQueryString()
        {
            Response.Redirect(Request.Path);
        }

        protected string Translate(short labelCode, int groupCode)
        {
            return DictionaryFacade.WithModuleAndKey((string)Context.Session["UserCultureCode"], groupCode, labelCode, null);
        }

        protected string Translate(string labelCode)
        {
            return DictionaryFacade.WithEntry((string)Context.Session["UserCultureCode"], (TranslationEntry)labelCode, null);
        }

        /// <summary>
        /// Sets a serialized version of some relevant parameters to record the current navigation state.
        /// This process is performed every time a page is pre-rendered, unless the child class chooses
        /// specifically not to call this method from OnPreRender().
        /// </summary>
        protected virtual void UpdateNavigationInfo()
        {
            if (SessionHelper.User == null)
            {
                return;
            }
            SessionCurrentNavigationInfo = WebPageNavigationInfo.Serialize(GetNavigationInfo);
        }
    }

    [XmlRoot("navigationInfo")]
    public class WebPageNavigationInfo
    {
        private System.Collections.Generic.List<QueryItem> _queryArguments;

        public WebPageNavigationInfo()
        {
        }

        public WebPageNavigationInfo(string path, params string[] queryArgumentsAndValues)
        {

            if (queryArgumentsAndValues.Length % 2 != 0)
            {
                throw new ArgumentException("Constructor must have an odd number of arguments (path + couples of query and values)");
            }
            Path = path;
            for (int i = 0; i < queryArgumentsAndValues.Length; i += 2)
            {
                QueryArguments.Add(new QueryItem()
                {
                    Argument = queryArgumentsAndValues[i],
                    Value = queryArgumentsAndValues[i + 1],
                });
            }
        }

        [XmlAttribute("path")]
        public string Path { get; set; }

        [XmlElement("queryItem")]
        public System.Collections.Generic.List<QueryItem> QueryArguments
        {
            get
            {
                return _queryArguments ?? (_queryArguments = new System.Collections.Generic.List<QueryItem>());
            }
            set
            {
                _queryArguments = value;
            }
        }

        public static WebPageNavigationInfo Deserialize(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            return GenericSerializer.Deserialize<WebPageNavigationInfo>(text);
        }

        public static string Serialize(WebPageNavigationInfo info)
        {
            if (info == null)
            {
                return null;
            }
            return GenericSerializer.Serialize(info);
        }

        public string GetUrl()
        {
            var texts = QueryArguments.Select(q => System.Web.Legacy.HttpUtility.ToUrlEncoded(q.Argument) + "=" + System.Web.Legacy.HttpUtility.ToUrlEncoded(q.Value));
            var allQuery = string.Join("&", texts);
            var enc = System.Web.Legacy.HttpUtility.ToUrlEncodedPath(Path);
            if (string.IsNullOrEmpty(allQuery))
            {
                return enc;
            }
            return enc + "?" + allQuery;
        }
    }

    public class QueryItem
    {
        public QueryItem()
        { }

        [XmlAttribute("argument")]
        public string Argument { get; set; }

        [XmlAttribute("value")]
        public string Value { get; set; }
    }
}
