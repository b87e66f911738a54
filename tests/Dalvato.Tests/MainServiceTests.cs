using System;
using System.IO;
using System.Reflection;
using Dalvato.Go.BusinessObjects;
using Dalvato.Go.Constants;
using Dalvato.Go.Main;
using Xunit;

namespace Dalvato.Tests
{
    public class MainServiceTests
    {
        /// <summary>
        /// Runs the service's start as the service host does, then its stop, in an application
        /// domain of its own, so the singletons the start sets up stay out of the other tests.
        /// </summary>
        [Fact]
        public void StartSequenceReportsTheSupervisorReady()
        {
            // The web root's bin folder, where the web server finds the site, as the service's build lays it out.
            string webBin = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "www", "bin");
            Directory.CreateDirectory(webBin);
            File.Copy(typeof(System.Web.HttpServerUtility).Assembly.Location, Path.Combine(webBin, "Dalvato.Go.dll"), true);
            try
            {
                // The domain is not unloaded: Mono's unload leaves the generic types the start used
                // broken for the tests that follow.
                var domain = AppDomain.CreateDomain("MainService", null, AppDomain.CurrentDomain.SetupInformation);
                var host = (ServiceHost)domain.CreateInstanceAndUnwrap(typeof(ServiceHost).Assembly.FullName, typeof(ServiceHost).FullName);
                Assert.True(host.StartReportsReadyThenStop());
            }
            finally
            {
                Directory.Delete(webBin, true);
            }
        }

        public sealed class ServiceHost : MarshalByRefObject
        {
            public bool StartReportsReadyThenStop()
            {
                var service = new MainService();
                const BindingFlags Hook = BindingFlags.Instance | BindingFlags.NonPublic;
                typeof(MainService).GetMethod("OnStart", Hook).Invoke(service, new object[] { new string[0] });
                try
                {
                    return InitializationMonitor.Instance.Steps.Contains(I18N.Init.SupervisorIsReady);
                }
                finally
                {
                    typeof(MainService).GetMethod("OnStop", Hook).Invoke(service, null);
                    // The service's process ends here; the domain stays, so its scheduler is stopped.
                    Dalvato.Go.Scheduler.TaskScheduler.Instance.Stop();
                }
            }
        }
    }
}
