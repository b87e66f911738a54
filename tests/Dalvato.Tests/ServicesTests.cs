using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Services.Common;
using Dalvato.Go.Services.DataTransfer;
using Dalvato.Go.Services.DataTransfer.Puller;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>
    /// The data-transfer pull server as ServicesInitializationProxy starts it (port, 120 s, local
    /// address only) and a puller from DataExchangerManager.Pull, on 127.0.0.1.
    /// </summary>
    public class ServicesTests
    {
        [Fact]
        public void PullerAuthenticatesAndTransfersConfigurationAndData()
        {
            var exchanger = new PlantExchanger();
            DataExchangerManager.Initialize(exchanger);
            int port = FreePort();
            using (var server = new Server(port, 120) { AcceptOnlyFromLocalAddress = true })
            {
                server.Start();
                IDataPuller puller = Pull(port, "s3cret");
                try
                {
                    Assert.True(WaitFor(() => puller.Ready), "not authenticated");

                    var configuration = new Collector();
                    puller.GetConfiguration("<configuration site=\"North\"/>", false, false, configuration);
                    DataTransferChunk config = configuration.Take();
                    Assert.Equal("<site name=\"North\"><device id=\"7\" label=\"Boiler\"/></site>", config.Data);
                    Assert.True(config.IsLastChunk);

                    Thread.Sleep(500); // the last chunk's acknowledge reaches the server before the next request
                    var data = new Collector();
                    puller.GetHistoricalData("<query rowsPerChunk=\"1\"/>", true, true, data);
                    DataTransferChunk first = data.Take(), second = data.Take();
                    Assert.Equal(new[] { 0, 1 }, new[] { first.Id, second.Id });
                    Assert.Equal("<row t=\"2024-03-01T10:00:00\" temperature=\"21.5\"/>", first.Data);
                    Assert.Equal(new DateTime(2024, 3, 1, 10, 0, 0), first.Start);
                    Assert.Equal("<row t=\"2024-03-01T10:15:00\" temperature=\"22.25\"/>", second.Data);
                    Assert.True(second.IsLastChunk);
                    Assert.Equal(new[] { "<query rowsPerChunk=\"1\"/>" }, exchanger.HistoricalRequests.ToArray());
                }
                finally
                {
                    puller?.Destroy();
                }
            }
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            var exchanger = new PlantExchanger();
            DataExchangerManager.Initialize(exchanger);
            int port = FreePort();
            using (var server = new Server(port, 120) { AcceptOnlyFromLocalAddress = true })
            {
                server.Start();
                IDataPuller puller = Pull(port, "guess");
                try
                {
                    Assert.True(WaitFor(() => exchanger.PasswordAsked && server.GetStats().Count == 0), "session not closed");
                    Assert.False(puller.Ready);
                }
                finally
                {
                    puller?.Destroy();
                }
            }
        }

        /// <summary>The puller as DataExchangerManager.Pull gives it, once the server listens (it starts on its own thread).</summary>
        private static IDataPuller Pull(int port, string password)
        {
            IDataPuller puller = null;
            Assert.True(WaitFor(() => (puller = DataExchangerManager.Pull(null, 10, "127.0.0.1", port, "operator", password)) != null), "not connected");
            return puller;
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }

        private sealed class Collector : IDataTransferCollector
        {
            private readonly BlockingCollection<DataTransferChunk> _chunks = new BlockingCollection<DataTransferChunk>();

            public void Collect(DataTransferChunk chunk) => _chunks.Add(chunk);

            public DataTransferChunk Take()
            {
                Assert.True(_chunks.TryTake(out DataTransferChunk chunk, 10000), "no chunk received");
                return chunk;
            }
        }

        /// <summary>The plant side of the exchange: one user, one site, two archived rows.</summary>
        private sealed class PlantExchanger : IDataExchanger
        {
            public readonly ConcurrentQueue<string> HistoricalRequests = new ConcurrentQueue<string>();
            public bool PasswordAsked;

            public void GetPassword(string userName, out byte[] password, out bool hasDataTransferPermission)
            {
                PasswordAsked = true;
                hasDataTransferPermission = userName == "operator";
                password = SHA1.Create().ComputeHash(Encoding.UTF8.GetBytes("s3cret"));
            }

            public IFeedbackCarrier GetConfiguration(string xmlRequest) =>
                xmlRequest.Contains("site=\"North\"") ? new Chunks("<site name=\"North\"><device id=\"7\" label=\"Boiler\"/></site>") : null;

            public IDataTransferCarrier GetHistoricalData(string xmlRequest)
            {
                HistoricalRequests.Enqueue(xmlRequest);
                return new Chunks(
                    new DataTransferChunk { Id = 0, Data = "<row t=\"2024-03-01T10:00:00\" temperature=\"21.5\"/>", Start = new DateTime(2024, 3, 1, 10, 0, 0), End = new DateTime(2024, 3, 1, 10, 0, 0) },
                    new DataTransferChunk { Id = 1, Data = "<row t=\"2024-03-01T10:15:00\" temperature=\"22.25\"/>", Start = new DateTime(2024, 3, 1, 10, 15, 0), End = new DateTime(2024, 3, 1, 10, 15, 0), IsLastChunk = true });
            }

            public RealTimeFilterApplicationResult ConfigureRealTimeData(string xmlConfiguration) => default;
            public IFeedbackCarrier ExecuteCommands(string xmlRequest) => null;
            public IRealTimeCarrier GetRealTimeData() => null;
            public IFeedbackCarrier GetSystemInfo(string xmlRequest) => null;
            public string OpenConnection(IConnection connection) => null;
            public IFeedbackCarrier ReadParameters(string xmlRequest) => null;
            public IFeedbackCarrier ReadValues(string xml) => null;
            public bool SetTime(DateTime dateTime) => false;
            public IFeedbackCarrier WriteParameters(string xmlRequest) => null;
            public IFeedbackCarrier ConfigurationChange(string xmlRequest) => null;
            public bool WriteValues(string xml) => false;
        }

        private sealed class Chunks : IFeedbackCarrier, IDataTransferCarrier
        {
            private readonly ConcurrentQueue<DataTransferChunk> _data;
            private readonly string _feedback;

            public Chunks(string feedback) => _feedback = feedback;

            public Chunks(params DataTransferChunk[] data) => _data = new ConcurrentQueue<DataTransferChunk>(data);

            FeedbackChunk IChunkDispenser<FeedbackChunk>.Next() => new FeedbackChunk { Data = _feedback, IsLastChunk = true };

            DataTransferChunk IChunkDispenser<DataTransferChunk>.Next() => _data.TryDequeue(out DataTransferChunk chunk) ? chunk : null;

            public void Abort()
            {
            }
        }
    }
}
