namespace Dalvato.Go.DictionaryProvider.Text
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text.RegularExpressions;
    using Dalvato.Go.Common.Localization;
    using Dalvato.Go.Dictionary;
    using Dalvato.Go.Trace;
    using Dalvato.Go.Constants;

    /// <summary>
    /// It is the text file implementation of IDictionaryItemsProvider, this implementation
    /// will read from a text file string translations for a given language. As text files
    /// are organized by language, to retrieve languages it is necessary to scan the folder.
    /// </summary>
    public class TextFileDictionaryProvider : ILanguagesProvider, IDictionaryItemsProvider
    {
        #region Declarations
        /// <summary>
        /// This is the static field that points to where dictionary folder is on disk.
        /// 
        /// If it is not set it defaults to the data source of the dictionary facade or,
        /// when that is empty, to the common dictionary folder.
        /// </summary>
        private static string _dictionaryPath;

        /// <summary>
        /// By setting this field to a certain value then the dictionary pointed by it
        /// will be used instead of the folder by default.
        /// </summary>
        public static string DictionaryPath
        {
            get
            {
                // The first non-empty value is cached; once resolved, later changes to the facade
                // data source are not picked up until the setter is used.
                if (!string.IsNullOrEmpty(_dictionaryPath))
                {
                    return _dictionaryPath;
                }
                _dictionaryPath = DictionaryFacade.DataSource;
                if (string.IsNullOrEmpty(_dictionaryPath))
                {
                    // Reached only when both an explicit path and the facade data source are null
                    // or empty.
                    _dictionaryPath = Common.Paths.DictionaryFolder;
                }
                return _dictionaryPath;
            }
            set
            {
                _dictionaryPath = value;
            }
        }

        ///<summary>
        /// Important Note: the file dictionary pattern MUST contain the culture code: DICTIONARY.{0}.TXT
        /// and the file line pattern as follows:
        /// Language code in system internal format: WhiteSpace Language name 
        /// i.e. : EN-GB English
        /// </summary>
        public const string FORMAT_DICTIONARY_FILENAME = "Dictionary.{0}.txt";
        private const int StringKeyLength = 8;

        /// <summary>
        /// This is the format that a file must comply to: any other sort of combination like
        /// "pt-xx.dic", "pt-PT.txt" will be discarted. On the other hand names like: "Dictionary.pt-BR.txt"
        /// will work
        /// </summary>
        private static readonly Regex MatchDictionaryFileHeader = new Regex(@"^\w\w-\w\w" + SeparatorHeader + ".+$");
        /// <summary>
        /// Only files named "Dictionary.xx-xx..." are scanned, so files already renamed with the
        /// inconsistent prefix are skipped on later calls.
        /// </summary>
        private static readonly Regex MatchDictionaryFilename = new Regex(@"^Dictionary\.\w\w-\w\w\..*$");

        private const string DictionaryItemsProviderCultureStringsExpected = "Dictionary provider expects culture-strings as key. Use GetStrings(String cultureCode) instead.";
        private const char SeparatorModuleId = ',';
        private const string FormatInconsistentFileRename = @"INCONSISTENT {0}";
        private const char SeparatorHeader = ' ';
        private const char SeparatorKeyValue = ' ';
        private const string MethodNameGetStringsByInt32 = "GetStrings(Int32 languageId)";

        #endregion

        #region Implementation of ILanguageProvider

        public DictionaryKeyTypeEnum DictionaryKeyType
        {
            get { return DictionaryKeyTypeEnum.CultureCodeAsString; }
        }

        ///<summary>
        /// Retrieves the language list and returns the languages: i.e. [{ ID="pt-PT", Name="Portuguese" }, { ID="pt-BR", Name="Portuguese Brazil" } ]
        ///</summary>
        ///<returns>The LanguageList, in the object corrisponding to the executing project</returns>
        public List<LanguageEntry> GetLanguages()
        {
            List<LanguageEntry> languageEntries = new List<LanguageEntry>();

            if (Directory.Exists(DictionaryPath))
            {
                foreach (string filePath in Directory.GetFiles(DictionaryPath))
                {
                    string fileName = Path.GetFileName(filePath);

                    // Directory.GetFiles returns the array up front, so moving a file inside the
                    // loop does not disturb the iteration.
                    Match matchPattern = MatchDictionaryFilename.Match(fileName);

                    if (matchPattern.Success)
                    {
                        LanguageEntry? language = RetrieveLanguageParams(filePath);
                        if (language.HasValue)
                        {
                            languageEntries.Add(language.Value);
                        }
                        else
                        {
                            // The rename keeps a header-less file out of later scans; File.Move
                            // throws if a file with the target name already exists, and that
                            // exception escapes this method.
                            File.Move(filePath, Path.Combine(DictionaryPath, string.Format(FormatInconsistentFileRename, fileName)));
                            Tracer.Trace(TraceLevel.Warning, this, "GetLanguages()", null, filePath + " file has no header line. It has been marked as inconsistent.");
                        }
                    }
                }
            }
            return languageEntries;
        }

        public static LanguageEntry? RetrieveLanguageParams(string filePath)
        {
            using (StreamReader innerFileReader = new StreamReader(filePath))
            {
                // The header need not be the first line; the first line anywhere in the file that
                // matches the header pattern is used.
                while (!innerFileReader.EndOfStream)
                {
                    string line = innerFileReader.ReadLine();

                    if (line != null && MatchDictionaryFileHeader.IsMatch(line))
                    {
                        // The header pattern guarantees the separator at index 5, so the code is
                        // the five characters before it, e.g. "pt-BR Portuguese Brazil" gives
                        // "pt-BR" and "Portuguese Brazil".
                        int headerEnd = line.IndexOf(SeparatorHeader);

                        string languageCultureInfo = line.Substring(0, headerEnd);
                        string languageName = line.Substring(headerEnd + 1, line.Length - headerEnd - 1);
                        return new LanguageEntry(
                            DictionaryFacade.GetLanguageIDFromCulture(languageCultureInfo),
                            languageName,
                            languageCultureInfo);
                    }
                }
            }
            // A null result tells the caller that no header line exists, which leads to the file
            // being renamed.
            return null;
        }

        public static string GetDictionaryFilePath(string cultureCode)
        {
            string fileTranslatedName = string.Format(FORMAT_DICTIONARY_FILENAME, cultureCode);

            return Path.Combine(DictionaryPath, fileTranslatedName);
        }

        private DictionaryItemEntry? GetStringKeyDictionaryItem2(string line)
        {
            // 1. read the module
            int i = 0;
            int? module = null;
            int? id = null;
            string text;
            // Reading line[0] throws on an empty string, so callers must pass a non-empty line.
            if (char.IsDigit(line[i]))
            {
                // get the number
                module = 0;
                while (i < line.Length && char.IsDigit(line[i]))
                {
                    module *= 10;
                    module += line[i] - '0';
                    i++;
                }

                // If the line is all digits, i equals line.Length here and the index throws.
                if (line[i] == SeparatorModuleId)
                {
                    id = 0;
                    i++;
                    while (i < line.Length && char.IsDigit(line[i]))
                    {
                        id *= 10;
                        id += line[i] - '0';
                        i++;
                    }
                    // OK, we have module id
                }
            }

            string textKey = string.Empty;

            // Without a comma the first number is treated as the id and module stays null, e.g.
            // "42 Text" gives id 42; with a comma "3,15 Text" gives module 3 and id 15.
            if (module.HasValue)
            {
                // 2. check if this is a correct dictionary file line
                if (line.Length > i && line[i] == SeparatorKeyValue)
                {
                    // OK, continue to read value
                    text = Common.Helpers.StringHelper.ChopLeft(line, i + 1);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                // A bare eight-character key gets a separator appended so it is accepted with an
                // empty text.
                if (line.Length == StringKeyLength)
                {
                    line += SeparatorKeyValue;
                }

                if (line.Length > StringKeyLength && line[StringKeyLength] == SeparatorKeyValue)
                {
                    textKey = Common.Helpers.StringHelper.Left(line, StringKeyLength);
                    text = Common.Helpers.StringHelper.ChopLeft(line, StringKeyLength + 1);
                }
                else
                {
                    return null;
                }
            }

            // 3. process values
            if (!module.HasValue)
            {
                return DictionaryItemEntry.NewTextKeyOnly(textKey, text);
            }
            else if (!id.HasValue)
            {
                return DictionaryItemEntry.NewModuleAndKey(null, module.Value, text);
            }
            else
            {
                return DictionaryItemEntry.NewModuleAndKey(module, id.Value, text);
            }
        }
        #endregion

        #region Implementation of IDictionaryItemsProvider

        /// <summary>
        /// Lookups by numeric language id are rejected; the error is traced before throwing so it
        /// is logged even if the caller swallows it.
        /// </summary>
        public List<DictionaryItemEntry> GetStrings(int languageId)
        {
            Exception ex = new NotSupportedException(DictionaryItemsProviderCultureStringsExpected);
            Tracer.Trace(TraceLevel.Error, this, MethodNameGetStringsByInt32, new object[] { languageId }, DictionaryItemsProviderCultureStringsExpected, ex);
            throw ex;
        }

        public List<DictionaryItemEntry> GetStrings(string cultureCode)
        {
            List<DictionaryItemEntry> entries = new List<DictionaryItemEntry>();

            try
            {
                string filePath = GetDictionaryFilePath(cultureCode);
                string fileName = Path.GetFileName(filePath);
                Tracer.Trace(TraceLevel.Info.Scope(TraceScopes.Dictionary), "TextFileDictionary, request for strings of culture: " + cultureCode);
                if (File.Exists(filePath))
                {
                    using (StreamReader reader = new StreamReader(filePath))
                    {
                        while (!reader.EndOfStream)
                        {
                            // Trimming lets indented or trailing-space lines match the anchored
                            // patterns, and blank lines are skipped silently.
                            string line = reader.ReadLine()?.Trim();

                            if (!string.IsNullOrEmpty(line))
                            {
                                DictionaryItemEntry? entry = DictionaryItemEntryParser.GetStringKeyDictionaryItem(line);

                                if (entry != null)
                                {
                                    entries.Add(entry.Value);
                                }
                                else if (!MatchDictionaryFileHeader.IsMatch(line))
                                {
                                    Tracer.Trace(TraceLevel.Warning.Scope(TraceScopes.Dictionary), "Bad line in " + fileName + ": " + line);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A missing file is logged and an empty list is returned rather than an
                    // exception.
                    Tracer.Trace(TraceLevel.Error.Scope(TraceScopes.Dictionary), filePath + " does not exists.");
                }
            }
            catch (Exception ex)
            {
                // Any failure while reading is logged and swallowed, so the caller gets the
                // entries parsed up to that point.
                Tracer.TraceException(this, "GetString(String)", new object[] { cultureCode }, ex);
            }

            return entries;
        }
        #endregion
    }
}
