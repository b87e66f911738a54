/*
 * Runs one request: it clears the request cache, loads the requested file as a Page through a
 * Parser built on the application's assembly, then takes the page through view state restore,
 * load, event checks, pre-render, view state save and rendering, and flushes the response. A
 * ResponseRedirectException skips the catch and the final Flush.
 */
using System;
using System.Reflection;
using System.Web.UI;

namespace System.Web {
    public class AspCompactHandler: IHttpHandler {
        public void ProcessRequest(HttpContext context) {
            RequestCache.Clear();

            var parser = new Parser(context.Application.GetType().Assembly, context);
            var page = (Page)parser.LoadControl(context.Request.Filename);

            // Handlers are bound outside the try, so a failure here reaches the caller without
            // passing through page.OnError.
            page.BindEventHandlers();

            try {
                page.ProcessRequest(context);
                page.RestoreViewState();
                page.OnLoad(EventArgs.Empty);
                page.CheckEvents();
                page.OnPreRender(EventArgs.Empty);
                page.SaveViewState();

                page.RenderPage(context.Response);
            } catch (Exception ex) when (!(ex is ResponseRedirectException)) {
                // The page sees the error through Server.GetLastError in its OnError; an error it
                // does not clear goes on to the server.
                context.Server.SetLastError(ex);
                page.OnError(EventArgs.Empty);
                if (context.Server.GetLastError() != null) throw;
            }
            context.Response.Flush();
        }

        public bool IsReusable {
            get { throw new Exception("The method or operation is not implemented."); }
        }
    }
}
