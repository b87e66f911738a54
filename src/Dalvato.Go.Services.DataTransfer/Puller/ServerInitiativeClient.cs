/*
 * Client that connects out to a configured server and tries a backup server once attempts run past
 * the configured count. The timeout and connection come from the settings. The caller passes the
 * attempt number to Start, which picks the primary or the backup, traces the outcome and returns
 * the session on success. Sessions begin in OpenConnection rather than in authentication.
 */
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Constants;
using Dalvato.Go.Services.Common;
using Dalvato.Go.Services.DataTransfer.Pull;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class ServerInitiativeClient : Client
    {
        private ServerInitiativeSettings Settings { get; }

        public ServerInitiativeClient(Protocol protocol, ServerInitiativeSettings settings)
            : base(protocol, (int) settings.ConnectionTimeout.TotalSeconds, settings.Connection)
        {
            Settings = settings;
        }

        /// <summary>
        /// With NumberOfAttempts = 3, attempts 0 to 2 try the primary server and 3 to 5 try the
        /// backup. A negative attempt, an attempt of 6 or higher, or any failed connection returns
        /// null.
        /// </summary>
        public Session Start(int attempt)
        {
            if (attempt >= 0 && attempt < Settings.NumberOfAttempts)
            {
                bool connectionEstablished = Start(Settings.Server, Settings.ServerPort);

                Tracer.Trace(
                    TraceScopeExtender.Scope(TraceLevel.High, TraceScopes.Services),
                    $"Server Initiative - Attempt #{attempt} - Connection to {Settings.Server}:{Settings.ServerPort} - {(connectionEstablished ? "Succeeded" : "Failed")}");

                if (connectionEstablished)
                {
                    return _session;
                }
            }
            else if (attempt >= Settings.NumberOfAttempts && attempt < Settings.NumberOfAttempts * 2)
            {
                bool connectionEstablished = Start(Settings.BackupServer, Settings.BackupServerPort);

                Tracer.Trace(
                    TraceScopeExtender.Scope(TraceLevel.High, TraceScopes.Services),
                    $"Server Initiative - Attempt #{attempt} - Connection to {Settings.BackupServer}:{Settings.BackupServerPort} - {(connectionEstablished ? "Succeeded" : "Failed")}");

                if (connectionEstablished)
                {
                    return _session;
                }
            }

            return null;
        }

        /// <summary>
        /// The connection settings object is passed to the first state.
        /// </summary>
        protected override ProtocolState GetClientInitialState()
        {
            return new OpenConnection(Settings.Connection);
        }
    }
}
