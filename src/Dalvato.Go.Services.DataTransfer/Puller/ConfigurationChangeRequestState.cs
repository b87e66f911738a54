/*
 * Request state for configuration changes: it passes false as the third DataRequestState argument
 * and uses command code 0x33.
 */
namespace Dalvato.Go.Services.DataTransfer.Puller
{
	public class ConfigurationChangeRequestState : DataRequestState
	{
		#region Constructors

		public ConfigurationChangeRequestState(AbstractDataPuller puller, DataRequest request)
			: base(puller, request, false)
		{
		}

        #endregion
		#region Protected properties

		protected override byte CommandCode { get { return 0x33; }}

        #endregion
    }
}
