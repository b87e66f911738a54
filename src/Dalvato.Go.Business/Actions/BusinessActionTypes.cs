namespace Dalvato.Go.Business.Actions
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text.RegularExpressions;
    using Dalvato.Go.Business.Templates;
    using Dalvato.Go.BusinessObjects.Recipients;
    using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
    using Dalvato.Go.Common;
    using Dalvato.Go.Common.DataTypes;
    using Dalvato.Go.Common.Exceptions;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.Constants;
    using Dalvato.Go.Routing.Common;
    using Dalvato.Go.Trace;

    /// <summary>
    /// Holds all known business action types in this unique class, provided with a couple of high-level methods to query one or another from their Guid.
    /// </summary>
    public sealed class BusinessActionTypes
    {
        #region Fields
        /// <summary>
        /// This lock guards only the creation of the instance, not the lazy filling of ActionTypes.
        /// </summary>
        private static readonly object InstanceSynchronization = new object();
        /// <summary>
        /// Only files named Dalvato.Go.Routing.&lt;name&gt;.dll in the routing folder are loaded as
        /// routers.
        /// </summary>
        private static readonly Regex RoutingAssemblyFileNameRegex = new Regex(@"^Dalvato\.Go\.Routing\.[a-zA-Z0-9\.]*\.dll");

        /// <summary>
        /// The array alternates a label and its generic setting, and the map is built from those
        /// consecutive pairs.
        /// </summary>
        private static readonly Map<string, IRouterSettingsModifier> EmailLinks = new Map<string, IRouterSettingsModifier>(new object[]
        {
            "Server port", GenericSettings.EmailServerPort,
            "Server", GenericSettings.EmailServerAddress,
            "User", GenericSettings.EmailAccountName,
            "Password", GenericSettings.EmailAccountPassword,
            "Don't Authenticate", GenericSettings.AccountAuthenticationIsRequired,
            "Sender", GenericSettings.EmailSenderName,
            "Server timeout", GenericSettings.EmailServerTimeout,
            "Client Id", GenericSettings.EmailClientId,
            "Allow STARTTLS", GenericSettings.AllowStartTls,
            "Primary Medium", GenericSettings.EMailPrimaryMedium,
            "Secondary Medium", GenericSettings.EMailSecondaryMedium
        });

        private static readonly Map<string, IRouterSettingsModifier> SmsLinks = new Map<string, IRouterSettingsModifier>(new object[]
        {
            "Encoding", GenericSettings.SmsAlphabetInUse
        });

        private static readonly Map<string, IRouterSettingsModifier> PhoneLinks = new Map<string, IRouterSettingsModifier>(new object[]
        {
            "Primary Medium", GenericSettings.PhonePrimaryMedium,
            "Secondary Medium", GenericSettings.PhoneSecondaryMedium
        });

        private static BusinessActionTypes _instance;

        private DelegatedKeyCollection<Guid, AbstractBusinessActionType> _actionTypes;
        #endregion

        /// <summary>
        /// Gets the <see cref="BusinessActionTypes"/> unique instance, after having checked if it has already been
        /// initialized at least once before. If it hasn't been initialized yet, all known action types will be created at this point.
        /// </summary>
        public static BusinessActionTypes Instance
        {
            get
            {
                lock (InstanceSynchronization)
                {
                    // The constructor does not load types; ActionTypes fills them on first use.
                    return _instance ?? (_instance = new BusinessActionTypes());
                }
            }
        }

        #region Properties

        /// <summary>
        /// Gets an enumerable of action types that actually exist and can be instantiated.
        /// </summary>
        public IEnumerable<EnumeratedActionType> ExistingTypes => EnumHelper.GetValues<EnumeratedActionType>().Where(actionType => GetByType(actionType) != Guid.Empty).ToReadOnlyList();

        /// <summary>
        /// Gets an enumerable on all actions types that have been added in this unique instance.
        /// </summary>
        public IEnumerable<AbstractBusinessActionType> Types => new ReadOnlyList<AbstractBusinessActionType>(ActionTypes);

        /// <summary>
        /// Array indexer that returns a BusinessActionType with its id (if it has been registered).
        /// </summary>
        internal AbstractBusinessActionType this[Guid guid] => guid == Guid.Empty ? null : ActionTypes[guid];
        #endregion

        #region Methods

        /// <summary>
        /// The field is assigned before InitializeTypes runs, because InitializeTypes reads
        /// ActionTypes and would otherwise recurse. There is no lock, so concurrent first accesses
        /// may initialize twice.
        /// </summary>
        private DelegatedKeyCollection<Guid, AbstractBusinessActionType> ActionTypes
        {
            get
            {

                if (_actionTypes != null)
                {
                    return _actionTypes;
                }

                _actionTypes = new DelegatedKeyCollection<Guid, AbstractBusinessActionType>(input => input.Id);
                InitializeTypes();
                return _actionTypes;
            }
        }

        /// <summary>
        /// Gets a <see cref="BusinessActionType{TSetting, ExecutionData}"/> belonging to the action type list.
        /// </summary>
        /// <typeparam name="T">The concrete action type you're looking for.</typeparam>
        public T Get<T>() where T : AbstractBusinessActionType
        {
            return ActionTypes.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Gets a <see cref="EnumeratedActionType"/> by a given Guid.
        /// </summary>
        /// <param name="id">Guid.</param>
        public EnumeratedActionType GetById(Guid id)
        {
            return ActionTypes.FirstOrDefault(t => t.Id == id)?.ActionType ?? EnumeratedActionType.Undefined;
        }

        /// <summary>
        /// Gets a Guid by a given action type.
        /// </summary>
        /// <param name="type">The action type.</param>
        public Guid GetByType(EnumeratedActionType type)
        {
            return ActionTypes.FirstOrDefault(t => t.ActionType == type)?.Id ?? Guid.Empty;
        }

        /// <summary>
        /// Gets a <see cref="AbstractBusinessActionType"/> by a given route type identifying a send action.
        /// </summary>
        /// <param name="routeType">The route type.</param>
        public AbstractBusinessActionType GetSending(EnumeratedRouteType routeType)
        {
            return ActionTypes.Select(type => new { type, sending = type as SendingActionType }).Where(a => a.sending != null && a.sending.EnumeratedValue == routeType).Select(a => a.type).FirstOrDefault();
        }

        /// <summary>
        /// Dynamically reads the DLLs of all routers, if any, to deduce their Guid, type, name, description, etc.
        /// to maintain up-to-date indexes and action type information.
        /// </summary>
        private static List<AbstractBusinessActionType> RouterBoundActionTypes()
        {
            var actionTypes = new List<AbstractBusinessActionType>();
            // The folder is created if it is missing, so the assembly scan works on a fresh
            // install.
            FileSystemHelper.EnsureExists(Paths.RoutingFolder);

            foreach (var assembly in AssemblyHelper.GetAssemblies(Paths.RoutingFolder, RoutingAssemblyFileNameRegex, true))
            {
                try
                {
                    foreach (var router in AssemblyHelper.GetInstancesOfClass<Router>(assembly))
                    {
                        // One action type is created for each Router class found.
                        var sendingType = new SendingActionType(router);

                        switch (sendingType.Router.RouteType)
                        {
                            case EnumeratedRouteType.Twin:
                            {
                                sendingType.AlarmTemplate = new AlarmMessageTemplate("Twin.frm");
                                break;
                            }
                            case EnumeratedRouteType.Sms:
                            {
                                sendingType.AlarmTemplate = new AlarmMessageTemplate("SMS.frm");
                                sendingType.LinkToGenericSettings(SmsLinks);
                                break;
                            }
                            case EnumeratedRouteType.Email:
                            {
                                sendingType.AlarmTemplate = new AlarmMessageTemplate(GenericSettings.EmailTemplate);
                                sendingType.LinkToGenericSettings(EmailLinks);
                                break;
                            }
                            case EnumeratedRouteType.Phone:
                            {
                                sendingType.LinkToGenericSettings(PhoneLinks);
                                break;
                            }
                        }

                        // Every sending type uses the same default duration and retry timeout,
                        // whatever its route.
                        sendingType.DefaultActionDuration = GenericSettings.TwinAlarmActionDuration;
                        sendingType.DefaultRetryTimeout = GenericSettings.TwinAlarmRetryTimeout;

                        // We don't need to report the nude send action (almost never used).
                        if (sendingType.Router.RouteType != EnumeratedRouteType.None)
                        {
                            actionTypes.Add(sendingType);
                        }
                    }
                }
                catch (ReflectionException e)
                {
                    var errorMessage = DictionaryConstants.ERROR_DURING_FINDING_AND_OR_INSTANTIATING_A_ROUTER_FROM_THE_ASSEMBLY_X[GenericSettings.SystemLanguage];
                    Tracer.Trace(TraceLevel.Warning, typeof(BusinessActionTypes), nameof(RouterBoundActionTypes), null, string.Format(errorMessage, assembly.FullName), e);
                }
            }

            return actionTypes;
        }

        /// <summary>
        /// Initialize all known biz types.
        /// </summary>
        private void InitializeTypes()
        {
            List<AbstractBusinessActionType> actionTypes = null;
            List<AbstractBusinessActionType> businessActionTypes = null;

            // Each stage has its own try block, so a failure in one stage does not stop the
            // others.
            try
            {
                actionTypes = AssemblyHelper.GetInstancesOfClass<AbstractBusinessActionType>(Assembly.GetExecutingAssembly());

                foreach (var type in actionTypes)
                {
                    Tracer.Trace(TraceLevel.Request, type.GetType().FullName + " has been found");
                }
            }
            catch (Exception e)
            {
                TraceException(e);
            }

            try
            {
                if (actionTypes != null)
                {
                    foreach (var type in actionTypes)
                    {
                        // Sending types are skipped here because each one needs a router and comes
                        // from RouterBoundActionTypes.
                        if (!(type is SendingActionType))
                        {
                            // Adding a second type with the same Id makes the keyed collection
                            // throw, which ends this loop early.
                            ActionTypes.Add(type);
                            type.DefaultActionDuration = GenericSettings.TwinAlarmActionDuration;
                            type.DefaultRetryTimeout = GenericSettings.TwinAlarmRetryTimeout;

                            Tracer.Trace(TraceLevel.Request, type.GetType().FullName + " has been added");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                TraceException(e);
            }

            try
            {
                businessActionTypes = RouterBoundActionTypes();
            }
            catch (Exception e)
            {
                TraceException(e);
            }

            try
            {
                if (businessActionTypes != null)
                {
                    foreach (var type in businessActionTypes)
                    {
                        ActionTypes.Add(type);
                        Tracer.Trace(TraceLevel.Request, "Router " + type.GetType().FullName + " has been added");
                    }
                }
            }
            catch (Exception e)
            {
                TraceException(e);
            }
        }

        /// <summary>
        /// Traces the stack trace and the inner exception message of the given <see cref="Exception"/>.
        /// </summary>
        /// <param name="exception">An <see cref="Exception"/> to be traced.</param>
        private static void TraceException(Exception exception)
        {
            // Tracing is best-effort; a failure while tracing must not escape the error handling.
            try
            {
                Tracer.Trace(TraceLevel.Error, exception.StackTrace);
            }
            catch
            {
                Tracer.Trace(TraceLevel.Error, "Exception's Stack Trace couldn't be traced.");
            }

            try
            {
                if (exception.InnerException != null)
                {
                    Tracer.Trace(TraceLevel.Error, exception.InnerException.Message);
                }
            }
            catch
            {
                Tracer.Trace(TraceLevel.Error, "Exception's Inner Exception couldn't be traced.");
            }
        }
        #endregion
    }
}
