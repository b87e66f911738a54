/*
 * Abstract base for processors that load data from Excel sheets; it adds no members of its own, so
 * derived loaders get only what Processor provides.
 */
using Dalvato.Go.BusinessObjects.Utilities;
using Dalvato.Go.Common.Helpers;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using Dalvato.Tools.DataAcquisition.DriverGenerator.ExcelLoaders;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
	using DriverGenerator = Dalvato.Tools.DataAcquisition.DriverGenerator;
	/// <summary>
	/// Processor per il caricamento dei dati dalla tabella Excel.
	/// </summary>
	public abstract class ExcelLoaderProcessor : Processor
	{
		protected ExcelLoaderProcessor()
			: base()
		{ }
	}
}
