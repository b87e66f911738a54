/*
 * Holds the fields shared by text requests: the request string, whether it is sent zipped, whether
 * the reply is zipped, and the collector awaiting the reply. All are set once in the constructor.
 */
namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public abstract class DataRequest : PullerRequest
    {
        #region Constructors

        public DataRequest(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector)
        {
            Request = request;
            Collector = collector;
            ZipRequest = zipRequest;
            ZipReply = zipReply;
        }

        #endregion
        #region Public properties

        public IDataTransferCollector Collector { get; private set; }
        public string Request { get; private set; }
        public bool ZipReply { get; private set; }
        public bool ZipRequest { get; private set; }

        #endregion
    }
}
