/*
 * Reuses NetCommandsProcessor with the write collection passed straight through, changing only the
 * sheet it reads, which is the same enhanced-resources sheet key that EnhancedResourcesProcessor
 * uses.
 */
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
	public class EnhancedNetCommandsProcessor : NetCommandsProcessor
	{


		#region Constructors
		public EnhancedNetCommandsProcessor(SerializableDictionary<string, WriteSpecification> writeCollection)
			: base(writeCollection)
		{
		}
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
