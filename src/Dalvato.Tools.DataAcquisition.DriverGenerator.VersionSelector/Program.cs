/*
 * Reports through the process exit code whether a supported spreadsheet provider is installed:
 * FAILURE when none is found, SUCCESS otherwise.
 */
using System;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.VersionSelector
{
	class Program
	{
		static void Main(string[] args)
		{
			var excelProvider = ExcelProviderSelector.GetExcelProviderString();
			if (string.IsNullOrEmpty(excelProvider))
			{
				Environment.Exit(VersionSelectorExitCodes.FAILURE);
			}
			Environment.Exit(VersionSelectorExitCodes.SUCCESS);
		}
	}
}
