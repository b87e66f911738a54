/*
 * Passes tracer setup straight to Tracer.Initialize with no further steps.
 */
using Dalvato.Go.Trace;

namespace Dalvato.Go.Main.InitializationProxies
{
    public sealed class TracerInitializationProxy
    {
        public static void Initialize()
        {
            Tracer.Initialize();
        }
    }
}
