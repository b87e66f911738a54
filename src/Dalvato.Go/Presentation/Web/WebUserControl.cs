/*
 * Base class for user controls that offers session, web helper, culture, translation and logging
 * shortcuts built from the current HttpContext. SessionHelper and WebHelper create a new helper on
 * each access rather than caching one. The Translate overloads read the culture from
 * Session["UserCultureCode"], while CultureCode goes through SessionHelper. Derived controls must
 * implement SetImages and SetLabels.
 */
using Dalvato.Go.Dictionary;
using Dalvato.Go.Presentation.Web.Helpers;
using Dalvato.Go.Trace;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Web;
using System.Web.UI;
using Dalvato.Go.Constants;

namespace Dalvato.Go.Presentation.Web
{
    public abstract class WebUserControl : UserControl
    {
        protected WebUserControl()
        {
        }

        public SessionHelper SessionHelper
        {
            get
            {
                return new SessionHelper(Context);
            }
        }

        public WebHelper WebHelper
        {
            get
            {
                return new WebHelper(Context);
            }
        }

        protected string CultureCode
        {
            get
            {
                return SessionHelper.CultureCode;
            }
        }

        /// <summary>
        /// A null CultureCode throws ArgumentNullException, and an unknown code throws
        /// CultureNotFoundException.
        /// </summary>
        protected CultureInfo CultureInfo => CultureInfo.GetCultureInfo(CultureCode);

        protected string Translate(short labelCode)
        {
            // Uses group 1, so it gives the same result as the two-argument overload called with
            // groupCode 1.
            return DictionaryFacade.WithModuleAndKey((string)Context.Session["UserCultureCode"], 1, labelCode, null);
        }

        protected string Translate(short labelCode, int groupCode)
        {
            return DictionaryFacade.WithModuleAndKey((string)Context.Session["UserCultureCode"], groupCode, labelCode, null);
        }

        protected string Translate(string labelCode)
        {
            // The string key is cast to a TranslationEntry before lookup.
            return DictionaryFacade.WithEntry((string)Context.Session["UserCultureCode"], (TranslationEntry)labelCode, null);
        }

        protected string Translate(TranslationEntry entry)
        {
            return DictionaryFacade.WithEntry((string)Context.Session["UserCultureCode"], entry, null);
        }

        /// <summary>
        /// Caller file and member are filled in by the caller-info attributes when omitted, and the
        /// current session user is attached to every trace.
        /// </summary>
        public void Log(string message, TraceLevel traceLevel = TraceLevel.Info, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null)
        {
            Dalvato.Go.Trace.Tracer.Trace(traceLevel, message, SessionHelper.User, callerFilePath, callerMemberName);
        }

        public void Log(string message, Exception ex, [CallerFilePath] string callerFilePath = null, [CallerMemberName] string callerMemberName = null)
        {
            Dalvato.Go.Trace.Tracer.Trace(message, ex, SessionHelper.User, callerFilePath, callerMemberName);
        }

        protected abstract void SetImages();

        protected abstract void SetLabels();
    }
}
