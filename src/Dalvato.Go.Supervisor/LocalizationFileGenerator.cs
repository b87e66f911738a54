/*
 * Writes the dictionary's translations as JSON files, one folder per culture and one file per
 * namespace. Regenerate decides whether to run, then builds a generator from the dictionary folder
 * to the client app dictionary folder and passes it every culture code from DictionaryFacade.
 * Generate prepares each culture folder with BrandNewFolder, then GenerateJsonFile writes each
 * namespace's entries as a flat object of key/text pairs. The semaphore file is switched off only
 * after all cultures are written.
 */
using Dalvato.Go.Common;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Common.Localization;
using Dalvato.Go.Dictionary;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Dalvato.Go.Supervisor
{
    public class LocalizationFileGenerator
    {
        public string OriginalFolder { get; set; }

        public string DestinationFolder { get; set; }

        public LocalizationFileGenerator(string originalFolder, string destinationFolder)
        {
            OriginalFolder = originalFolder;
            DestinationFolder = destinationFolder;
        }

        public static void Regenerate(bool force = false)
        {
            var dontTouchMe = Path.Combine(Paths.BackendFolder, "ResetClientAppLocalizationFiles");
            // Generation runs when forced, when the semaphore file check passes, or when the
            // always-regenerate setting is on; otherwise nothing is written.
            if (!force && 
                !FileSystemHelper.FileSemaphoreCheck(dontTouchMe) &&
                (!GenericSettings.ReactAlwaysRegenerateClientAppLocales))
                return;

            var supervisorCommon = new LocalizationFileGenerator(Paths.DictionaryFolder, Paths.ClientAppDictionaryFolder);
            supervisorCommon.Generate(DictionaryFacade.Cultures.Select(c => c.CultureCode));

            // If Generate throws, this line is not reached, so the semaphore stays set and the
            // next call regenerates again.
            FileSystemHelper.FileSemaphoreOff(dontTouchMe);
        }

        private void Generate(IEnumerable<string> cultureCodes)
        {
            foreach (var cultureCode in cultureCodes)
            {
                string destinationCultrueFolder = Path.Combine(DestinationFolder, cultureCode);

                FileSystemHelper.BrandNewFolder(destinationCultrueFolder, true);

                Dictionary.Dictionary dictionary = DictionaryFacade.GetDictionary(cultureCode);

                foreach (var ns in dictionary.GetNamespaces())
                {
                    // The namespace goes through EpurateCharacters with "-" before ".json" is
                    // added; two namespaces that map to the same name share one path, and the
                    // later write replaces the earlier one.
                    string filename = FileSystemHelper.EpurateCharacters(ns, "-", false) + ".json";

                    string fullFilename = Path.Combine(destinationCultrueFolder, filename);

                    GenerateJsonFile(fullFilename, dictionary.GetEntries(ns));
                }
            }
        }

        private void GenerateJsonFile(string filePath, IEnumerable<DictionaryItemEntry> entries)
        {

            //en ordre alphabétique
            var entriesOrdered = entries.OrderBy(e => e.LabelKey);

            using (StreamWriter sw = new StreamWriter(filePath, false /* ecraser le precedent */))
            {
                sw.WriteLine("{");

                bool isFirstEntry = true;
                foreach (var entry in entriesOrdered)
                {
                    // The separator is written before every entry except the first, so there is no
                    // trailing comma: entries a and b give "{", "  a: x,", "  b: y", "}".
                    if (!isFirstEntry)
                    {
                        sw.WriteLine(",");
                    }

                    isFirstEntry = false;

                    sw.Write("  " + entry.LabelKey.ToJsonString() + ": " + entry.Text.ToJsonString());
                }

                // With no entries the file is just "{" and "}" on two lines.
                if (!isFirstEntry) //si pas d'entrée, pas de CR
                {
                    sw.WriteLine("");
                }

                sw.WriteLine("}");
            }
        }
    }
}
