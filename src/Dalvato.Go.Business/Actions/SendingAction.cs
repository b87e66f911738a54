/*
 * Turns event data (alarm contexts, messages, plain strings or subject-and-body pairs) into a
 * Message for this action's router and sends it from a scheduled task. While events are queued,
 * MayEnqueue and Aggregate build the combined message under the base class's QueueSynchronization
 * lock by appending each new event's body to the queued one, and they refuse an event whose merged
 * body the router rejects. CreateTask and ComputeTaskName adapt the scheduled task to alarm and
 * LIFETEST messages. Task waits for the router to be idle, resolves connections into the shared
 * Settings, and maps the send result to retry or no-retry outcomes.
 */
using System;
using System.Linq;
using System.Threading;
using Dalvato.Go.Business.Connections;
using Dalvato.Go.Routing.Common;
using Dalvato.Go.Business.Alarms;
using Dalvato.Go.Business.Templates;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Exceptions;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Scheduler.Retries;
using Dalvato.Go.Scheduler.ScheduledActions;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Actions
{
    /// <summary>
    ///   Represents a sending action that may be performed manually or by the engine.
    /// </summary>
    public sealed class SendingAction : AlarmManagingBusinessAction<SendingSettings, Message>
    {
        #region Fields

        /// <summary>
        /// Merge timeout per route type: Email, SmsViaModem and Twin each read their own generic
        /// setting, and QueueMergeTimeoutDefault is passed alone ahead of the pairs.
        /// </summary>
        private static readonly Map<EnumeratedRouteType, GenericSetting<TimeSpan>> QueueMergeTimeoutMap =
            new Map<EnumeratedRouteType, GenericSetting<TimeSpan>>(

                GenericSettings.QueueMergeTimeoutDefault,

                EnumeratedRouteType.Email, 					GenericSettings.QueueMergeTimeoutEmail,
                EnumeratedRouteType.SmsViaModem, 		    GenericSettings.QueueMergeTimeoutSms,
                EnumeratedRouteType.Twin, 					GenericSettings.QueueMergeTimeoutTwin
            );



        #endregion


        #region Properties

        /// <summary>
        ///   The template on which to retrieve subject and body of email and sms
        ///   if the linked action is effectively an Alarm action.
        /// </summary>
        private AlarmMessageTemplate AlarmTemplate { get; }

        /// <summary>
        ///   The router to use.
        /// </summary>
        private Router Router => ((SendingActionType)Type).Router;

        #endregion


        #region Behaviors

        /// <inheritdoc/>
        public override bool HasValidSettings()
        {
			// Validates the serialized settings, which is the recipient string, against the
			// router's address rules.
			return Router.ValidateAddresses(SerializeSettings());
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref="SendingAction"/> class.
        /// </summary>
        /// <param name="type">The action type to derive this action from. Must not be <c>null</c>.</param>
        /// <exception cref="ArgumentNullException">When <paramref name="type"/> is <c>null</c>.</exception>
        internal SendingAction(SendingActionType type, AlarmMessageTemplate alarmTemplate = null)
            : base(type)
        {
            // May be null; PrepareData then falls back to the action type's template and then to
            // AlarmMessageTemplate.Default.
            AlarmTemplate = alarmTemplate;
        }

        /// <inheritdoc/>
        protected override TimeSpan QueueMergeTimeout => Router != null ? (TimeSpan)QueueMergeTimeoutMap[Router.RouteType] : TimeSpan.Zero;


        /// <inheritdoc/>
        protected override Message Aggregate<E>(Message executionData, E eventData)
        {
            // The separator comes from the action type's template or the default one; the
            // instance's AlarmTemplate is not consulted here.
            string separator = (((SendingActionType)Type).AlarmTemplate ??
                               AlarmMessageTemplate.Default).Separator;

            var eventMessage = PrepareData(eventData);
            // An event that cannot be turned into a message leaves the merged data untouched.
            if (eventMessage == null)
            {
                return executionData;
            }

            // Only the body grows; id, recipient and subject stay those of the first queued
            // message. For example, bodies "A" and "B" give "A" + separator + "B".
            return new Message(executionData.Id, executionData.Recipient,
                executionData.Subject, executionData.Body + separator + eventMessage.Body);
        }

        /// <inheritdoc/>
        protected override string ComputeTaskName(ActionExecutionContext<Message> context)
        {
            // Only the first event decides the naming, so EventData must hold at least one item;
            // the listing covers every AlarmContext in the batch.
            if (context.EventData[0] is AlarmContext)
            {
                var alarmContexts = context.EventData.OfType<AlarmContext>();
                var alarmList =
                    StringHelper.Listing(
                        alarmContexts.Select(c => c.ToString()));
                return Name + " (" + alarmList + ")";
            }
            else if (context.ExecutionData.Body.ContainsInvariant("LIFETEST"))
            {
                return Name + " (LIFETEST)";
            }
            else
            {
                return base.ComputeTaskName(context);
            }
        }

        /// <inheritdoc/>
        protected override FunctionalActivityScheduledTask<ActionExecutionContext<Message>> CreateTask(ActionExecutionContext<Message> context)
        {
            // No execution data means no task: null is returned without calling the base.
            if (context.ExecutionData == null)
            {
                return null;
            }

            var task = base.CreateTask(context);

            // A LIFETEST message replaces the base retry strategy with a back-off built from the
            // Twin life-test duration and retry timeout settings.
            if (context.ExecutionData.Body.ContainsInvariant("LIFETEST"))
            {
                //retry policy is reduced compared to normal application 
                task.RetryStrategy = RetryStrategies.BackOffWithJitter((TimeSpan)GenericSettings.TwinLifeTestActionDuration, (TimeSpan)GenericSettings.TwinLifeTestRetryTimeout);
            }

            return task;
        }

        /// <inheritdoc/>
        protected override bool MayEnqueue<E>(E eventData)
        {
            // Holds the queue lock so the queued data cannot change while the would-be merged
            // message is built.
            lock (QueueSynchronization)
            {
                Message executionData;
                // With events already queued, the candidate is the queued data merged with the new
                // event; otherwise it is the new event prepared alone.
                if (EventDataQueue.Count > 0)
                {
                    executionData = GetQueuedExecutionData();
                    executionData = Aggregate(executionData, eventData);
                }
                else
                {
                    executionData = this.PrepareData(eventData);
                }

                // The event is accepted only if a message was produced and the router accepts its
                // body.
                return executionData != null && Router.ValidateMessageBody(executionData.Body);
            }
        }

        /// <inheritdoc/>
        protected override Message PrepareData<E>(E eventData)
        {
            // Equals is used so the check also works when E is a value type.
            if (Equals(eventData, null))
            {
                Tracer.Trace(TraceLevel.Debug, this, "PrepareData", new object[] { null }, "Event data is NULL. Nothing to do with.");
                return null;
            }

            if (Settings == null)
            {
                Tracer.Trace(TraceLevel.Info, this, "PrepareData", new object[]{eventData}, "Settings are NULL or empty. Nothing to do with.");
                return null;
            }

            // Recipients default to the settings; only a Message event replaces them with its own
            // recipient.
            var recipients = Settings.Recipients;
            string subject = null;
            string body = null;
            var sendingActionType = (SendingActionType)Type;

            switch (eventData)
            {
                case AlarmContext context:
                    var composed = (AlarmTemplate ?? sendingActionType.AlarmTemplate
                                            ?? AlarmMessageTemplate.Default).Compose(context);
                    // When the composed alarm has no subject, the plant name is used.
                    subject = composed.Subject ?? GenericSettings.PlantName.Value;
                    body = composed.Body;
                    break;
                case Message message:
                    recipients = message.Recipient;
                    subject = message.Subject;
                    body = message.Body;
                    break;
                case string prebuiltMessage:
                    // A plain string has no subject, so an empty one is used; an empty subject
                    // still counts as valid below.
                    subject = string.Empty;
                    body = prebuiltMessage;
                    break;
                case SubjectAndMessage subjectAndMessage:
                    // Null parts become empty so this case always yields a message.
                    subject = subjectAndMessage.Subject ?? string.Empty;
                    body = subjectAndMessage.Body ?? string.Empty;
                    break;
            }

            // Both parts must be non-null. An unrecognized event type leaves both null, and so
            // does a Message whose own subject or body is null; both end here with the wrong-type
            // trace.
            if (subject != null && body != null)
            {
                // Id 0 is given to every prepared message.
                return new Message(0, recipients, subject, body);
            }
            else
            {
                Tracer.Trace(TraceLevel.Debug, this, "PrepareData", new object[] { eventData },
                    "Wrong type when preparing data: it should be either of " +
                    "AlarmContext, Message or String types (" + eventData.GetType().Name + " was provided).");

                return null;
            }
        }

        /// <inheritdoc/>
        protected override TaskResult Task(ScheduledTaskContext<ActionExecutionContext<Message>> context)
        {
            const string methodName = "Task";
            object[] args = { context };

            // Fallback text keeps trace lines readable for unnamed actions.
            String logName = Name ?? "<UNNAMED SENDING ACTION>";

            try
            {
                // the messages to send are the execution data of the actions
                var messageToSend = context.State.ExecutionData;
                // A missing message cannot become sendable, so no retry is requested.
                if (messageToSend == null)
                {
                    Tracer.Trace(TraceLevel.Debug, this, methodName, args, logName + "'s message is null");
                    return TaskResult.CompletedWithFailureNoRetry;
                }

                // the actions are of router-binded types
                if (!(Type is SendingActionType actionType))
                {
                    Tracer.Trace(TraceLevel.Debug, this, methodName, args, logName + "'s action type is null");
                    return TaskResult.CompletedWithFailureNoRetry;
                }

				// check that the router is not already sending
                const int timeoutInSeconds = 1;
                // Polls the router once per second until it is idle or RouterEstimatedTimeout has
                // elapsed; with a 30-second setting that is about 30 checks, and each one blocks
                // the current thread.
                var sendingTimeout = DateTime.Now + (TimeSpan)GenericSettings.RouterEstimatedTimeout;
                while (actionType.Router.IsSending && DateTime.Now < sendingTimeout)
                {
                    Thread.Sleep(timeoutInSeconds * 1000);
                }

                // Still busy after the wait: the task fails but may be retried.
                if (actionType.Router.IsSending)
                {
                    // this router was busy, it will reschedule sending the current message later
                    Tracer.Trace(TraceLevel.Info, this, methodName, args,
						String.Format("{0} found the router busy for more than {1}. Retrying later.",
                        logName, GenericSettings.RouterEstimatedTimeout.Value));
                    return TaskResult.CompletedWithFailureCanRetry;
                }

				if (Settings == null)
                {
                    Tracer.Trace(TraceLevel.Debug, this, methodName, args, logName + " has <null> settings. Aborted.");
                    return TaskResult.CompletedWithFailureNoRetry;
                }

                // Connections are resolved for this recipient on every run and written into the
                // shared Settings object, replacing the previous value.
                Settings.Connections = ConnectionFactory.GetConnection(actionType.Router, messageToSend.Recipient);

                // A null result is only traced; the send below is still attempted with null
                // connections.
                if (Settings.Connections == null)
                {
                    Tracer.Trace(TraceLevel.Debug.Scope(TraceScopes.Routers), $"Connections for router {actionType.Router.RouteType} are null.");
				}

                // During the first TwinNumberOfIpAddressOnlyAttempts slots, the second connection
                // is dropped. With a setting of 2, slots 0 and 1 send without it and slot 2 keeps
                // it.
                if (Router.RouteType == EnumeratedRouteType.Twin && context.SlotsAttempted < (int)GenericSettings.TwinNumberOfIpAddressOnlyAttempts)
                {
                    if (Settings.Connections is { Length: >= 2 })
                    {
                        Settings.Connections[1] = null; // Twin IP only (no SMS) for first attempts
                    }
                }

                // A false result from the router is treated as a transient failure and allows a
                // retry.
                return actionType.Router.Send(messageToSend, Settings.Connections, true) ?
                    TaskResult.CompletedWithSuccess : TaskResult.CompletedWithFailureCanRetry;
            }
            catch (Exception ex)
            {
                // Any exception is logged with its details and reported as retryable, so it never
                // propagates to the scheduler.
                Tracer.Trace(TraceLevel.Debug, this, methodName, args,
                    $"Exception thrown while executing a sending action: {ex}.", ex);
                return TaskResult.CompletedWithFailureCanRetry;
            }
        }

        #endregion
    }
}
