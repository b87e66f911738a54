using System.Collections.Generic;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Presentation.Common
{
    /// <summary>
    /// Texts shown in English whatever the culture: names of field protocols, which have no
    /// dictionary entry (see <see cref="Translation.NetworkProtocol(NetworkProtocol)"/>).
    /// </summary>
    public static class EnglishDictionaryConstants
    {
        /// <summary>The protocols <see cref="Translation.MAP_PROTOCOL"/> knows, and its default (none).</summary>
        public static readonly Dictionary<NetworkProtocol, string> NETWORK_PROTOCOL = new Dictionary<NetworkProtocol, string>
        {
            { NetworkProtocol.None, "None" },
            { NetworkProtocol.Bacnet, "BACnet" },
            { NetworkProtocol.CANOpen, "CANopen" },
            { NetworkProtocol.Modbus, "Modbus" },
            { NetworkProtocol.LONTalk, "LonTalk" }
        };
    }
}
