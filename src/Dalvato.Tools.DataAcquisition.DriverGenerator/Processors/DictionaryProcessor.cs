/*
 * Loads a translation workbook into a map from dictionary key to a per-language table of texts,
 * and writes one language back out as "key = text" lines. One of the Extract methods must run
 * first, because it creates the map that Save, GetString and HasKey read. ExtractAllSheets parses
 * every sheet. ExtractKeySheets skips sheets without a key column and the vector sheet, and also
 * checks each key's syntax. Parsing stops at the first error, but rows already added stay in the
 * map. Progress reported by the workbook reader is forwarded through OperationProgress.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.IO;

using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Interfaces;
using Dalvato.Go.Common.DataTypes;

using Constants = Dalvato.Go.Constants.Sheets.Dictionary;

using Dalvato.Tools.DataAcquisition.DriverGenerator.Common;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Excel;

#endregion

namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Processors
{
    public class DictionaryProcessor
	{
		#region Private readonly properties

		/// <summary>
		/// The inner map goes from a language column name to that key's cell text. The field is
		/// null until an Extract method runs.
		/// </summary>
		private Dictionary<string, Dictionary<string, string>> translations;
		private string dictionaryFilename;

		#endregion

		#region Public constructors

		public DictionaryProcessor(string dictionaryFilename)
		{
			this.dictionaryFilename = dictionaryFilename;
		}

		#endregion
		#region Public methods

		/// <summary>
		/// Keys listed here are still written, as "key = X", when their translation is empty.
		/// </summary>
		private static string[] compatibilityStrings = { "UTF16", "UTF-8" };

	    public bool HasALoadedDictionary()
	    {
            // True only after an extraction has stored at least one key.
            if (translations != null && translations.Count > 0) return true; else return false;
        }
		public void Save(string filename, string language)
		{
			string fileContent = string.Empty;

			foreach (string key in translations.Keys)
			{
				Dictionary<string, string> thisLangTranslations = translations[key];

				if (thisLangTranslations != null && thisLangTranslations.ContainsKey(language))
				{
					var thisLangTranslation = thisLangTranslations[language];

					if (!String.IsNullOrEmpty(thisLangTranslation))
					{
						// For example, key "OK" with text "Va bene" becomes the line "OK = Va
						// bene" followed by CRLF. Keys with no entry for the language are left
						// out.
						fileContent += (key + " = " + thisLangTranslation + "\r\n");
					}
					else
					{
						// An empty translation is dropped unless the key matches one of the
						// compatibility strings.
						foreach (string compatibilityString in compatibilityStrings)
						{
							if (key == compatibilityString)
							{
								fileContent += (key + " = X\r\n");
							}
						}
					}
				}
			}

			// This StreamWriter constructor overwrites any existing file.
			using (StreamWriter dictionaryWriter = new StreamWriter(filename))
			{
				dictionaryWriter.Write(fileContent);
			}
		}

		public Error ExtractLanguagesForCompact(string[] languages)
		{
			return ExtractAllSheets(languages);
		}

		public Error ExtractLanguagesFromDizionario2(string[] languages)
		{
			return ExtractKeySheets(languages);
		}

		public string GetString(string key, string language)
		{
			if(translations.ContainsKey(key))
			{
				Dictionary<string, string> keyTranslations = translations[key];
				// Returns null when either the key or the language is unknown. A stored null is
				// also returned as it is.
				if(keyTranslations.ContainsKey(language))
					return keyTranslations[language];
			}

			return null;
		}

		public bool HasKey(string key)
		{
			return translations.ContainsKey(key);
		}

		#endregion
		#region Public event properties
		public event EventHandler<Dalvato.Go.Common.DataTypes.EventArgs<Dalvato.Go.Common.DataTypes.Pair<int, int>>> OperationProgress;

		#endregion

		#region Private methods

		private	Error ExtractAllSheets(string[] languages)
		{
			// Replacing the map here discards the results of any earlier extraction.
			translations = new Dictionary<string, Dictionary<string, string>>();

			List<ExcelSheet> sheets = LoadSheets(dictionaryFilename);

			foreach (ExcelSheet aSheet in sheets)
			{
				Error e = ParseSheet(aSheet, languages);

				if (e != null)
				{
					return e;
				}
			}

			return null;
		}

		private	Error ExtractKeySheets(string[] languages)
		{
			translations = new Dictionary<string, Dictionary<string, string>>();

			List<ExcelSheet> sheets = LoadSheets(dictionaryFilename);

			foreach (ExcelSheet sheet in sheets)
			{
				if (sheet.HasColumn(Constants.Column_Key)
					&& sheet.SheetName != Constants.SheetName_Vector)
				{
					// Keys that fail HasDictionaryKeySyntax stop parsing with ErrorWrongKey.
					Error e = ParseSheet(sheet, languages, s => StringHelper.HasDictionaryKeySyntax(s));

					if (e != null)
					{
						return e;
					}
				}
			}

			return null;
		}

		private List<ExcelSheet> LoadSheets(string path)
		{
			ExcelRW xls = new ExcelRW(path);
			// Progress events from the reader are relayed while the workbook is opened and read.
			xls.OperationProgress += OperationProgressHandler;
			xls.Open();

			List<ExcelSheet> sheets = xls.GetAllSheets();

			xls.Close();

			return sheets;
		}

		private Error ParseSheet(ExcelSheet sheet, string[] languages, SyntaxChecker keyChecker = null)
		{
			// Builds the row index on the key column. An error notification is returned as an
			// Error; a non-error notification is ignored.
			Notification n = sheet.BuildFastRowSearch(Constants.Column_Key);
			if(n != null && n.IsError)
				return n as Error;

			List<string> keys = sheet.GetIndexerColumn();
			foreach (var key in keys)
			{
				Error thisKeyError = null;
				Dictionary<string, string> output = new Dictionary<string, string>();

				if(languages != null)
				{
					foreach (var language in languages)
					{
						// A missing language column marks the key as failed, but the cell is still
						// read and stored. The error is returned after the key checks below.
						if(!sheet.HasColumn(language))
						{
							thisKeyError = new Error("Errore sul bloccante");
						}
						string trans = sheet.GetElement(language, key);
						output.Add(language, trans);
					}
				}

				// Later checks overwrite thisKeyError, so a duplicate key takes precedence over a
				// bad key, and a bad key over a missing column.
				if((keyChecker != null) && !keyChecker(key))
				{
					thisKeyError = new Error(Constants.ErrorWrongKey);
				}

				// The map is shared across sheets, so a key repeated on another sheet also counts
				// as a duplicate, and the first occurrence is kept.
				if(translations.ContainsKey(key))
				{
					thisKeyError = new Error(Constants.ErrorKeyDuplication, key);
				}
				else
				{
					// The key is stored even when it failed an earlier check, before that error is
					// returned.
					translations.Add(key, output);
				}
				if (thisKeyError != null)
				{
					thisKeyError.RowName = key;
					thisKeyError.ColumnName = Constants.Column_Key;
					thisKeyError.SheetName = sheet.SheetName;

					return thisKeyError;
				}

			}

			return null;
		}

		#endregion

		#region Private event handlers

		private	void OperationProgressHandler(object sender, Dalvato.Go.Common.DataTypes.EventArgs<Dalvato.Go.Common.DataTypes.Pair<int, int>> args)
		{
			// FirstItem carries the current step and SecondItem the total number of steps.
			InvokeOperationProgress(args.Value.FirstItem, args.Value.SecondItem);
		}

		#endregion

		#region Private invocator methods

		private	void InvokeOperationProgress(int currentStep, int totalSteps)
		{
			// The null check skips raising the event when there are no subscribers.
			if(OperationProgress != null)
				OperationProgress.Invoke(this, new Dalvato.Go.Common.DataTypes.EventArgs<Dalvato.Go.Common.DataTypes.Pair<int, int>>(new Dalvato.Go.Common.DataTypes.Pair<int, int>(currentStep, totalSteps)));
		}

		#endregion
	}
}
