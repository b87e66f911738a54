// The framework's System.Web comes in under the alias sysweb: Dalvato.Go holds the product's own
// System.Web (033/036), whose type names are the same.
extern alias sysweb;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Ews.Helpers;
using System;
using System.IO;
using System.ServiceModel;
using HttpContext = sysweb::System.Web.HttpContext;
using System.Xml;
using Dalvato.Go.Ews.Helpers;

namespace Dalvato.Go.Ews.Services
{
    public static class ImplementationSettings
    { 
        #region GetUpdatedAlarmEvents implementation choices

        /// <summary>
        /// The server's window to buffer a set of data from the back-end: all requests within this window
        /// are served from the same data till the window ends, then new data is fetched from the back-end.
        /// This technique is known as the "stale data pattern".
        /// </summary>
        public static readonly TimeSpan GetUpdatedAlarmEventsRefreshWindow = TimeSpan.FromHours(6);

        #endregion

        #region Subscriptions implementation choices

        public static readonly TimeSpan SubscriptionExpirationDefault = TimeSpan.FromMinutes(10);
        public static readonly TimeSpan SubscriptionExpirationMaximum = TimeSpan.FromDays(1);

        public static string AppDataFolder
        {
            get
            {
                // Caches the resolved path; this check is not locked, so two first callers may
                // both resolve it, and both get the same result.
                if (!string.IsNullOrWhiteSpace(appDataFolder))
                {
                    return appDataFolder;
                }

                appDataFolder = HttpContext.Current.Server.MapPath("~/App_Data");
                if (!Directory.Exists(appDataFolder))
                {
                    Directory.CreateDirectory(appDataFolder);
                }

                return appDataFolder;
            }
        }

        private static string appDataFolder;
        /// <summary>
        /// Initialized when the class is first touched, so the first access needs a live
        /// HttpContext for AppDataFolder to resolve the path.
        /// </summary>
        public static readonly string SubscriptionsFolder =
            Path.Combine(AppDataFolder, "Subscriptions");

        #endregion

        #region Public (Helpers to Implementation)

        /// <summary>
        /// Maps a client expiration string to a lifetime: blank gives 10 minutes, "0" gives 1 day,
        /// an xs:duration is capped at 1 day (for example "PT48H" becomes 1 day), and anything
        /// unparseable becomes an InvalidExpiration fault.
        /// </summary>
        public static Result<TimeSpan, FaultException> ExtractSubscriptionBoundedExpiration(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return SubscriptionExpirationDefault;
            }
            if (value == "0")
            {
                return SubscriptionExpirationMaximum;
            }
            try
            {
                // XmlConvert expects ISO 8601 duration syntax such as "PT30M", not "00:30:00"; a
                // negative duration parses and is returned unchanged.
                var tsExpiration = XmlConvert.ToTimeSpan(value);
                return tsExpiration > SubscriptionExpirationMaximum ? SubscriptionExpirationMaximum : tsExpiration;
            }
            catch
            {
                return FaultCodes.InvalidExpiration.ToFaultException(
                    $"Expiration value '{value}' is not valid");
            }
        }

        #endregion
    }
}
