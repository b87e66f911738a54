using System.Linq;
using Dalvato.Go.Common.UIData;

namespace Dalvato.Go.Routing.Common
{
    /// <summary>
    /// Several servers' name, port and timeout, numbered from 1 ("Server_1", "Server port_1", ...).
    /// </summary>
    public class MultiServerConfiguration : RouterData
    {
        public MultiServerConfiguration(int numberOfServers)
        {
            Configurations = Enumerable.Range(1, numberOfServers).Select(i => new ServerConfiguration(i)).ToArray();
        }

        public ServerConfiguration[] Configurations { get; }

        protected override UIDataItem[] GenerateSeedMap()
        {
            return Configurations.SelectMany(c => c.SeedMap).ToArray();
        }
    }
}
