/*
 * Request state for configuration reads: like the change state it passes false to
 * DataRequestState, using command code 0x20.
 */
namespace Dalvato.Go.Services.DataTransfer.Puller
{
	public class ConfigurationRequestState : DataRequestState
	{
		#region Constructors

		public ConfigurationRequestState(AbstractDataPuller puller, DataRequest request)
			: base(puller, request, false)
		{
		}

        #endregion
		#region Protected properties

		protected override byte CommandCode { get { return 0x20; }}

        #endregion
    }
}
