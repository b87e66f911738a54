using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Dalvato.Go.Business.UserActivityLogging.Descriptors;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.UserActivityLogging
{
    /// <summary>
    /// Logs what users do: each activity becomes a <see cref="UserActivityEvent"/>, traced and
    /// handed to <see cref="Store"/> (the persistence's SaveUserActivityEvent), when one is set.
    /// </summary>
    public sealed class UserAction
    {
        public static UserAction Instance { get; } = new UserAction();

        private UserAction()
        {
        }

        /// <summary>
        /// Where the events are kept.
        /// </summary>
        public Action<UserActivityEvent> Store { get; set; }

        /// <summary>
        /// Logs an activity described by <paramref name="tracingMessage"/>, a format whose
        /// arguments are <paramref name="args"/>; an argument that is a list gives its items, and one
        /// that is a record of the project's (a struct such as StartStopInfo) gives each property's
        /// name and value, for the formats' "{{{0}}} {1} {{{2}}} {3}" label and value pairs.
        /// </summary>
        public UserActivityEvent Trace(User user, UserActivityLoggingType type, string tracingMessage, params object[] args)
        {
            var flat = new List<object>();
            foreach (object arg in args ?? new object[0])
            {
                if (arg is IEnumerable items && !(arg is string))
                    flat.AddRange(items.Cast<object>());
                else if (arg is ValueType && !(arg is Enum) && arg.GetType().Assembly != typeof(object).Assembly)
                    flat.AddRange(arg.GetType().GetProperties().SelectMany(property => new[] { property.Name, property.GetValue(arg) }));
                else
                    flat.Add(arg);
            }

            return Log(user, type.ToString(), string.Format(CultureInfo.InvariantCulture, tracingMessage, flat.ToArray()));
        }

        /// <summary>
        /// Logs an activity given by its descriptor; its text is kept in the invariant culture.
        /// </summary>
        public UserActivityEvent Trace(User user, UserActivityDescriptor descriptor)
        {
            return Log(user, descriptor.GetType().Name, descriptor.Translate(CultureInfo.InvariantCulture));
        }

        private UserActivityEvent Log(User user, string activityName, string properties)
        {
            var activityEvent = new UserActivityEvent { Timestamp = DateTime.Now };
            activityEvent.SetUser(user);
            activityEvent.SetActivity(Guid.NewGuid(), activityName, properties);
            Tracer.Trace(TraceScope.InformationScope, this, $"{activityEvent.UserName} ({activityEvent.UserGroup}): {activityName} {properties}");
            Store?.Invoke(activityEvent);
            return activityEvent;
        }
    }
}
