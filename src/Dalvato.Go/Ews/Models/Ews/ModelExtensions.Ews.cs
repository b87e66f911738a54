using Dalvato.Go.Ews.Helpers;
using Dalvato.Go.Ews.Models.Ews;
using Newtonsoft.Json;

namespace Dalvato.Go.Ews.Models.Ews
{
    public static partial class ModelExtensions
    {
        /// <summary>
        /// Provides "[a=1;b=2]" for testing purposes.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string SubscribedIdList(this Subscribe item)
        {
            // Throws when Filter or Ids is null; callers reach it only with stored subscriptions
            // that carry ids.
            return $"[{StringHelper.Listing( item.Filter.Ids.Id, ",")}]";
        }

        /// <summary>
        /// Provides "[a=1; b=2]" for testing purposes.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string ToOneLiner(this AlarmEventAcknowledge item)
        {
            // The text is left without a closing bracket.
            return $"[{nameof(item.Id)}={item.Id}";
        }

        /// <summary>
        /// Provides "[a=1; b=2]" for testing purposes.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string ToOneLiner(this AlarmEventAcknowledgeResponse item)
        {
            return $"[{item.Result.ToOneLiner()}"; 
        }

        /// <summary>
        /// Provides "[a=1; b=2]" for testing purposes.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string ToOneLiner(this DeviceContainerResponse item)
        {
            return $"[{item.Containeritem.ToString()}"; 
        }

        /// <summary>
        /// Provides "[a=1; b=2]" for testing purposes.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string ToOneLiner(this GetNotification item)
        {
            return $"[{nameof(item.SubscriptionId)}={item.SubscriptionId};{nameof(item.NotificationId)}={item.NotificationId}";
        }

        /// <summary>
        /// Provides "[a=1; b=2]" for testing purposes.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string ToOneLiner(this GetNotificationResponse item)
        {
            // Throws when Events is null; GetNotification always sets it before logging.
            return $"[{nameof(item.SubscriptionId)}={item.SubscriptionId};{nameof(item.NotificationId)}={item.NotificationId};{nameof(item.Events)}={item.Events.ToOneLiner()}]";
        }

        /// <summary>
        /// Provides "[a=1; b=2]" for testing purposes.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string ToOneLiner(this ItemChangedEvents item)
        {
            // Throws when AlarmEvents is null; both mappers always give it a value.
            var alarmEvents = item.AlarmEvents.AlarmEvent;
            var valueChangedEvents = item.ValueChangedEvents;
            return $"[{nameof(valueChangedEvents)}={JsonConvert.SerializeObject(valueChangedEvents)};{nameof(alarmEvents)}={JsonConvert.SerializeObject(alarmEvents)}";
        }

        /// <summary>
        /// Provides "[a=1; b=2]" for testing purposes.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string ToOneLiner(this Renew item)
        {
            return $"[{nameof(item.SubscriptionId)}={item.SubscriptionId};{nameof(item.Expires)}={item.Expires}";
        }

        /// <summary>
        /// Provides "[a=1; b=2]" for testing purposes.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string ToOneLiner(this RenewResponse item)
        {
            return $"[{nameof(item.SubscriptionId)}={item.SubscriptionId};{nameof(item.Expires)}={item.Expires}";
        }

        /// <summary>
        /// Provides "[a=1; b=2]" for testing purposes.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string ToOneLiner(this Subscribe item)
        {
            // Throws when Filter is null, and it runs before Subscribe checks the request for
            // null.
            return $"[{nameof(item.Filter)}={{{item.Filter.ToOneLiner()}}};{nameof(item.Mode)}={item.Mode};{nameof(item.Expires)}={item.Expires}]";
        }

        /// <summary>
        /// Provides "[a=1; b=2]" for testing purposes.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string ToOneLiner(this SubscribeResponse item)
        {
            return $"[{nameof(item.SubscriptionId)}={item.SubscriptionId};{nameof(item.Expires)}={item.Expires}{item.ResultsToOneLiners()}]";
        }

        /// <summary>
        /// Provides "[a=1; b=2]" for testing purposes.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string ToOneLiner(this Unsubscribe item)
        {
            return $"[{nameof(item.SubscriptionId)}={item.SubscriptionId}]";
        }

        /// <summary>
        /// Provides "[a=1; b=2]" for testing purposes.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static string ToOneLiner(this UnsubscribeResponse item)
        {
            return $"[{nameof(item.SubscriptionId)}={item.SubscriptionId}]";
        }
    }
}
