/*
 * Starts the supervisor process. Start first schedules two periodic trace tasks, memory usage and
 * thread pool. It then runs ModulesInitialization, which wires translators, persistence hooks,
 * data acquisition, business logic and alarm templates, starts the task scheduler and creates the
 * supervisor, and finally marks the backend ready. Each step reports its progress to
 * InitializationMonitor. Device templates are regenerated from driver files only when a semaphore
 * file or a setting asks for it, and the same flag tells the supervisor to regenerate logical
 * devices. The Modbus TCP slave and two background monitor threads are started last.
 */
using System;
using System.IO;

using Dalvato.Go.Backend.Api;
using Dalvato.Go.Alarms;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.BusinessObjects.Modbus;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Business.Lean;
using Dalvato.Go.Business.Presentation;
using Dalvato.Go.Business.Helpers;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Go.DictionaryProvider.Text;
using Dalvato.Go.DataAcquisition.Common.Interfaces;
using Dalvato.Go.DataAcquisition.Engine;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Main.InitializationProxies;
using Dalvato.Go.Main.BusinessTracing;
using Dalvato.Go.Presentation.Common;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Routing.Common;
using Dalvato.Go.Scheduler.ScheduledActions;
using Dalvato.Go.Scheduler.Schedules;
using Dalvato.Go.Scheduler;
using Dalvato.Go.Services.Common;
using Dalvato.Go.Supervisor.LeanTemplates;
using Dalvato.Go.Supervisor.Modbus;
using Dalvato.Go.Trace;
using Dalvato.Utils.Modbus.Device;
using Dalvato.Utils.Modbus.TGO;

namespace Dalvato.Go.Main
{
    internal static class SimpleInitialization
    {
        /// <summary>
        /// Order matters here: the ready status is set only after ModulesInitialization returns. An
        /// exception thrown there propagates out of Start and leaves the backend not ready.
        /// </summary>
        public static void Start()
        {
            MemoryUsageTracing();
            ThreadPoolTracing();

            ModulesInitialization();

            // Signal the backend that the supervisor is ready.
            WebApiManager.SetReadyStatus(true);

            InitializationMonitor.Instance.Append(I18N.Init.SupervisorIsReady);

            // When the workbench reports that it did its work once everything was initialized, the
            // process exits with code -1 instead of carrying on as the service.
            if (Workbench.WhenAllIsInitialized())
            {
                Tracer.Trace(TraceLevel.Standard, "Workbench activity performed: the TelevisGo service will be stopped.");
                Environment.Exit(-1);
            }
        }

        /// Upgrades the native device templates from the device driver files.
        internal static void GenerateDalvatoTemplatesFromDrivers()
        {
            // Four scopes share the same Lean/Init pair at different levels. Blocking problems
            // trace as Critical and non-blocking ones as Standard. The summary traces as Detailed
            // on success or as Warning when there are problems.
            InitializationMonitor.Instance.Append(I18N.Init.GenerateDalvatoDeviceTemplates);
            var blockingScope = new TraceScope(TraceLevel.Critical, "Lean", "Init");
            var nonBlockingScope = new TraceScope(TraceLevel.Standard, "Lean", "Init");
            var summaryScope = new TraceScope(TraceLevel.Warning, "Lean", "Init");
            var okScope = new TraceScope(TraceLevel.Detailed, "Lean", "Init");
            try
            {
                var leanFactory = new LeanTemplateFactory();
                FileSystemHelper.EnsureExists(Paths.DalvatoTemplateFolder);
                // Every file in the driver folder is passed in. The target folder is created just
                // before so the factory has somewhere to write.
                var result = leanFactory.TemplateMassCreation(Directory.GetFiles(Paths.DeviceDriverFolder), Paths.DalvatoTemplateFolder, true, true);

                string status = result.Success ? "ok" : "problems";
                Tracer.Trace(result.Success ? okScope : summaryScope, "Template generation: " + status);

                // Each problem goes on its own tab-indented line after the summary, with all
                // blocking problems before the non-blocking ones.
                foreach (var problem in result.BlockingProblems)
                {
                    Tracer.Trace(blockingScope, "\t" + problem);
                }

                foreach (var problem in result.NonBlockingProblems)
                {
                    Tracer.Trace(nonBlockingScope, "\t" + problem);
                }
            }
            catch (Exception exc)
            {
                // Any exception is only traced, so a failed regeneration does not stop startup.
                // ModulesInitialization still passes its regenerate flag to the supervisor.
                Tracer.Trace(TraceLevel.Critical, string.Format("Template generation: {0}", exc));
            }
        }

        private static void MemoryUsageTracing()
        {
            // A zero or negative interval disables memory tracing, and no task is added.
            if (GenericSettings.TraceMemoryInfoInterval <= TimeSpan.Zero)
            {
                return;
            }

            InitializationMonitor.Instance.Append(I18N.Init.StartMemoryUsageTracing);

            // The first run is due now and then repeats every TraceMemoryInfoInterval.
            var schedule = new PeriodicSchedule(DateTime.Now, GenericSettings.TraceMemoryInfoInterval);

            var memoryUsageTracer = new SimpleActivityScheduledTask(() => MemoryInfo.MemoryInfoDesktop(true));
            ((MasterScheduledTask)memoryUsageTracer).TraceLifecycle = false;
            ((MasterScheduledTask)memoryUsageTracer).SetSchedule(schedule);
            ((MasterScheduledTask)memoryUsageTracer).Name = "Memory Trace";

            TaskScheduler.Instance.AddTask(memoryUsageTracer);
        }

        private static void ModulesInitialization()
        {
            InitializationMonitor.Instance.Append(I18N.Init.ModulesInitializationBegin);

            // Activity text is routed to the tracer at Detailed level under an "Activity" scope.
            Activity.Tracer = text => Tracer.Trace(TraceLevel.Detailed.Scope(Utilities.Singleton("Activity")), text);
            
            FileSystemHelper.EnsureExists(Paths.LayoutFolder);

            // Presentation facade.
            Dalvato.Go.Business.Presentation.Presentation.SetFacade(new PresentationFacade());

            // Scheduler properties.
            TaskScheduler.Instance.TimerGranularity = (int)GenericSettings.TaskSchedulerGranularity.Value.TotalMilliseconds;
            // The granularity a few lines up is truncated to whole milliseconds, so 0.25 s becomes
            // 250.
            TaskScheduler.Instance.ContinuityProtection = GenericSettings.TaskSchedulerContinuityProtection;
            TaskScheduler.Instance.DetailedTrace = GenericSettings.TraceDebug;

            // Internationalization.
            TranslationEntry.SetKeyOnlyTranslator(DictionaryFacade.WithKeyOnly);
            TranslationEntry.SetModuleKeyTranslator(DictionaryFacade.WithModuleAndKey);
            TranslationEntry.SetStringCodeTranslator(DictionaryFacade.WithStringCode);
            TranslationEntry.SetNamespaceAndKeyTranslator(DictionaryFacade.WithNamespaceAndKey);

            // The lambda reads the database version from the persistence manager each time it is
            // asked, rather than capturing it now.
            VersionInfo.SetDatabaseVersionRetriever(() => { return PersistenceManager.Instance.DatabaseVersion; });
            Dalvato.Go.Business.UserActivityLogging.UserAction.Instance.Store = e => PersistenceManager.Instance.SaveUserActivityEvent(e);

            SerialPortSetInitializationProxy.Initialize();

            // The acquisition module is handed to business logic only after
            // BusinessLogicInitialization.Initialize has run.
            IDataAcquisitionModule dataAcquisitionModule = DataAcquisitionInitializationProxy.Initialize();

            Dalvato.Go.Business.BusinessLogicInitialization.Initialize();
            Dalvato.Go.Business.BusinessLogicInitialization.Dam = dataAcquisitionModule;

            AlarmTemplatesInitializationProxy.Initialize();

            InitializationMonitor.Instance.Append(I18N.Init.StartSystemTaskScheduler);
            // The scheduled action configuration is reloaded before the scheduler is started.
            ScheduledActions.ReloadConfiguration();
            TaskScheduler.Instance.Start();

            // Internal facades and services.

            // Routing facade.
            RoutingFacade.Initialize();

            // Make ReadValuesRequest to use internal ServiceDataExchanger.
            Dalvato.Go.Business.Services.Algorithms.ReadValuesRequest.Read = ServiceDataExchanger.ReadValuesRequest;

            // Common startup.

            if (Dalvato.Go.Business.Permissions.LicensePermissions.Instance
                    .GetPermission((int)Dalvato.Go.Business.Permissions.ConfigurationPermission.enableDalvatoWebServices)
                    .EvaluateOn(Dalvato.Go.Business.Permissions.LicenseWrapper.LicenseOnly) > 0)
            {
                // Web services start only when the license-only evaluation of the
                // enableDalvatoWebServices permission returns a value above zero.
                ServicesInitializationProxy.Initialize();
            }

            // Regeneration runs when the RegenerateTemplates semaphore check passes, or on every
            // start when the setting forces it.
            var regenerateTemplates = FileSystemHelper.FileSemaphoreCheck("RegenerateTemplates") || GenericSettings.AlwaysRegenerateDalvatoTemplatesFromDrivers;
            if (regenerateTemplates)
            {
                GenerateDalvatoTemplatesFromDrivers();
            }

            // The semaphore is switched off on every start, whether or not regeneration ran, so a
            // request made through it is served by a single start.
            FileSystemHelper.FileSemaphoreOff("RegenerateTemplates");

            var supervisorInitializationOptions = new SupervisorInitializationOptions
            {
                RegenerateLogicalDevices = regenerateTemplates
            };

            // The same flag asks the supervisor to regenerate logical devices, so they follow any
            // templates regenerated just above.
            var supervisor = TheSupervisor.InitializeInstance(supervisorInitializationOptions);

            // Workaround for a GO issue: GO is not updating 'Operational' facet when
            // it sends the hierarchy to the backend at startup.
            supervisor.GetCurrentHierarchySynchronized();

            supervisor.RestoreAcquisitionStatus();

            // These three run after the supervisor exists. The two monitors use background
            // threads, which do not keep the process alive on their own.
            StartModbusTcpListener();
            StartSamplingMonitor();
            StartSqlServiceMonitor();

            InitializationMonitor.Instance.Append(I18N.Init.ModulesInitializationEnd);
        }

        private static void StartModbusTcpListener()
        {
            InitializationMonitor.Instance.Append(I18N.Init.StartModbusTcpListener);

            // Any port of 500 or below, including -1, is rejected with a warning and no listener
            // is started.
            if (GenericSettings.ModbusSlaveServiceTcpPort == -1 || GenericSettings.ModbusSlaveServiceTcpPort <= 500)
            {
                Tracer.Trace(TraceLevel.Warning, string.Format("Modbus Slave Service Tcp Port is not correct: {0}", GenericSettings.ModbusSlaveServiceTcpPort));
                return;
            }

            ModbusMap map = ModbusCartographer.LoadFromFile(Paths.ModbusTcpMap);

            // A null map from the loader also skips the listener entirely.
            if (map == null)
            {
                Tracer.Trace(TraceLevel.Warning, "ModbusTcpMap.xml is not present.");
                return;
            }

            ModbusTcpDataProvider.Instance.Initialize(map, Tracer.Instance);

            // The listener binds to all interfaces on the configured port. Start binds it here, so
            // a port that is already in use throws out of startup, since nothing up the chain
            // catches it.
            var tcpListener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Any, GenericSettings.ModbusSlaveServiceTcpPort);
            tcpListener.Start();

            Tracer.Trace(TraceLevel.Warning, string.Format("ModbusTCP Listener (slave) has been started on port {0}", GenericSettings.ModbusSlaveServiceTcpPort));

            ///               Modbus address: 1
            ///               Indirizzamento modbus: 1                 
            ModbusTcpSlave slave = ModbusTcpSlave.CreateTcp(1, tcpListener, Tracer.Instance);
            // The slave answers as unit 1 and serves data for all devices through the provider
            // initialized above. Only the read class of function codes is enabled.
            slave.SlaveDatastoreProviderGeneralBehaviour = SlaveDatastoreProviderBehaviour.GeneralAllDevices;

            slave.EnabledFunctionCodes = ModbusFunctionCodeClasses.FunctionCodeClasses.Read;
            slave.Listen();

            Tracer.Trace(TraceLevel.Warning, string.Format("ModbusTCP Listener (slave) is listening on port {0}", GenericSettings.ModbusSlaveServiceTcpPort));
        }

        private static void StartSamplingMonitor()
        {
            InitializationMonitor.Instance.Append(I18N.Init.StartDataSamplingMonitor);

            // The sampling monitor loop runs on a named background thread.
            var samplingThread = new System.Threading.Thread(SynchronousSamplingMonitor.MonitorThread)
            {
                Name = "Synchronous Sampling Monitor",
                IsBackground = true
            };

            samplingThread.Start();
        }

        private static void StartSqlServiceMonitor()
        {
            InitializationMonitor.Instance.Append(I18N.Init.StartSqlServiceMonitor);

            // The persistence monitor loop runs on a named background thread. It ends at once when
            // persistence loaded properly.
            var sqlServiceThread = new System.Threading.Thread(SqlServiceInspector.MonitorThread)
            {
                Name = "Persistence Monitor",
                IsBackground = true
            };

            sqlServiceThread.Start();
        }

        private static void ThreadPoolTrace()
        {
            int minThreads;
            int ioCompletionThreads;

            // GetAvailableThreads reports the worker and I/O completion threads currently free.
            // Only the worker count, held in minThreads, is traced, followed by the scheduler's
            // string form.
            System.Threading.ThreadPool.GetAvailableThreads(out minThreads, out ioCompletionThreads);
            Tracer.Trace(TraceLevel.Detailed, string.Format("THREAD POOL: Available threads {0}", minThreads));

            Tracer.Trace(TraceLevel.Detailed, string.Format("Scheduler: {0}", TaskScheduler.Instance));
        }

        private static void ThreadPoolTracing()
        {
            InitializationMonitor.Instance.Append(I18N.Init.StartThreadPoolTracing);

            // The period is a fixed thirty minutes starting now. Unlike memory tracing, it has no
            // setting and cannot be disabled.
            var schedule = new PeriodicSchedule(DateTime.Now, TimeSpan.FromMinutes(30));

            var threadPoolTracer = new SimpleActivityScheduledTask(ThreadPoolTrace);
            ((MasterScheduledTask)threadPoolTracer).TraceLifecycle = false;
            ((MasterScheduledTask)threadPoolTracer).SetSchedule(schedule);
            ((MasterScheduledTask)threadPoolTracer).Name = "Thread Pool Trace";

            TaskScheduler.Instance.AddTask(threadPoolTracer);
        }
    }
}
