/*
 * Base class for web pages that guards and tracks the session around the page lifecycle. On init,
 * requests without a signed-in user are signed out and sent to the login page, except on a few
 * pages that open without a user; otherwise user activity is recorded. On pre-render, navigation
 * info is stored in the session, a status-bar refresh script is registered, and a one-shot
 * redirect URL kept in the session is followed. On error, the held business function is released,
 * the error is traced and cleared, and the user is sent to the error page. Translation helpers
 * look up dictionary text by the session's culture code.
 */
using System;
using System.Resources;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.Users;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Presentation.Web
{
  public abstract class WebPage : BaseWebPage
  {
    #region Abstract Methods

    protected abstract void SetImages();

    protected abstract void SetLabels();

    #endregion

    #region Protected Properties

    /// <summary>The signed-in web user, as the login keeps it in the session.</summary>
    protected Business.Users.User User
    {
      // Returns null when the session has no "WebUser" entry or it holds another type, because the
      // cast uses as.
      get { return Session["WebUser"] as Business.Users.User; }
    }

    /// <summary>
    /// Subclasses can override this to return false, so their requests do not count as user
    /// activity in OnInit.
    /// </summary>
    protected virtual bool DoesRefreshSession
    {
      get { return true; }
    }

    #endregion

    #region Methods

    /// <summary>Releases the business function this page holds for the signed-in user.</summary>
    protected void ReleaseBusinessFunction()
    {
      Supervisor.Concurrency.ReleaseBusinessFunction(BusinessFunctionId, Session["WebUser"] as Business.Users.User);
    }

    /// <summary>
    /// Returns an empty string both when the resource set is missing and when the named object is
    /// null. Otherwise it returns the object's ToString(). ReleaseAllResources runs in the finally
    /// block on every path.
    /// </summary>
    protected string GetXMLTextFromResources(string baseName, string resourceName, System.Reflection.Assembly assembly)
    {
      ResourceManager resManager = new ResourceManager(baseName, assembly);
      object tmpIcon;

      try
      {
        tmpIcon = resManager.GetObject(resourceName);
      }
      catch (MissingManifestResourceException)
      {
        tmpIcon = string.Empty;
      }

      finally
      {
        resManager.ReleaseAllResources();
      }
      return tmpIcon != null ? tmpIcon.ToString() : string.Empty;
    }

    #endregion

    #region Protected Methods

    protected internal override void OnError(EventArgs e)
    {
      // The business function is released first, then the last error is traced and cleared so the
      // runtime's own error handling does not take over before the redirect to the error page.
      ReleaseBusinessFunction();
      Exception ex = Server.GetLastError();
      Tracer.Trace(TraceLevel.Error, this, "OnError", null, string.Empty, ex);
      Server.ClearError();
      WebHelper.RedirectToErrorPage(ex);
    }

    protected internal override void OnInit(EventArgs e)
    {
      // A request without a signed-in user (neither in the session nor in the client app's token cookie, which the
      // Web API calls take) is sent to the login, as BaseWebPage does on the Web API's 401; the pages that open
      // without one are left out.
      if (Session != null && !(this is Login || this is CourtesyPage || this is Error || this is Systatusbar || this is Index)
          && SessionHelper.User == null && (SessionHelper.GetTokenReceivingUpdatesFromRequest() == null || SessionHelper.User == null))
      {
        SessionHelper.SignOut(true);
        // Response.Redirect with its default end-response behaviour stops this request, so
        // base.OnInit does not run here.
        Response.Redirect("/Login.aspx");
      }
      base.OnInit(e);
      // Session is null on pages without session state, and then no activity is recorded.
      if (Session == null) return;
      if (DoesRefreshSession)
        ((SessionCore)Session).UserActivityDetected();
    }

    protected internal override void OnPreRender(EventArgs e)
    {
      UpdateNavigationInfo();

      if (Session["PageRedirect"] != null)
      {
        string url = Session["PageRedirect"].ToString();
        // The stored URL is cleared before redirecting, so the redirect happens only once.
        Session["PageRedirect"] = null;
        Response.Redirect(url);
      }
      base.OnPreRender(e);
    }

    internal virtual void RefreshSupervisorStatus()
    {
      ClientScript.RegisterClientScriptBlock(typeof(string), "ReloadFrame", Helpers.WebHelper.RefreshSystatusbar());
    }

    internal string TranslateFormat(TranslationEntry entry, params object[] args)
    {
      string s = Translate(entry);
      try
      {
        // A malformed format string or missing arguments throw FormatException, which is caught
        // here so the unformatted translation is returned instead.
        return string.Format(s, args);
      }
      catch
      {
        return s;
      }
    }

    internal string Translate(TranslationEntry entry)
    {
      return entry.Translate(CultureCode);
    }

    internal string Translate(short labelCode)
    {
      // Label codes without a group are looked up in group 1.
      return Translate(labelCode, 1);
    }

    protected string Translate(short labelCode, int groupCode)
    {
      // The culture is read from the session's "UserCultureCode", not from the CultureCode that
      // Translate(TranslationEntry) uses.
      return DictionaryFacade.GetDictionaryItem((string)Context.Session["UserCultureCode"], groupCode, labelCode);
    }

    protected string Translate(string labelCode)
    {
      return DictionaryFacade.GetDictionaryItem((string)Context.Session["UserCultureCode"], labelCode);
    }

    protected virtual void UpdateNavigationInfo()
    {
      if (Session == null) return;
      ((SessionCore)Session).CurrentNavigationInfo = WebPageNavigationInfo.Serialize(GetNavigationInfo);
      RefreshSupervisorStatus();
    }

    #endregion
  }
}
