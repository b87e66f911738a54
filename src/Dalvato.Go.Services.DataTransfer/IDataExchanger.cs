/*
 * Most members take an XML request string and return an IFeedbackCarrier. Historical and real-time
 * data come back as their own carrier types, and SetTime and WriteValues report only a bool.
 */
using System;

using Dalvato.Go.BusinessObjects.Connections;

namespace Dalvato.Go.Services.DataTransfer
{
    /// <summary>
    /// Interface of data exchanger object used to exchange data with devices
    /// </summary>
    public interface IDataExchanger
    {
        RealTimeFilterApplicationResult ConfigureRealTimeData(string xmlConfiguration);
        IFeedbackCarrier ExecuteCommands(string xmlRequest);
        IFeedbackCarrier GetConfiguration(string xmlRequest);
        IDataTransferCarrier GetHistoricalData(string xmlRequest);
        /// <summary>
        /// Gives its results through out parameters: the password bytes for the user name and
        /// whether that user holds data transfer permission.
        /// </summary>
        void GetPassword(string userName, out byte[] password, out bool hasDataTransferPermission);
        IRealTimeCarrier GetRealTimeData();
        IFeedbackCarrier GetSystemInfo(string xmlRequest);
        string OpenConnection(IConnection connection);
        IFeedbackCarrier ReadParameters(string xmlRequest);
        IFeedbackCarrier ReadValues(string xml);
        bool SetTime(DateTime dateTime);
        IFeedbackCarrier WriteParameters(string xmlRequest);
        IFeedbackCarrier ConfigurationChange(string xmlRequest);
        bool WriteValues(string xml);
    }
}
