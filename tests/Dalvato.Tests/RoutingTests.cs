using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using Dalvato.Go.Business.Actions;
using Dalvato.Go.Business.Templates;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.BusinessObjects.Recipients;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Common.Hardware;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.UIData;
using Dalvato.Go.Routing.Common;
using Xunit;

namespace Dalvato.Tests
{
    public class RoutingTests
    {
        /// <summary>The routers the router loader finds in the Routing folder (as BusinessActionTypes reads them).</summary>
        private static Router[] LoadedRouters()
        {
            var fileNames = new Regex(@"^Dalvato\.Go\.Routing\.[a-zA-Z0-9\.]*\.dll");
            return AssemblyHelper.GetAssemblies(Paths.RoutingFolder, fileNames, true)
                .SelectMany(AssemblyHelper.GetInstancesOfClass<Router>).ToArray();
        }

        [Fact]
        public void LoaderFindsTheTwinAndEmailRouters()
        {
            Assert.NotNull(BusinessActionTypes.Instance.GetSending(EnumeratedRouteType.Twin));
            Assert.NotNull(BusinessActionTypes.Instance.GetSending(EnumeratedRouteType.Email));
        }

        [Fact]
        public void EmailReachesTheSmtpServerThroughTheSmtpSteps()
        {
            using (var sink = new SmtpSink.SmtpSink { User = "plant", Password = "secret" })
            {
                Router router = EmailRouter(sink);
                bool sent = router.Send(new Message(0, "ops@plant.example", "Alarm", "Pump 3 stopped"), new IConnection[] { new LocalConnection() }, true);

                Assert.True(sent, router.Tracer.ToString());
                Assert.True(sink.Authenticated);
                SmtpSink.ReceivedMail mail = Assert.Single(sink.Mails);
                Assert.Equal(new[] { "ops@plant.example" }, mail.Recipients);
                Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("Pump 3 stopped")), mail.Data);
            }
        }

        [Fact]
        public void AnEmailBodyWithACharacterBeyondTheBasicPlaneArrivesAsItsUtf8()
        {
            using (var sink = new SmtpSink.SmtpSink { User = "plant", Password = "secret" })
            {
                Router router = EmailRouter(sink);
                const string body = "Pump 3 stopped \U0001F6A8";
                Assert.True(router.Send(new Message(0, "ops@plant.example", "Alarm", body), new IConnection[] { new LocalConnection() }, true), router.Tracer.ToString());

                Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes(body)), Assert.Single(sink.Mails).Data);
            }
        }

        [Fact]
        public void TheSystemMailSenderLeavesTheProcessCertificateCheckAsItFoundIt()
        {
            using (var sink = new SmtpSink.SmtpSink { User = "plant", Password = "secret" })
            {
                var router = (SocketRouter<SMTPConfiguration>)EmailRouter(sink);
                GenericSettings.EnableSslWithSystemMail.Value = false;
                GenericSettings.AcceptInvalidCertificateWhenSslWithSystemMail.Value = true;
                ServicePointManager.ServerCertificateValidationCallback = null;
                try
                {
                    Assert.True(new SystemMailWrapper(new Message(0, "ops@plant.example", "Alarm", "Pump 3 stopped"), router).SendMail(), router.Tracer.ToString());

                    Assert.Null(ServicePointManager.ServerCertificateValidationCallback);
                }
                finally
                {
                    GenericSettings.EnableSslWithSystemMail.Value = true;
                    GenericSettings.AcceptInvalidCertificateWhenSslWithSystemMail.Value = false;
                }
            }
        }

        [Fact]
        public void RefusedRecipientEndsTheSessionWithItsReport()
        {
            using (var sink = new SmtpSink.SmtpSink())
            {
                sink.RefusedRecipients.Add("nobody@plant.example");
                Router router = EmailRouter(sink);
                bool sent = router.Send(new Message(0, "nobody@plant.example", "Alarm", "Pump 3 stopped"), new IConnection[] { new LocalConnection() }, true);

                Assert.False(sent);
                Assert.Empty(sink.Mails);
                Assert.Contains("Failure code: " + RoutingReport.RcptToError, router.Tracer.ToString());
            }
        }

        [Fact]
        public void AfterASendIsAbortedTheRouterSendsTheNextMessage()
        {
            var silentServer = new TcpListener(IPAddress.Loopback, 0);
            silentServer.Start();
            using (var sink = new SmtpSink.SmtpSink { User = "plant", Password = "secret" })
            {
                try
                {
                    Router router = EmailRouter(sink);
                    // The aborted send has ended once it reports its completion (which follows IsSending turning false).
                    var abortedSendCompleted = new System.Threading.ManualResetEventSlim();
                    router.SendingCompleted += (sender, e) => abortedSendCompleted.Set();
                    Assert.True(UIData.SetField("Server port", ((IPEndPoint)silentServer.LocalEndpoint).Port.ToString(), router.ConfigurationData));
                    Assert.True(router.Send(new Message(0, "ops@plant.example", "Alarm", "Pump 3 stopped"), new IConnection[] { new LocalConnection() }));
                    System.Threading.Thread.Sleep(1000);
                    router.AbortSending();
                    Assert.True(abortedSendCompleted.Wait(5000));

                    Assert.True(UIData.SetField("Server port", sink.Port.ToString(), router.ConfigurationData));
                    Assert.True(router.Send(new Message(0, "ops@plant.example", "Alarm", "Pump 4 stopped"), new IConnection[] { new LocalConnection() }, true), router.Tracer.ToString());
                    Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("Pump 4 stopped")), Assert.Single(sink.Mails).Data);
                }
                finally
                {
                    silentServer.Stop();
                }
            }
        }

        /// <summary>An e-mail sending action, as the supervisor creates and fires one (its e-mail life test), on the
        /// router the generic e-mail settings configure, run by the task scheduler: it authenticates with the account
        /// exactly when the settings say authentication is required.</summary>
        [Fact]
        public void EmailActionSendsItsMessageToItsRecipientAuthenticatingOnlyWhenRequired()
        {
            using (var sink = new SmtpSink.SmtpSink { User = "plant", Password = "secret" })
            {
                GenericSettings.UseSystemMailWrapper.Value = false;
                GenericSettings.QueueMergeTimeoutEmail.Value = TimeSpan.Zero;
                GenericSettings.EmailServerAddress.Value = "127.0.0.1";
                GenericSettings.EmailServerPort.Value = sink.Port;
                GenericSettings.EmailSenderName.Value = "plant@plant.example";
                GenericSettings.EmailAccountName.Value = "plant";
                GenericSettings.EmailAccountPassword.Value = "secret";
                Dalvato.Go.Scheduler.TaskScheduler.Instance.Start();
                AbstractBusinessAction action = AbstractBusinessAction.Create(BusinessActionTypes.Instance.GetSending(EnumeratedRouteType.Email).Id,
                    "Mail ops", "", "ops@plant.example", true, false);

                foreach (bool required in new[] { false, true })
                {
                    GenericSettings.AccountAuthenticationIsRequired.Value = required;
                    action.AppendExecution(new SubjectAndMessage("Alarm", "Pump 3 stopped"));

                    for (int i = 0; i < 200 && sink.Mails.Count < (required ? 2 : 1); i++) System.Threading.Thread.Sleep(100);
                    SmtpSink.ReceivedMail mail = sink.Mails[required ? 1 : 0];
                    Assert.Equal(new[] { "ops@plant.example" }, mail.Recipients);
                    Assert.Contains("Subject: Alarm", mail.Data);
                    Assert.Contains(Convert.ToBase64String(Encoding.UTF8.GetBytes("Pump 3 stopped")), mail.Data);
                    Assert.Equal(required, sink.Authenticated);
                }
            }
        }

        /// <summary>The loaded e-mail router, set up as the generic settings set it (by label), to send by its own SMTP steps.</summary>
        private static Router EmailRouter(SmtpSink.SmtpSink sink)
        {
            GenericSettings.UseSystemMailWrapper.Value = false;
            Router router = LoadedRouters().Single(r => r.RouteType == EnumeratedRouteType.Email);
            UIData data = router.ConfigurationData;
            foreach (var field in new[] { "Server", "127.0.0.1", "Server port", sink.Port.ToString(), "Server timeout", "5000",
                         "Sender", "plant@plant.example", "Client Id", "localhost", "User", "plant", "Password", "secret",
                         "Don't Authenticate", "false", "Primary Medium", "NativeEthernet" }.Select((v, i) => new { v, i }).GroupBy(x => x.i / 2))
                Assert.True(UIData.SetField(field.First().v, field.Last().v, data), field.First().v);
            return router;
        }

        private class LocalMedium : Medium
        {
            public LocalMedium() : base("Ethernet") { Compatibility = MediumCompatibility.NativeEthernet; }
            protected override bool SpecializedEquals(Medium other) => true;
        }

        /// <summary>This machine's network, always up.</summary>
        private class LocalConnection : IConnection
        {
            public bool IsConnected => true;
            public bool Connect() => true;
            public bool Disconnect(bool isDelayed) => true;
            public bool DeRoute(IPAddress address) => true;
            public bool EnRoute(IPAddress address) => true;
            public IPTriad IPs => null;
            public int ProbeFieldStrength() => 0;
            public bool IsCorrupted => false;
            public void AcknowledgeAnUnSuccessfulCommunication() { }
            public void AcknowledgeASuccessfulCommunication() { }
            public Medium Medium { get; } = new LocalMedium();
            public int Id => 1;
            public string EntryName => "local";
            public string IpName => "127.0.0.1";
            public string PhoneOrAPN => null;
            public string User => null;
            public string Password => null;
            public MACAddress MAC => null;
            public bool IsRadio => false;
        }
    }
}
