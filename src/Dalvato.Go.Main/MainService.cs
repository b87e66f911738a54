using System;
using System.ServiceProcess;
using Dalvato.Go.Backend.Api;
using Dalvato.Go.Business.Hardware;
using Dalvato.Go.Business.Hardware.FinalTestPrinterLabels;
using Dalvato.Go.Common.Watchdog;
using Dalvato.Go.Licensing;
using Dalvato.Go.Main.CodeSignVerifier;
using Dalvato.Go.Main.InitializationProxies;
using Dalvato.Go.Persistence.Manager;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Main
{
    /// <summary>
    /// The supervision service: starts the modules in order on start, and closes them on stop.
    /// </summary>
    public class MainService : ServiceBase
    {
        public MainService()
        {
            ServiceName = "Dalvato.Go";
            CanStop = true;
        }

        private bool _boxWatchdogStarted;

        protected override void OnStart(string[] args)
        {
            TracerInitializationProxy.Initialize();
            Tracer.Trace(TraceLevel.Standard, "Service starting.");
            // The box's hardware watchdog keeps the tokens that the scheduler, the web server and the
            // business tasks take.
            // Where the watchdog hardware can't be reached, the tokens stay watched by nothing.
            try
            {
                TheDogHouse.TheDog = BoxWatchDogManager.GetPublicHandler();
                _boxWatchdogStarted = true;
            }
            catch (TypeInitializationException ex)
            {
                Tracer.Trace(TraceLevel.Warning, "The box watchdog is not available.", ex);
            }
            Verifier.VerifyLoadedDll(typeof(MainService).Assembly, Verifier.APP_TYPE_SERVICE);

            LicenseStarter.CheckResetLicenseProcedure();
            LicenseStarter.Initialize(() => default(LicenseStarter.BarCodeAndMaster), out bool mustRestart);
            if (mustRestart)
            {
                Tracer.Trace(TraceLevel.Standard, "The licence asks for a restart: the service stops.");
                ExitCode = 1;
                Stop();
                return;
            }

            // The generic settings are read from (and saved to) their file before anything reads them.
            BusinessObjects.Settings.GenericSettings.GenericSettings.Initialize(new GenericSettingsFilePersister());
            // The archive settings saved for the next reboot (a copy of them) are the running ones from this start on.
            BusinessObjects.Settings.GenericSettings.GenericSettings.ArchiveSettings.Value = BusinessObjects.Settings.ArchiveSettings.ArchiveSettings.Deserialize(
                BusinessObjects.Settings.ArchiveSettings.ArchiveSettings.Serialize(BusinessObjects.Settings.GenericSettings.GenericSettings.ArchiveSettingsNextReboot.Value));
            new SqlServiceInspector().WaitForServiceRunning();
            // The persistence provider starts here (its prerequisites are checked first: where they
            // fail, the dummy provider serves); the alarm computer is the supervisor's, once it is up.
            PersistenceManager.Instance.StartManager(() => Supervisor.TheSupervisor.Instance.AlarmComputer);

            DictionaryInitializationProxy.Initialize();
            WebApiManager.StartWebApiListener();
            HttpServerInitializationProxy.Initialize();
            Workbench.AsSoonAsPossible(this);
            SimpleInitialization.Start();
        }

        protected override void OnStop()
        {
            Tracer.Trace(TraceLevel.Standard, "Service stopping.");
            ServicesInitializationProxy.Close();
            HttpServerInitializationProxy.Close();
            WebApiManager.StopWebApiListener();
            DataAcquisitionInitializationProxy.Close();
            // The connections' request thread (a foreground thread) ends with the service.
            Dalvato.Go.Business.Connections.ConnectionFactory.Stop();
            if (_boxWatchdogStarted)
                BoxWatchDogManager.Stop();
            Tracer.Trace(TraceLevel.Standard, "Service stopped.");
        }

        /// <summary>
        /// Prints the hardware and the package label of a part number; spare SSD part numbers
        /// (SATSSD...) get the spare SSD labels. The labels go to the system's default printer.
        /// </summary>
        internal void PrintLabels(string printer, string partNumber)
        {
            Tracer.Trace(TraceLevel.Standard, $"Printing the labels of {partNumber} ({printer}).");
            bool isSpareSsd = partNumber.StartsWith("SATSSD", StringComparison.OrdinalIgnoreCase);
            PrinterLabel hardware = isSpareSsd ? new PrinterSpareSsdLabelHardware(partNumber) : new PrinterTGoLabelHardware(partNumber);
            PrinterLabel package = isSpareSsd ? new PrinterSpareSsdLabelPackage(partNumber) : new PrinterTGoLabelPackage(partNumber);
            hardware.Print();
            package.Print();
        }
    }
}
