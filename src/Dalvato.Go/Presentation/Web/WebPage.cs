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
}
