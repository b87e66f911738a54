/*
 * Reuses ResourcesProcessor unchanged except for its sheet name, the enhanced-resources key that
 * EnhancedNetCommandsProcessor also reads.
 */
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
	public class EnhancedResourcesProcessor : ResourcesProcessor
	{
		#region Constructors
		public EnhancedResourcesProcessor() 
			:base()
		{ }
		#endregion

		#region Overrides
		protected override string MainSheetName
		{
			get
			{
				return P0435Functions.SHEET_13b_LOC_ENH_RES;
			}
		}
		#endregion
	}
}
