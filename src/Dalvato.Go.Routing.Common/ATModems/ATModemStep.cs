using System.Collections.Generic;

namespace Dalvato.Go.Routing.Common.ATModems
{
    /// <summary>
    /// What a modem reply to an unlisted answer counts as (ATIni IF_UNKNOWN key).
    /// </summary>
    public enum ATModemUnknownMode
    {
        Failure,
        Wait,
        Success
    }

    /// <summary>
    /// One step of a modem function: the AT command, its timeout and the answers that mean
    /// failure, wait or success (ATIni COMMAND, TIMEOUT, FAILURE, WAIT, SUCCESS, IF_UNKNOWN keys).
    /// </summary>
    public class ATModemStep
    {
        public string Command { get; set; }
        public uint Timeout { get; set; }
        public List<string> FailureList { get; set; }
        public List<string> WaitList { get; set; }
        public List<string> SuccessList { get; set; }
        public ATModemUnknownMode UnknownMode { get; set; }
    }
}
