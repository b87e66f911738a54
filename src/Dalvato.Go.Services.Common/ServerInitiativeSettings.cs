/*
 * Plain data holder for a primary and a backup server endpoint, the retry count and delay, the
 * connection timeout and the IConnection to use.
 */
using System;
using Dalvato.Go.BusinessObjects.Connections;

namespace Dalvato.Go.Services.Common
{
	public class ServerInitiativeSettings
	{
		public string Server;
		public int ServerPort;
		public string BackupServer;
		public int BackupServerPort;
		public int NumberOfAttempts;
		public TimeSpan AttemptsDelay;
		public TimeSpan ConnectionTimeout;
		public IConnection Connection;
	}
}
