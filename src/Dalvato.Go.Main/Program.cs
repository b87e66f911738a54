using System.ServiceProcess;

namespace Dalvato.Go.Main
{
    internal static class Program
    {
        /// <summary>Runs the service; on Linux, mono-service hosts it.</summary>
        private static void Main()
        {
            ServiceBase.Run(new MainService());
        }
    }
}
