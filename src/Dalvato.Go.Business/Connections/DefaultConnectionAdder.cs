using Dalvato.Go.BusinessObjects.Connections;

namespace Dalvato.Go.Business.Connections
{
    /// <summary>
    /// Adds to the connection factory a default connection for the given media compatibility
    /// (an Ethernet adapter, a modem, a dial-up entry), when the matching medium is found; the
    /// factory's table pairs each compatibility with its adder.
    /// </summary>
    public delegate void DefaultConnectionAdder(MediumCompatibility compatibility);
}
