/*
 * Contract clients use to drive a puller. Each data operation takes the request text, whether to
 * compress the request and the reply, and an IDataTransferCollector that receives the reply
 * chunks. Real-time data takes no request text, the real-time configuration takes no reply
 * compression, and KeepAlive and SetTime take no collector.
 */
using System;

namespace Dalvato.Go.Services.DataTransfer.Puller
{
    /// <summary>
    /// Interface of puller object used by clients to exchange data with devices
    /// </summary>
    public interface IDataPuller
    {
        void ConfigurationChange(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector);
        void Destroy();
        /// <summary>
        /// Ready
        /// </summary>
        bool Ready { get; }
        void ExecuteCommands(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector);
        void GetConfiguration(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector);
        void GetHistoricalData(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector);
        /// <summary>
        /// Only reply compression is chosen here; RealTimeDataRequest sends no request text and
        /// never compresses the request.
        /// </summary>
        void GetRealTimeData(bool zipReply, IDataTransferCollector collector);
        void GetSystemInfo(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector);
        void KeepAlive();
        void ReadParameters(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector);
        void ReadValues(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector);
        void SetRealTimeDataConfiguration(string request, bool zipRequest, IDataTransferCollector collector);
        void SetTime(DateTime time);
        void WriteParameters(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector);
        void WriteValues(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector);
    }
}
