/*
 * Kinds of link a connection uses; Unknown is zero, the default value.
 */
using Dalvato.Go.Constants;

namespace 
	Dalvato.Go.Business.Connections
{
	public enum ConnectionType
	{
        Unknown = 0,
        PSTDialUp,
        GSMDialUp,
        GPRS,
        LAN,
	}
}
