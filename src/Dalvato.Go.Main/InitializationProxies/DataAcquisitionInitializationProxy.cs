/*
 * Owns the process's single data acquisition module. Initialize logs the step with the
 * initialization monitor, builds the module through TheOneAndOnlyDam with a DriverKeeper for the
 * online and offline driver folders, and preloads drivers when the generic setting asks for it.
 * Close, called directly or after waiting on a mutex, destroys all interfaces of that same module,
 * so it relies on Initialize having run first.
 */
namespace Dalvato.Go.Main.InitializationProxies
{
    using System;
    using System.Threading;
    using Dalvato.Go.Common;
    using Dalvato.Go.Trace;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.DataAcquisition.Common.Interfaces;
    using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
    using Dalvato.Go.BusinessObjects;
    using Dalvato.Go.DataAcquisition.Engine;
    using Dalvato.Go.DataAcquisition.Engine.Drivers;
    using static Dalvato.Go.Constants.I18N;

    internal sealed class DataAcquisitionInitializationProxy
    {
        #region Fields

        /// <summary>
        /// Null until Initialize assigns it. Both Close overloads and any later Initialize call
        /// read it.
        /// </summary>
        private static IDataAcquisitionModule _dataAcquisitionModule;

        #endregion Fields

        #region Static

        /// <summary>
        /// Waits up to the timeout for the mutex, then closes anyway. A timeout is only logged.
        /// </summary>
        public static void Close(object mutex)
        {
            // The mutex is never released here.
            if (!((Mutex)mutex).WaitOne(Utilities.WaitOneTimeout))
            {
                Tracer.Trace(TraceLevel.Error, $"Event timeout at {nameof(DataAcquisitionInitializationProxy)}.{nameof(Close)}(...)");
            }

            Close();
        }

        public static void Close()
        {
            // Throws a NullReferenceException if Initialize has not run.
            _dataAcquisitionModule.DestroyAllInterfaces();
        }

        public static IDataAcquisitionModule Initialize()
        {
            InitializationMonitor.Instance.Append(Init.InitializeDataAcquisitionModule);

            // The module may be initialized only once. A second call throws and keeps the first
            // module.
            if (_dataAcquisitionModule != null)
            {
                throw new InvalidOperationException("DataAcquisitionModule Already Initialized");
            }

            // A null configured path falls back to its default under the application folder. The
            // field is assigned before preloading, so if PreLoadDrivers throws, the module still
            // counts as initialized and a second Initialize throws.
            _dataAcquisitionModule = TheOneAndOnlyDam.Initialize(
                new DriverKeeper(
                    Paths.DeviceDriverFolder ?? DefaultDriverFolder,
                    Paths.DeviceDriverOfflineFolder ?? DefaultDriverOfflineFolder)
                ).damModule;

            if (GenericSettings.PreLoadDeviceDrivers)
            {
                _dataAcquisitionModule.PreLoadDrivers();
            }

            return _dataAcquisitionModule;
        }

        #endregion

        #region Fields

        /// <summary>
        /// These defaults are static initializers, so they are set when the type initializes,
        /// before Initialize can read them.
        /// </summary>
        private static readonly string DefaultDriverFolder = FileSystemHelper.ApplicationFolder + "\\Plant\\NewDrivers";
        private static readonly string DefaultDriverOfflineFolder = FileSystemHelper.ApplicationFolder + "\\Plant\\NewDriversOffline";

        #endregion Fields
    }
}
