/*
 * Sets up and tears down data transfer. Initialize registers the service exchanger, then reads
 * DataTransferInitiative: Server or Both starts a listening server on the pull-mode port, and
 * Client or Both starts the push service only when a push server address is set. The server lives
 * in the static _server field, which Close stops, disposes and nulls so a later Initialize can
 * build a fresh one.
 */
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Constants;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Services.Common;
using Dalvato.Go.Services.DataTransfer;
using Dalvato.Go.Supervisor;
using System.Threading;
using BusinessObjects = Dalvato.Go.BusinessObjects;

namespace Dalvato.Go.Main.InitializationProxies
{
	internal sealed class ServicesInitializationProxy
	{
		public static void Close(object mutex)
		{
			// A timed-out wait is only traced; the close still runs.
			if (!((System.Threading.Mutex)mutex).WaitOne(Dalvato.Go.Common.Helpers.Utilities.WaitOneTimeout))
			{
				Dalvato.Go.Trace.Tracer.Trace(Dalvato.Go.Trace.TraceLevel.Warning, "Event timeout at ServicesInitializationProxy.Close(...)");
			}
			ServicesInitializationProxy.Close();
		}

		public static void Close()
		{
			if (ServicesInitializationProxy._server != null)
			{
				ServicesInitializationProxy._server.Stop();
				ServicesInitializationProxy._server.Dispose();
				ServicesInitializationProxy._server = null;
			}
			ServerInitiativeService.Close();
		}

		public static void Initialize()
		{
			BusinessObjects.InitializationMonitor.Instance.Append(I18N.Init.InitializeDataTransfer, new object[0]);
			DataExchangerManager.Initialize(ServiceDataExchanger.Instance);
			if (GenericSettings.DataTransferInitiative.Value == DataTransferInitiative.Server || GenericSettings.DataTransferInitiative.Value == DataTransferInitiative.Both)
			{
				// Skips creation when a server is already running, so calling Initialize twice
				// does not start a second listener.
				if (ServicesInitializationProxy._server == null)
				{
					ServicesInitializationProxy._server = new Server(GenericSettings.DataTransferPullModeServerPort, 120);
					// Local-only unless the settings allow non-secure connections.
					ServicesInitializationProxy._server.AcceptOnlyFromLocalAddress = !GenericSettings.DataTransferAllowNonSecureConnections;
					ServicesInitializationProxy._server.Start();
				}
			}
			if (GenericSettings.DataTransferInitiative.Value == DataTransferInitiative.Client || GenericSettings.DataTransferInitiative.Value == DataTransferInitiative.Both)
			{
				if (!string.IsNullOrEmpty(GenericSettings.DataTransferPushServer))
				{
					ServerInitiativeService.Start();
				}
			}
		}

		private static Dalvato.Go.Services.Common.Server _server;
	}
}
