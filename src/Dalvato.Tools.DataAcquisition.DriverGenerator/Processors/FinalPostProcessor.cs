/*
 * Finishes a driver build: attaches per identity code a count of parameters by access class,
 * checks resource language coverage and custom-label presence, optionally drops the parameter
 * body, and stores a configuration snapshot in the anagraphics. Each check can be turned off by
 * its Ignore setting.
 */
using Dalvato.Go.DataAcquisition.Common;
using Dalvato.Go.DataAcquisition.Engine.Drivers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Detection;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;
using System.Collections.Generic;

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
	public class FinalPostProcessor : DriverBuilderProcessor
	{
		public FinalPostProcessor()
		{
		}

		public override bool Run(ref Dictionary<string, ExcelSheet> sheetCollection, ref Driver driver)
		{
			bool result = true;

			// Because &= on bool does not short-circuit, every step runs even after one fails;
			// parameter removal comes after the steps that read driver.Parameters.
			result &= BuildParametersVisibilitySummary(driver);
			result &= RemovingAllResourcesIrrelevantWhenParamsRemoved(driver);
			result &= RemovingAllParamManagerIrrelevantWhenParamsRemoved(driver);
			result &= RemoveParameters(driver);

			// Copies the compiler configuration into a new core kept in the anagraphics, the
			// stored form InheritanceProcessor later reads back.
			CompilerConfigurationCore core = new CompilerConfigurationCore();
			Common.CompilerConfiguration.InheritFromCore(this.CompilerConfiguration, core);
			driver.Anagraphics.ConfigurationCore = core;

			return result;
		}

		private bool BuildParametersVisibilitySummary(Driver driver)
		{
			SerializableDictionary<IdentityCode, AnagraphicRecord> anagraphics = driver.Anagraphics.AnagraphicLookup;

			foreach (var elem in anagraphics)
			{
				elem.Value.ParametersVisibilitySummary = this.BuildParametersVisibilitySummaryForSingleIdentityCode(driver, elem.Key);
			}

			return true;
		}

		/// <summary>
		/// Tallies parameters by their access class at this identity code's position. Example:
		/// position 1 with arrays {0,2}, {4,2}, {1,5} gives Values {2,5} and Counts {2,1}, paired
		/// by dictionary enumeration order. No parameters or no index gives an empty summary.
		/// </summary>
		private ParametersVisibilitySummary BuildParametersVisibilitySummaryForSingleIdentityCode(Driver driver, IdentityCode modelCode)
		{
			ParametersVisibilitySummary summary = null;

			SerializableDictionary<uint, ParameterSpecification> parameters = driver.Parameters;
			Dictionary<int, int> localtionCounter = new Dictionary<int, int>();

			if (parameters != null)
			{
				int? index = driver.GetIdentityCodeIndex(modelCode);
				if (index != null)
				{
					foreach (var parameter in parameters)
					{
						int[] accessClasses = parameter.Value.AccessClasses;
						if (index < accessClasses.Length)
						{
							int value = accessClasses[index.Value];
							if (localtionCounter.ContainsKey(value))
							{
								localtionCounter[value]++;
							}
							else
							{
								localtionCounter.Add(value, 1);
							}
						}
						else
						{
							// One too-short AccessClasses array makes the whole summary null.
							return summary;
						}
					}
				}
			}

			int[] visibilities = new int[localtionCounter.Count];
			int[] counts = new int[localtionCounter.Count];
			int y = 0;
			foreach (var pair in localtionCounter)
			{
				visibilities[y] = pair.Key;
				counts[y] = pair.Value;
				y++;
			}

			summary = new ParametersVisibilitySummary();
			summary.Values = visibilities;
			summary.Counts = counts;

			return summary;
		}

		private bool RemoveParameters(Driver driver)
		{
			if (this.CompilerConfiguration.RemoveParameters.Value)
			{
				driver.ParametersBody = null;
			}

			return true;
		}

		/// <summary>
		/// ORs the Category flags of all resources and requires the union to equal LanguagesAll;
		/// otherwise reports an error on the resources sheet name for the configured version.
		/// </summary>
		private bool RemovingAllResourcesIrrelevantWhenParamsRemoved(Driver driver)
		{
			if (this.CompilerConfiguration.IgnoreMissingGroups.Value)
			{
				return true;
			}

			Go.Constants.Enums.ResourceCategory totalLanguagesProvided = 0;
			foreach (var resource in driver.AutoAcquisitionBody.Resources)
			{
				totalLanguagesProvided |= resource.Value.Category;
			}

			if (totalLanguagesProvided != Go.Constants.Enums.ResourceCategory.LanguagesAll)
			{
				Error error = new Error(Localization.GET_MISSING_RESOURCE);
				error.SheetName = P0435Translator.GetSheet(P0435Functions.SHEET_4_RESOURCES, this.CompilerConfiguration.P0435Version);
				this.AddNotification(error);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Passes on the first parameter with the CustomLabel flag; with no such parameter,
		/// including none at all, it reports an error on the parameter-manager sheet.
		/// </summary>
		private bool RemovingAllParamManagerIrrelevantWhenParamsRemoved(Driver driver)
		{
			if (this.CompilerConfiguration.IgnoreMissingProperties.Value)
			{
				return true;
			}

			foreach (var pair in driver.Parameters)
			{
				ParameterSpecification parameter = pair.Value;
				if ((parameter.Properties & Go.Constants.Enums.ParameterProperties.CustomLabel) == Go.Constants.Enums.ParameterProperties.CustomLabel)
				{
					return true;
				}
			}

			Error error = new Error(Localization.GET_MISSING_PROPERTIES);
			error.SheetName = P0435Translator.GetSheet(P0435Functions.SHEET_4_PARAM_MANAGER, this.CompilerConfiguration.P0435Version);
			this.AddNotification(error);
			return false;
		}
		
	}
}
