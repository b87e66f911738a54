/*
 * Forwards application start-up initialization to SerialPortSet.Initialize.
 */
namespace Dalvato.Go.Main.InitializationProxies
{
    using Dalvato.Go.Business.Helpers;

    internal sealed class SerialPortSetInitializationProxy
    {
        public static void Initialize()
        {
            SerialPortSet.Initialize();
        }
    }
}
