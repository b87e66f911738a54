using System;
using Dalvato.Go.BusinessObjects.Connections;

namespace Dalvato.Go.Routing.Common
{
    /// <summary>
    /// Does one router's work on one connection: the router hands it a connection
    /// (EstablishConnection), runs CommunicationLoop for the message, then lets it close
    /// (SpecializedThreadClosureActions) and release the connection.
    /// </summary>
    public abstract class RouterManager : IDisposable
    {
        /// <summary>Session name, for traces.</summary>
        public abstract string Name { get; }

        public abstract bool IsCompatible(IConnection connection);
        public abstract RoutingReport CommunicationLoop(Message message);
        public abstract void SpecializedAbortSending();
        public abstract void SpecializedThreadClosureActions(RoutingReport report);

        protected abstract bool SpecializedEstablishConnection(IConnection connection);
        protected abstract bool SpecializedReleaseConnection(IConnection connection);
        protected abstract void SpecializedDispose();

        /// <summary>The connection in use between EstablishConnection and ReleaseConnection.</summary>
        protected IConnection CurrentConnection { get; private set; }

        public bool EstablishConnection(IConnection connection)
        {
            CurrentConnection = connection;
            return SpecializedEstablishConnection(connection);
        }

        public bool ReleaseConnection()
        {
            IConnection connection = CurrentConnection;
            CurrentConnection = null;
            return connection == null || SpecializedReleaseConnection(connection);
        }

        public void Dispose()
        {
            SpecializedDispose();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
