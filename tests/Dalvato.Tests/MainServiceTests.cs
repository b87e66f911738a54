using System.Reflection;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants;
using Dalvato.Go.Main;
using Xunit;

namespace Dalvato.Tests
{
    public class MainServiceTests
    {
        /// <summary>Runs the service's start as the service host does, then its stop.</summary>
        [Fact]
        public void StartSequenceReportsTheSupervisorReady()
        {
            var service = new MainService();
            const BindingFlags Hook = BindingFlags.Instance | BindingFlags.NonPublic;
            typeof(MainService).GetMethod("OnStart", Hook).Invoke(service, new object[] { new string[0] });
            try
            {
                Assert.Contains(I18N.Init.SupervisorIsReady, InitializationMonitor.Instance.Steps);
            }
            finally
            {
                typeof(MainService).GetMethod("OnStop", Hook).Invoke(service, null);
            }
        }
    }
}
