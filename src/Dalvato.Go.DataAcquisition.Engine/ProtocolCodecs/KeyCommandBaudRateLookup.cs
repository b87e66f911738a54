/*
 * Maps serial baud rates to one-byte key-command codes, filled in once at construction.
 */
using System.Collections.Generic;

namespace Dalvato.Go.DataAcquisition.Engine.ProtocolCodecs
{
    public class KeyCommandBaudRateLookup : Dictionary<int, byte>
    {
        public KeyCommandBaudRateLookup()
        {
            // Codes count up from 0 in ascending rate order, so 9600 gives 3, and any other rate
            // has no entry.
            Add(1200, (byte)0);
            Add(2400, (byte)1);
            Add(4800, (byte)2);
            Add(9600, (byte)3);
            Add(19200, (byte)4);
            Add(38400, (byte)5);
            Add(57600, (byte)6);
            Add(115200, (byte)7);
        }
    }
}
