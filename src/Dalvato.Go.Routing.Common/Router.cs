/*
 * Sends a message through one or more connections on a background thread, trying each router
 * manager in turn against the available connections. Send stores the message and connections in
 * shared properties and starts ThreadLoopFunction. That function splits the recipients, gives one
 * recipient to each manager, and asks LoopOnConnections to try the connections until one succeeds.
 * When the thread ends, ThreadClosureActions clears SendingThread, turns each manager's
 * RoutingReport into an ErrorCode and raises SendingCompleted. The synchronous Send overloads
 * subscribe to that event before starting the thread, then wait on an AutoResetEvent bounded by
 * the general send timeout; _sendingSynchronization allows at most one sending thread per router
 * at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Diagnostics;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.UIData;
using Dalvato.Go.Constants;

using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.BusinessObjects.Recipients;

using Tracer = Dalvato.Go.Trace.Tracer;
using TraceScope = Dalvato.Go.Trace.TraceScope;
using TraceLevel = Dalvato.Go.Trace.TraceLevel;
using Activity = Dalvato.Go.Common.Helpers.Activity;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Routing.Common
    {
    /// <summary>
    /// Subclasses supply address and body validation, the medium compatibilities, the UI data and
    /// the managers, while this base class owns the threading, the per-manager reports and the
    /// completion event.
    /// </summary>
    public abstract class Router : IDisposable
        {
        /// <summary>
        /// When set, the synchronous Send(message, connections, true) invokes it through
        /// Activity.YouHaveTwoMinutes after a failed or timed-out send; the other Send overloads do
        /// not call it.
        /// </summary>
        public Action<Message> ActivityOnSendFailure;

        #region Properties
        /// <summary>
        /// Raised on the sending thread once per send, after SendingThread has been cleared, with
        /// one ErrorCode per router manager in manager order, so handlers may already start a new
        /// Send.
        /// </summary>
        public event EventHandler<EventArgs<ErrorCode[]>>   SendingCompleted;

        /// <summary>
        /// An object is returned for each configuration item
        /// </summary>
        public UIData ConfigurationData {  get { return new UIData(new IUIable[] { this.RouterData }); } }

        /// <summary>
        /// Flagging routers that are in the middle of an activity
        /// </summary>
        public bool   IsSending	{ get { return this.SendingThread != null; } }

        /// <summary>
        /// Built lazily from RouterManagersInitialization on first access and cached; after Dispose
        /// clears the cache the next access builds a fresh set. The getter takes no lock.
        /// </summary>
        internal RouterManager[] RouterManagers
            {
            get
                {
                if (this._routerManagers == null)
                    this._routerManagers = this.RouterManagersInitialization;
                return this._routerManagers;
                }
            }

        public RouterTracer Tracer { get; private set; }
        #endregion

        public abstract bool ValidateAddresses(string recipients);
        public abstract bool ValidateMessageBody(string message);
        public abstract MediumCompatibility[] ConnectionCompatibility { get; }
        public abstract Guid Id { get; }
        public abstract short NameKey { get; }
        public abstract EnumeratedRouteType RouteType { get; }
        protected abstract RouterData RouterData { get; }
        /// <summary>
        /// Its array length fixes how many recipients a send can route and how many ErrorCodes
        /// SendingCompleted carries.
        /// </summary>
        protected abstract RouterManager[] RouterManagersInitialization { get; }

        #region Private and protected statements
        protected const string ASamplePhoneNumber = "+393280000000";
        private const int TracerSize = 100;
        /// <summary>
        /// Holds the last finished sending thread and is the lock object in ThreadClosureActions;
        /// the constructor gives it an empty placeholder thread so the first lock has an object to
        /// lock on.
        /// </summary>
        private Thread _keepTheThreadAlive;
        private RouterManager[] _routerManagers;

        /// <summary>
        /// Searched linearly by GetErrorCode; a RoutingReport missing here, such as NoRouted, falls
        /// back to the same code listed for UnknownFailure.
        /// </summary>
        private readonly Pair<RoutingReport, string>[] _reportMap = new Pair<RoutingReport, string>[]
            {
            new Pair<RoutingReport, string>(RoutingReport.AuthenticationFailure,     "APP90004"),
            new Pair<RoutingReport, string>(RoutingReport.ProviderConnectionFailure, "APP90010"),
            new Pair<RoutingReport, string>(RoutingReport.ServerConnectionFailure,   "APP90002"),
            new Pair<RoutingReport, string>(RoutingReport.HandshakingFailure,        "APP90003"),
            new Pair<RoutingReport, string>(RoutingReport.MessageAborted,            "APP90008"),
            new Pair<RoutingReport, string>(RoutingReport.MessageFailure,            "APP90007"),
            new Pair<RoutingReport, string>(RoutingReport.ReceiverFailure,           "APP90006"),
            new Pair<RoutingReport, string>(RoutingReport.SenderFailure,             "APP90005"),
            new Pair<RoutingReport, string>(RoutingReport.UnknownFailure,            "APP90009"),
            new Pair<RoutingReport, string>(RoutingReport.SMSCIsVoid,                "APP90011"),
            };
        #endregion

        #region Constructors and desctructors
        /// <summary>
        /// Starts idle with no sending thread, so IsSending is false until a Send starts one.
        /// </summary>
        public Router ()
            {
            this.SendingThread     = null;
            this._keepTheThreadAlive = new Thread(delegate() { } );
            this.Tracer            = new RouterTracer(TracerSize);
            }

        /// <summary>
        /// Runs under the send lock, so it waits while a synchronous Send holds that lock; it
        /// aborts the sending thread if one exists and then lets every manager abort its own work,
        /// which builds the managers if they were not built yet.
        /// </summary>
        public void AbortSending()
            {
            lock (this._sendingSynchronization)
                {
                if (this.SendingThread != null)
                    this.SendingThread.Abort();
                foreach (RouterManager manager in this.RouterManagers)
                    manager.SpecializedAbortSending();
                }
            }

        /// <summary>
        /// Disconnects each non-null current connection, then disposes and clears the managers; a
        /// second call finds both cleared and does nothing more.
        /// </summary>
        public void Dispose()
            {
            if (this.CurrentConnections != null)
                {
                foreach ( IConnection c in this.CurrentConnections.Where(c => c != null))
                    c.Disconnect(false);

                this.Tracer.Enqueue("Router disposing. CurrentConnections are being set to NULL.");
                this.CurrentConnections = null;
                }

            if (this._routerManagers == null)
                return;

            // Clearing the cache before disposing means a later RouterManagers access builds new
            // managers instead of returning disposed ones.
            RouterManager[] localManagers = this._routerManagers;
            this._routerManagers = null;
            for (int i = 0; i < localManagers.Length; i++)
                {
                localManagers[i].Dispose();
                localManagers[i] = null;
                }
            }

        #endregion

        #region Send-related methods
        /// <summary>
        /// Example: with two connection compatibilities and recipients that fail validation, the
        /// result is [None, None], one entry per ConnectionCompatibility item.
        /// </summary>
        public virtual MediumCompatibility[] RequiredMediumCompatibility(string recipients)
            {
            if (this.ValidateAddresses(recipients))
                return this.ConnectionCompatibility;

            // Never true, because address verification is preliminary to the send itself.
            // It is still a simple guard.
            MediumCompatibility[] retVal = new MediumCompatibility[this.ConnectionCompatibility.Length];
            for (int i = 0; i < retVal.Length; i++) 
                retVal[i] = MediumCompatibility.None;

            return retVal;
            }

        /// <summary>
        /// Asynchronous send: returns false at once if a sending thread exists, otherwise records
        /// the message and connections for ThreadLoopFunction and starts it, returning true before
        /// any routing happens. message must be non-null because its subject and body are traced
        /// before the lock is taken.
        /// </summary>
        public bool Send(Message message, IConnection[] connections)
            {
            string descriptions = connections == null
                                ? "NULL"
                                : StringHelper.Listing<IConnection>(connections);

            this.Tracer.Enqueue("Asynchronous sending '" + message.OneLinerSubject + "' '" + message.OneLinerBody + "' through connections: " + descriptions);
            lock (_sendingSynchronization)
                {
                if (this.SendingThread != null)
                    {
                    this.Tracer.Enqueue("Asynchronous sending failed: no sending thread.");
                    return false;
                    }

                // The new thread reads these properties, so they have to be set before Start.
                this.CurrentMessage = message;
                this.CurrentConnections = connections;
                this.SendingThread = new Thread(this.ThreadLoopFunction);
                this.SendingThread.Start();
                return true;
                }
            }
        /// <summary>
        /// With synchronously false this just forwards to the asynchronous Send. Otherwise it holds
        /// the send lock for the whole wait and re-enters it in the inner Send, which works because
        /// Monitor locks are reentrant; other sends and AbortSending on this router wait until it
        /// returns.
        /// </summary>
        public bool Send(Message message, IConnection[] connections, bool synchronously)
            {
            lock (_sendingSynchronization)
                {
                try
                {
                    if (this.SendingThread != null)
                    {
                        return false;
                    }

                    if (!synchronously)
                        return this.Send(message, connections);

                    AutoResetEvent proceed = new AutoResetEvent(false);
                    bool sendSuccessfullyTerminated = false;

                    EventHandler<Dalvato.Go.Common.DataTypes.EventArgs<ErrorCode[]>> tempEventHandler = (sender, e) =>
                        {
                            // Success means at least one non-null code whose IsError is false; a
                            // list of only error codes or nulls gives false.
                            sendSuccessfullyTerminated = e.Value.Any(errorCode => errorCode != null && !errorCode.IsError);

                            if (!sendSuccessfullyTerminated)
                            {
                                IEnumerable<string> codes = e.Value.Select(code => code == null
                                                                                 ? "<NULL>"
                                                                                 : (code.IsError ? "Error" : "Info ") + " " + code.ErrorDescription);

                                this.Tracer.Enqueue("Synchronous send failed. Sending errors and info: " + StringHelper.Listing<string>(codes));
                            }
                            else
                                this.Tracer.Enqueue("Synchronous send terminated successfully.");

                            proceed.Set();
                        };

                    // Subscribing before the thread starts means a completion that arrives quickly
                    // still sets proceed.
                    this.SendingCompleted += tempEventHandler;
                    bool CallSuccessfullyExecuted = this.Send(message, connections);

                    // Waits at most GenericSettings.RouterGeneralSendTimeout; on timeout the
                    // result uses whatever the handler has set by then, which is false if it has
                    // not run.
                    this.Tracer.Enqueue(proceed.WaitOne((TimeSpan)GenericSettings.RouterGeneralSendTimeout)
                                    ? "Synchronous send terminated by its own."
                                    : "Synchronous send timed-out.");

                    this.SendingCompleted -= tempEventHandler;

                    // Example: a send that completes in time but whose codes are all errors gives
                    // true && false, so false.
                    bool agregatedSuccess = CallSuccessfullyExecuted && sendSuccessfullyTerminated;

                    // Implementation of the ability to react the "Ok-Retry" alert when an Email is being sent synchronously and it's a server that does not provide timeout communication.
                    if (!agregatedSuccess && this.ActivityOnSendFailure != null)
                    {
                        Activity.YouHaveTwoMinutes("Managing failure of " + message?.ToString(), () => this.ActivityOnSendFailure.Invoke(message));
                    }

                    return agregatedSuccess;
                }
                catch (Exception e)
                {
                    // Exceptions are traced and turned into false instead of reaching the caller.
                    this.Tracer.Enqueue($"Synchronous send. An exception occurred: {e}");
                    return false;
                }
            }
        }

        /// <summary>
        /// Returns false unless a subclass overrides it.
        /// </summary>
        public virtual bool SendTestWithConfig(Message message, Func<UIData, bool> configurationSetter, params IConnection[] connections)
            {
            return false;
            }

        /// <summary>Method thought to be synchronously invoked by external callers</summary>
        /// <param name="recipients">One or more recipients; multiple recipients are separated by semicolon as RouterConstants.ADDRESS_SEPARATOR</param>
        /// <param name="subject"></param>
        /// <param name="body"></param>
        /// <param name="connectionProvider">A callback to generate usable connections. The function pointer is passed through parameters</param>
        /// <returns></returns>
        public bool Send(string recipients, string subject, string body, List<string> attachmentFilesPaths, DefaultConnectionsGetter connectionsRetriever)
            {
            // Holds the send lock for validation, connection retrieval and the whole wait, so
            // concurrent calls on this router run one after another.
            lock (this._sendingSynchronization)
                {
                try
                    {
                    #region Using previously defined methods to address the issue

                    bool wasSentByRouter = false;
                    if (!this.ValidateAddresses(recipients))
                        {
                        return false;
                        }
                    // Because the addresses were just validated, this yields
                    // ConnectionCompatibility, which the callback uses to pick matching
                    // connections.
                    MediumCompatibility[] retVal = this.RequiredMediumCompatibility(recipients);
                    IConnection[] availableConnections = connectionsRetriever(retVal);
                    bool shouldSend = false;

                    if (availableConnections != null)
                        {
                        string text = $"Connection getter returned {availableConnections.Length} connection(s).";
                        this.Tracer.Enqueue(text);

                        // An array holding only nulls counts as no connection, so nothing is sent
                        // and the result is false.
                        if (availableConnections.Any(c => c != null))
                            shouldSend = true;
                        }
                    else
                        this.Tracer.Enqueue("Available connection array is NULL. (Did connection getter time-out?)");

                    #endregion

                    if (shouldSend)
                        {
                        // The message is built with id 0; attachments replace the default list
                        // only when a list is passed.
                        Message actualMessage = new Message(0, recipients, subject, body);
                        if (attachmentFilesPaths != null)
                            actualMessage.AttachmentFilesPath = attachmentFilesPaths;

                        AutoResetEvent proceed = new AutoResetEvent(false);
                        EventHandler<Dalvato.Go.Common.DataTypes.EventArgs<ErrorCode[]>> completionHandler = (routerSender, routerE) =>
                            {
                            if (routerE.Value.Any(errorCode => errorCode != null && !errorCode.IsError))
                                wasSentByRouter = true;

                            proceed.Set();
                            };
                        this.SendingCompleted += completionHandler;

                        // If the asynchronous Send refuses, the wait is skipped and
                        // wasSentByRouter stays false.
                        if (this.Send(actualMessage, availableConnections))
                            this.Tracer.Enqueue(proceed.WaitOne((TimeSpan)GenericSettings.RouterGeneralSendTimeout)
                                            ? "Synchronous send terminated by its own."
                                            : "Synchronous send timed-out.");

                        this.SendingCompleted -= completionHandler;
                        }

                    // False for invalid addresses, no usable connection, timeout or all-error
                    // reports; ActivityOnSendFailure is not used on this path.
                    return wasSentByRouter;
                    }
                catch (Exception e)
                    {
                    this.Tracer.Enqueue($"Synchronous send. An exception occurred: {e}");
                    return false;
                    }
                }
            }
        #endregion

        #region Private methods

        #region Methods wrapping enum-output-error andE.L.COMMUNICATIONINFORMATION.<ENUM> INI variable
        /// <summary>
        /// Example: Success yields new ErrorCode(false), MessageAborted yields an error with its
        /// mapped code, and NoRouted, absent from the map, yields the fallback code.
        /// </summary>
        private ErrorCode GetErrorCode(RoutingReport report)
            {
            return report == RoutingReport.Success
                   ? new ErrorCode(false)
                   : (from p in this._reportMap where report == p.FirstItem select p.SecondItem)
                    .Select(s => new ErrorCode(true, s))
                    .FirstOrDefault()
                    ?? new ErrorCode(true, "APP90009"); //[Unknown failure]
            }
        #endregion

        /// <summary>
        /// Tries the current connections in array order with one manager and returns true at the
        /// first Success, skipping null and incompatible connections with a warning. Each attempted
        /// connection runs SpecializedThreadClosureActions and ReleaseConnection in finally,
        /// whatever the outcome. localReport ends as the last attempt's report, or UnknownFailure
        /// if nothing was attempted.
        /// </summary>
        private bool LoopOnConnections(RouterManager manager, Message localMessage, out RoutingReport localReport)
            {
            localReport = RoutingReport.UnknownFailure;
            if (this.CurrentConnections == null)
                {
                this.Tracer.Enqueue("LoopOnConnections... CurrentConnections is null");
                return false;
                }
            // An empty array is only traced; the loop then runs zero times and false is returned
            // with UnknownFailure.
            if (this.CurrentConnections.Length == 0)
                {
                this.Tracer.Enqueue("LoopOnConnections... CurrentConnections is empty (0 elements)");
                }

            for (int index = 0; index < this.CurrentConnections.Length; index++)
                {
                IConnection conn = this.CurrentConnections[index];
                var traceLevel  = TraceLevel.Error.Scope(TraceScopes.Routers);
                var warningTraceLevel = TraceLevel.Warning.Scope(TraceScopes.Routers);
                if (conn == null)
                    {
                    Dalvato.Go.Trace.Tracer.Trace(warningTraceLevel, $"LoopOnConnections... connection {index} is null");
                    continue;
                    }
                if (!manager.IsCompatible(conn))
                    {
                    Dalvato.Go.Trace.Tracer.Trace(warningTraceLevel, $"LoopOnConnections... connection {index} ({conn.EntryName}) is not compatible with {manager}");
                    continue;
                    }

                try
                {
                    // A failed handshake becomes HandshakingFailure without entering the
                    // communication loop.
                    localReport = manager.EstablishConnection(conn)
                                ? manager.CommunicationLoop(localMessage)
                                : RoutingReport.HandshakingFailure;

                    // Both cases are catched by the following try-catch. The finally is only for clean-up.
                }
                catch (ThreadAbortException exT)
                {
                    Dalvato.Go.Trace.Tracer.Trace(traceLevel, $"LoopOnConnections... connection {index} ({conn.EntryName}) thread terminated", exT);
                    // The runtime re-raises ThreadAbortException after this catch, so the finally
                    // runs and the abort then leaves the loop; ThreadLoopFunction's finally still
                    // reports, with MessageAborted in this manager's slot.
                    localReport = RoutingReport.MessageAborted;
                }
                catch (Exception exE)
                {
                    // Other exceptions leave localReport as it was before this attempt,
                    // UnknownFailure on the first one, and the loop moves on to the next
                    // connection.
                    Dalvato.Go.Trace.Tracer.Trace(traceLevel, $"LoopOnConnections... connection {index} ({conn.EntryName}) Routing Error.", exE);
                }
                finally
                {
                    manager.SpecializedThreadClosureActions(localReport);
                    manager.ReleaseConnection();
                }

                if (localReport == RoutingReport.Success)
                {
                    Dalvato.Go.Trace.Tracer.Trace(TraceLevel.Debug.Scope(TraceScopes.Routers), $"LoopOnConnections... connection {index} ({conn.EntryName}) success");
                    return true;
                }
                }
            return false;
            }

        private void OnSendingCompleted(ErrorCode[] errorCodes)
            {
            // Handlers run synchronously here, on the sending thread.
            if (this.SendingCompleted != null)
                this.SendingCompleted(this, new EventArgs<ErrorCode[]>(errorCodes));
            }

        /// <summary> At the very END of the GetSend cycle, one iteration per recipient. </summary>
        private void ThreadClosureActions(RoutingReport[] report)
            {
            // Event handlers run while this lock is held.
            lock (_keepTheThreadAlive)
                {
                // Here I must keep a strong reference to the thread, while still adhering to the ISendable interface.
                // I cannot pass the thread reference to this method, because it is not visible from the interface
                // multiplexer, from it by design and some other classes too.
                // On the other S.T. I must stop to refer to the thread. This way its CLR instance can be disposed.
                this._keepTheThreadAlive = this.SendingThread;
                this.SendingThread       = null;

                // One code per manager in manager order; report has the same length because
                // ThreadLoopFunction sized it from RouterManagers. Example: three managers where
                // the first succeeds give [Success, NoRouted, NoRouted], so one non-error code
                // followed by two fallback error codes.
                ErrorCode[] errorCodes = new ErrorCode[this.RouterManagers.Length];
                for (int i = 0; i < this.RouterManagers.Length; i++)
                    errorCodes[i] = this.GetErrorCode(report[i]);

                this.OnSendingCompleted(errorCodes);
                }
            }

        // We are now waiting for things to happen, while using RouterManager array.
        private void ThreadLoopFunction()
            {
            int index = 0;
            // Every slot starts as NoRouted, so managers that are never tried still report it.
            RoutingReport[] reports = Enumerable.Repeat(RoutingReport.NoRouted, this.RouterManagers.Length).ToArray();

            try
                {
                Message genericMessage = this.CurrentMessage;
                // Managers beyond the last recipient are not tried and report NoRouted;
                // for example, two managers with "a;b" give "a" to the first and "b" to the second.
                string[] recipients = genericMessage.Recipient.Split(RouterConstants.ADDRESS_SEPARATOR);
                foreach (RouterManager manager in this.RouterManagers)
                    {
                    if (index >= recipients.Length)
                        break;
                    Message singularMessage = genericMessage.CloneAndChangeRecipient(recipients[index]);
                    // index++ advances to the next recipient and report slot after each tried
                    // manager; a Success stops the loop, so later managers keep NoRouted.
                    if (this.LoopOnConnections(manager, singularMessage, out reports[index++]))
                        break;
                    }
                }
            finally
                {
                // Runs in finally so that an abort or an exception still clears SendingThread and
                // raises SendingCompleted.
                this.ThreadClosureActions(reports);
                }
            }

        // Parameters are collected here.
        private Object      _sendingSynchronization = new Object();
        /// <summary>
        /// These three are written by Send on the caller's thread and read by the sending thread;
        /// CurrentConnections is also cleared by Dispose.
        /// </summary>
        private IConnection[] CurrentConnections      { get; set; }
        private Message     CurrentMessage            { get; set; }
        private Thread      SendingThread             { get; set; }
        #endregion
        }
    }
