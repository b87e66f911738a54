/*
 * Fills an IDataModelCommonProperties object for one data model from a spreadsheet. Run sets the
 * Id by parsing dataModelId as an unsigned integer, then sets the Label from the sheet cell where
 * the label column meets the row keyed by that same id. Both steps return true, so Run reports
 * success unless uint.Parse or the sheet lookup throws.
 */
#region Using Directives


using Dalvato.Go.DataAcquisition.Engine.Drivers;

using Constants = Dalvato.Go.Constants.Sheets.DataModel;

using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;

#endregion

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class DataModelCommonPropertiesProcessor : Processor
	{
		#region Private const properties

		private	const	int	Column_0			= 0;
		private	const	int	Column_1			= 1;

		#endregion

		#region Private readonly properties

		private	ExcelSheet	sheet;
		/// <summary>
		/// Index 0 names the description column and index 1 the label column; the array needs at
		/// least two entries or the properties throw IndexOutOfRangeException.
		/// </summary>
		private	string[]	columnMap;
		private	string		dataModelId;
		private IDataModelCommonProperties
						dataModel;
		
		#endregion

		#region Public constructors

		public DataModelCommonPropertiesProcessor(ExcelSheet sheet, string dataModelId, IDataModelCommonProperties dataModel, string[] columnMap)
		{
			this.columnMap	= columnMap;
			this.sheet = sheet;
			this.dataModelId	= dataModelId;
			this.dataModel	= dataModel;
		}

		#endregion

		#region Public methods
		public bool Run()
		{
			bool vReturn = true;

			// The non-short-circuit &= means ParseLabel still runs even if ParseDataModelId were
			// to return false.
			vReturn &= ParseDataModelId();
			vReturn &= ParseLabel();

			return vReturn;
		}

		#endregion

		#region Private methods

		private bool ParseDataModelId()
		{
			// For example "12" gives 12; "-1" throws OverflowException and "abc" throws
			// FormatException.
			dataModel.Id = uint.Parse(dataModelId);

			return true;
		}

		private bool ParseLabel()
		{
			// The id string also serves as the row key for the lookup.
			dataModel.Label	= sheet.GetElement(LabelColumn, dataModelId);

			return true;
		}

		#endregion

		#region Private properties

		private	string	DescriptionColumn
		{
			get { return columnMap[Column_0]; }
			set { columnMap[Column_0] = value; }
		}

		private	string	LabelColumn
		{
			get { return columnMap[Column_1]; }
			set { columnMap[Column_1] = value; }
		}

		#endregion
	}
}
