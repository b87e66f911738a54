using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
	public class EnhancedWriteProcessor : WriteProcessor 
	{
		#region Private constants
		private const string ENHANCED_COMMAND_COLUMN = "command";
		#endregion

		#region Constructors
		public EnhancedWriteProcessor() 
			: base()
		{ }
		#endregion

		#region Overrides
		/// <summary>
		/// Any other command value gives a null item with true, so a caller that skips null items,
		/// as DataModelProcessor.Run does, passes over the row without error.
		/// </summary>
		protected override bool GetItemObject(ExcelSheet mainSheet, string itemId, out WriteSpecification itemObject)
		{
			string command = mainSheet.GetElement(ENHANCED_COMMAND_COLUMN, itemId);
			if (command != "<none>")
			{
				itemObject = null;
				return true;
			}

			itemObject = new WriteSpecification();
			return true;
		}
		#endregion

		#region Overrides
		protected override string MainSheetName
		{
			get
			{
				return P0435Functions.SHEET_13b_NET_ENH_COMMANDS;
			}
		}

		protected override bool EnhancedCommandsAllowed
		{
			get 
			{
				return true;
			}
		}
		#endregion

	}
}
