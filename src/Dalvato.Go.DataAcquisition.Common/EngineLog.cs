/*
 * Static, process-wide engine log kept in memory. AddMessage and AddMessage4Analysis filter by the
 * AllowedClasses bit mask, tag each call with a running "[MSG:n]" counter and mirror selected
 * classes to Tracer. Then, under a lock, they raise ItemRegistration and push the item into a
 * 1024-entry queue that discards its oldest entry when full. TraceException and TraceObject both
 * end in AddMessage: exceptions become a header, message and stack trace per level of the
 * inner-exception chain, and objects are logged as their XML serialization. All state is static
 * and shared by every caller.
 */
using System;
using System.Collections.Generic;

using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Trace;

namespace Dalvato.Go.DataAcquisition.Common
{
    #region EngineLog

    public static class EngineLog
    {
        #region Constants

        /// <summary>
        /// Capacity of the in-memory log; once reached, each new item evicts the oldest one.
        /// </summary>
        private const int SIZE_OF_QUEUE = 1024;

        private const string COUNTER_MESSAGE_PRE = "[MSG:";

        private const string COUNTER_MESSAGE_POST = "]";

        /// <summary>
        /// The chain is followed while the level is below 20, so levels 0 through 20 are logged: at
        /// most 21 exceptions per call.
        /// </summary>
        private const int MAX_RECURSION_LEVEL = 20;

        #endregion

        #region Public methods

        public static void AddMessage4Analysis(EngineLogClass logClass, params string[] messages)
        {
            // This variant also does nothing unless acquisitions activity logging is enabled in
            // the generic settings.
            if (!(bool)GenericSettings.EnableAcquisitionsActivityLogging)
                return;

            // A message passes if any of its class bits is allowed; for example Error|SensibleInfo
            // passes when only Error is allowed.
            if ((_allowedClasses & logClass) == 0)
            {
                return;
            }

            var id = new List<string>();
            // The counter advances once per accepted call, so every string of one call shares the
            // same number.
            var counterMessage = COUNTER_MESSAGE_PRE + _debugMessageCount++ + COUNTER_MESSAGE_POST;
            id.Add(counterMessage);
            foreach (var message in messages)
            {
                // Null strings are replaced in the stored list only; the Tracer calls below still
                // receive the original null.
                if (message == null)
                {
                    id.Add("NULL MESSAGE IN ENGINE LOG");
                }
                else
                {
                    id.Add(message);
                }

                // Tracing happens per string, so a call with three strings produces three trace
                // lines.
                if ((logClass & EngineLogClass.Error) == EngineLogClass.Error)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.AcquisitionsActivity), message);
                }

                if ((logClass & EngineLogClass.SensibleInfo) == EngineLogClass.SensibleInfo)
                {
                    Tracer.Trace(TraceLevel.Info.Scope(TraceScopes.AcquisitionsActivity), message);
                }
            }

            var logItem = new EngineLogItem(logClass, id);

            // The event is raised inside the lock and before the enqueue, so handlers see the item
            // before it is queued and block other writers while they run.
            lock (MessagesSynch)
            {
                OnItemRegistration(logItem);
                _messages.Enqueue(logItem);
            }
        }

        /// <summary>
        /// Same path as AddMessage4Analysis, but with no settings check, only Error entries traced,
        /// and the Dam trace scope.
        /// </summary>
        public static void AddMessage(EngineLogClass logClass, params string[] messages)
        {
            if ((_allowedClasses & logClass) == 0)
            {
                return;
            }

            var id = new List<string>();
            var counterMessage = COUNTER_MESSAGE_PRE + _debugMessageCount++ + COUNTER_MESSAGE_POST;
            id.Add(counterMessage);
            foreach (var message in messages)
            {
                if (message == null)
                {
                    id.Add("NULL MESSAGE IN ENGINE LOG");
                }
                else
                {
                    id.Add(message);
                }

                if ((logClass & EngineLogClass.Error) == EngineLogClass.Error)
                {
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Dam), message);
                }
            }

            var logItem = new EngineLogItem(logClass, id);

            lock (MessagesSynch)
            {
                OnItemRegistration(logItem);
                _messages.Enqueue(logItem);
            }
        }

        /// <summary>
        /// Re-directs an exception to the log
        /// </summary>
        /// <param name="logClass"></param>
        /// <param name="ex"></param>
        public static void TraceException(EngineLogClass logClass, Exception ex)
        {
            // Every entry written for this exception carries the Exception bit in addition to the
            // caller's classes.
            logClass |= EngineLogClass.Exception;
            // One id per top-level call, shared by the entries for all inner exceptions so they
            // can be grouped.
            TraceException(logClass, ex, EXCEPTION_ID++, 0);
        }

        /// <summary>
        /// Writes the serialization of an object to the log
        /// </summary>
        /// <param name="logClass"></param>
        /// <param name="obj"></param>
        public static void TraceObject<T>(EngineLogClass logClass, T obj)
        {
            FastStringBuilder sb = new FastStringBuilder();
            // A null result is reported as "not serializable" instead of being written.
            string serializedString = XmlHelper.Serialize<T>(obj);
            string typeString = typeof (T).ToString();
            if (serializedString != null)
            {
                sb.Append("Serialization of ");
                sb.Append(typeString);
                sb.AppendLine(" :");
                sb.AppendLine(serializedString);
            }
            else
            {
                sb.Append(typeString);
                sb.AppendLine(" is not serializable");
            }

            AddMessage(logClass, sb.ToString());
        }

        #endregion

        #region Public members

        public static EngineLogClass AllowedClasses
        {
            get { return _allowedClasses; }
            set { _allowedClasses = value; }
        }

        /// <summary>
        /// Raised with a null sender for every accepted item, from inside the MessagesSynch lock.
        /// </summary>
        public static event EventHandler<EventArgs<EngineLogItem>> ItemRegistration;

        #endregion

        #region Private methods

        private static void TraceException(EngineLogClass logClass, Exception ex, int exceptionId, int recursionLevel)
        {
            // Message and stack trace are logged as separate entries after the header, so each
            // level yields up to three entries.
            var exceptionMessages = new[] { ex.Message, ex.StackTrace };
            var traceMessage = String.Format("DataAcquisitionExceprion Id:{0} Rec:{1}", exceptionId, recursionLevel);

            AddMessage(logClass, traceMessage);
            foreach (var message in exceptionMessages)
            {
                if (message != null)
                {
                    AddMessage(logClass, message);
                }
            }

            if ((ex.InnerException != null) && (recursionLevel < MAX_RECURSION_LEVEL))
            {
                // Only the depth changes on recursion; logClass and exceptionId stay the same down
                // the chain.
                recursionLevel++;
                TraceException(logClass, ex.InnerException, exceptionId, recursionLevel);
            }
        }

        private static void OnItemRegistration(EngineLogItem logItem)
        {
            if (ItemRegistration != null)
            {
                ItemRegistration(null, new EventArgs<EngineLogItem>(logItem));
            }
        }

        #endregion

        #region Private members

        /// <summary>
        /// FixedSizeQueue has no locking of its own; writes here are made under MessagesSynch.
        /// </summary>
        private static readonly FixedSizeQueue<EngineLogItem> _messages = 
            new FixedSizeQueue<EngineLogItem>(SIZE_OF_QUEUE);

        private static readonly object MessagesSynch = new object();
        private static EngineLogClass _allowedClasses = EngineLogClass.All;

        private static int _debugMessageCount;

        private static int EXCEPTION_ID;

        #endregion
    }
    #endregion

    #region EngineLogItem

    /// <summary>
    /// Pairs a log class with the strings of one call; when built by EngineLog, the first string is
    /// the "[MSG:n]" counter tag.
    /// </summary>
    public class EngineLogItem
    {
        #region Private members

        private List<string> _descriptions;

        private EngineLogClass _logClass;
 
        #endregion

        #region Constructors

        /// <summary>
        /// The list is stored by reference, so later changes to it are visible through
        /// Descriptions.
        /// </summary>
        public EngineLogItem(EngineLogClass logClass, List<string> descriptions)
        {
            _logClass = logClass;
            _descriptions = descriptions;
        }
        #endregion

        #region Public members

        public List<string> Descriptions
        {
            get { return _descriptions; }
        }

        public EngineLogClass LogClass
        {
            get { return _logClass; }
        }

        #endregion
    }

    #endregion
}
