using System;
using System.IO;
using System.Reflection;
using System.Web.Http;
using System.Web.Http.Cors;
using Dalvato.Go.Backend.Api.Filters;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Trace;
using Microsoft.Owin;
using Microsoft.Owin.Security.OAuth;
using Newtonsoft.Json;
using Owin;
using Swashbuckle.Application;

namespace Dalvato.Go.Backend.Api
{
    public class WebApiConfiguration
    {
        // This code configures Web API. The Startup class is specified as a type
        // parameter in the WebApp.Start method.
        public void Configuration(IAppBuilder appBuilder)
        {
            Tracer.Trace(TraceLevel.Information.Scope(TraceScopes.Web), "WebApiConfiguration.Configuration Start listener configuration.");

            // Configure Web API for self-host.
            HttpConfiguration config = new HttpConfiguration();

            config.EnableCors(new EnableCorsAttribute("*", "*", "*"));

            // Attribute routes are mapped before the convention route, which takes both controller
            // and action from the path.
            config.MapHttpAttributeRoutes();

            config.Routes.MapHttpRoute(
            name: "Api",
            routeTemplate: "api/{controller}/{action}",
            defaults: new { id = RouteParameter.Optional }
            );

            // Suppress default host authentication 

            config.SuppressDefaultHostAuthentication();

            // With host authentication suppressed, only Bearer tokens authenticate Web API
            // requests.
            config.Filters.Add(new HostAuthenticationFilter("Bearer"));

            // Tokens are issued at /api/token, and their lifetime comes from TOKEN_EXPIRATION, the
            // same constant that TokenEndpoint uses when reporting expiry times.
            OAuthAuthorizationServerOptions oAuthServerOptions = new OAuthAuthorizationServerOptions
            {
                AllowInsecureHttp = true,
                TokenEndpointPath = new PathString("/api/token"),
                Provider = new AuthorizationServerProvider(),
                
                AccessTokenExpireTimeSpan = SupervisorConstants.TOKEN_EXPIRATION,

                // Refresh token provider which creates and receives refresh tokens for client 
                RefreshTokenProvider = new SimpleRefreshTokenProvider()
            };

            // Setup Authorization Server. 
            appBuilder.UseOAuthAuthorizationServer(oAuthServerOptions);

            // Validates the bearer tokens that the authorization server above has issued.
            appBuilder.UseOAuthBearerAuthentication(new OAuthBearerAuthenticationOptions()
            {
                // Support bearer authentication.
                Provider = new OAuthBearerAuthenticationProvider()
            });

            // Swagger
            string xmlFile = Assembly.GetExecutingAssembly().GetName().Name + ".xmldoc";
            // The XML comments file must sit in the base directory, named after the assembly with
            // the .xmldoc extension.
            string xmlPath = Path.Combine(AppContext.BaseDirectory, xmlFile);

            config.EnableSwagger(c =>
            {
                c.SingleApiVersion("v1", "Televis GO API");
                c.IncludeXmlComments(xmlPath);
            })
            .EnableSwaggerUi();

            // Filter Registrations
            // To filter based only on a single controller or an action, mark a class or method with [myfilter] attribute instead.
            config.Filters.Add(new SupervisorAvailableAttribute());
            config.Filters.Add(new CultureAttribute());
            config.Filters.Add(new AuthorizeUserAttribute());
            config.Filters.Add(new AuthorizeSessionAttribute());
            config.Filters.Add(new UserPasswordAliveAttribute());
            config.Filters.Add(new SessionKeepAliveFilterAttribute());
            
            // Bind DateTime parameters.
            config.BindParameter(typeof(DateTime), new DateTimeModelBinder());

            appBuilder.UseWebApi(config);

            // Both null and default values (such as 0 and false) are left out of JSON responses,
            // so clients must read an absent field as its default.
            config.Formatters.JsonFormatter.SerializerSettings.NullValueHandling = NullValueHandling.Ignore;
            config.Formatters.JsonFormatter.SerializerSettings.DefaultValueHandling = DefaultValueHandling.Ignore;

            Tracer.Trace(TraceLevel.Information.Scope(TraceScopes.Web), "WebApiConfiguration.Configuration Listener configuration completed.");
        }
    }
}
