namespace Dalvato.Go.Services.Common {
    
    
    /// <summary>
    /// Describes the possible reasons for a session to be closed
    /// </summary>
    public enum SessionClosingRationale {
        
        /// <summary>
        /// The session was requested to close
        /// </summary>
        Requested,
        
        /// <summary>
        /// The session expired
        /// </summary>
        Expired,
        
        /// <summary>
        /// The session is being closed due to an error
        /// </summary>
        Abnormal,
    }
    
    /// <summary>
    /// Defines a function to set-up a state at initialization time
    /// </summary>
    public delegate ProtocolState StateInitializer();
}

namespace Dalvato.Go.Services.Common {
    using System.Net;
    
    
    /// <summary>
    /// Snapshot of the statistics of a session
    /// </summary>
    public interface ISessionStats {
        /// <summary>
        /// Each property carries a SessionStatsAttribute with a short label such as "Id" or "TTL",
        /// keyed by string. The Id is a ushort, so it stays within 0 to 65535.
        /// </summary>
        [Dalvato.Go.Services.Common.SessionStatsAttribute("Id")]
        ushort Id { get; }
        
        /// <summary>
        /// Given in whole seconds as an int, so a value below one second cannot be expressed. The
        /// name implies a countdown to expiry.
        /// </summary>
        [Dalvato.Go.Services.Common.SessionStatsAttribute("TTL")]
        int SecondsToTimeout { get; }
        
        [Dalvato.Go.Services.Common.SessionStatsAttribute("Open")]
        bool IsClosed { get; }
        
        /// <summary>
        /// Received and sent counts are plain int values, read as a snapshot rather than a live
        /// counter.
        /// </summary>
        [Dalvato.Go.Services.Common.SessionStatsAttribute("Rx")]
        int RxPackets { get; }
        
        [Dalvato.Go.Services.Common.SessionStatsAttribute("Tx")]
        int TxPackets { get; }
        
        /// <summary>
        /// The IPEndPoint holds both the remote address and its port, not the address alone.
        /// </summary>
        [Dalvato.Go.Services.Common.SessionStatsAttribute("IP")]
        IPEndPoint RemoteIp { get; }
    }
}

namespace Dalvato.Go.Services.Common {
    
    
    /// <summary>
    /// Define the results of a stream analysis
    /// </summary>
    public enum Validation {
        
        /// <summary>
        /// No valid acknowledgment
        /// </summary>
        None,
        
        /// <summary>
        /// A valid command was received and will be acknowledged
        /// </summary>
        OK,
        
        /// <summary>
        /// A valid command was received, keep in buffer for more
        /// </summary>
        WaitForGood,
        
        /// <summary>
        /// A possible valid command, wait for more before responding
        /// </summary>
        WaitForBad,
        
        /// <summary>
        /// Unrecognized headers or data, discard received data
        /// </summary>
        Discard,

        // The names the protocol states (028, 019) give the results above.
        Valid = OK,
        Finished = OK,
        Partial = WaitForGood,
        Incomplete = WaitForBad,
        Unfinished = WaitForBad,
        Bad = Discard,
        SizeError = Discard,
    }
}
