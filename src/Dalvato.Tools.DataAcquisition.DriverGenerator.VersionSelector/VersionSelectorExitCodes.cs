/*
 * Process exit codes passed to Environment.Exit by the selector's entry point.
 */
namespace Dalvato.Tools.DataAcquisition.DriverGenerator.VersionSelector
{
	public static class VersionSelectorExitCodes
	{
		public const int SUCCESS = 2;
		public const int FAILURE = -2;
	}
}
