/*
 * Thread-safe list of a server's sessions, with all access under one lock. Destroy closes the
 * sessions without removing them, and CleanClosed later drops those marked IsClosed.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Services.Common
{
	public class SessionKeeper
	{
		#region Locker
		private object _locker = new object();
		#endregion // Locker

		#region Fields
		internal List<Session> _sessions = new List<Session>();
		#endregion // Fields

		#region Methods
		public void Add( Session session )
		{
			lock ( _locker )
				_sessions.Add( session );
		}

		public void Destroy()
		{
			lock ( _locker )
				foreach ( Session session in _sessions )
					session.Destroy();
		}

		public void CleanClosed()
		{
			lock ( _locker )
			{
				int i = 0;

				// The index advances only when nothing was removed, so the element shifted into
				// slot i is checked too.
				while ( i < _sessions.Count )
					if ( _sessions[i].IsClosed )
						_sessions.RemoveAt( i );
					else
						i++;
			}
		}

		public List<ISessionStats> GetStats()
		{
			lock ( _locker )
			{
				List<ISessionStats> stats = new List<ISessionStats>();

				foreach ( Session session in _sessions )
					stats.Add( session.GetStats() );

				return stats;
			}
		}
		#endregion // Methods
	}
}
