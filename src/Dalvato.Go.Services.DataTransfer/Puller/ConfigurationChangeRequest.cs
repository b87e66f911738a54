/*
 * Queued configuration change request; it passes its text, compression flags and collector to
 * DataRequest, and GetProtocolState maps it to a ConfigurationChangeRequestState.
 */
namespace Dalvato.Go.Services.DataTransfer.Puller
{
    public class ConfigurationChangeRequest : DataRequest
    {
        #region Constructors

		public ConfigurationChangeRequest(string request, bool zipRequest, bool zipReply, IDataTransferCollector collector)
            : base(request, zipRequest, zipReply, collector)
        {
        }

        #endregion

		#region Public methods

		public override Services.Common.ProtocolState GetProtocolState(AbstractDataPuller puller)
		{
			return new ConfigurationChangeRequestState(puller, this);
		}

        #endregion
    }
}
