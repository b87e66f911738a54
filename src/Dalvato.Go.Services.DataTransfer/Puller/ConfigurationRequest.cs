/*
 * Queued configuration read request; it passes its text, compression flags and collector to
 * DataRequest, and GetProtocolState maps it to a ConfigurationRequestState.
 */
namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class ConfigurationRequest : DataRequest
    {
        #region Constructors

        public ConfigurationRequest(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector)
            : base(request, zipRequest, zipReply, collector)
        {
        }

        #endregion

		#region Public methods

		public override Services.Common.ProtocolState GetProtocolState(AbstractDataPuller puller)
		{
            return new ConfigurationRequestState(puller, this);
		}

        #endregion
    }
}
