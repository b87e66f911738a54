/*
 * Initializes the text-file dictionary in three steps. It points the text provider at the
 * dictionary folder and traces the culture and language counts. It copies the dictionary config
 * file from the backend to the frontend folder. It then asks the localization generator to
 * regenerate, forcing regeneration only in DEBUG builds.
 */
namespace Dalvato.Go.Main.InitializationProxies
{
    using System;
    using System.IO;
    using Dalvato.Go.Trace;
    using Dalvato.Go.Dictionary;
    using static Dalvato.Go.Constants.I18N;
    using Dalvato.Go.DictionaryProvider.Text;
    using Dalvato.Go.Common;
    using Dalvato.Go.Supervisor;

    internal sealed class DictionaryInitializationProxy
    {
        #region Methods

        public static void Initialize()
        {
            Tracer.Trace((TraceScope)TraceLevel.Activity, typeof(DictionaryInitializationProxy), "Initialize()", null, "Initialization...");
            // The provider's path is set before DictionaryFacade is queried on the next line.
            TextFileDictionaryProvider.DictionaryPath = Paths.DictionaryFolder;
            Tracer.Trace(TraceLevel.Activity, string.Format("{0} cultures and {1} languages found.", DictionaryFacade.Cultures.Count, DictionaryFacade.Languages.Count));
            
            CopyDictionaryConfigToFrontend();

            // Because of the Conditional attribute, this call is removed from non-DEBUG builds.
            // There, forced stays false when it is passed to Regenerate.
            CheckForceRegeneration();
            LocalizationFileGenerator.Regenerate(forced);
        }

        [System.Diagnostics.Conditional("DEBUG")]
        private static void CheckForceRegeneration()
        {
            forced = true; // In debug mode always regenerate.
        }

        #endregion

        /// <summary>
        /// This is false unless CheckForceRegeneration has run, which happens only in DEBUG builds.
        /// </summary>
        private static bool forced = false;

        private static void CopyDictionaryConfigToFrontend()
        {
            // Any failure of the copy is swallowed, such as a missing source file or a denied
            // write. Initialization then goes on without the frontend copy.
            try
            {
                string sourcePath = Path.Combine(Paths.BackendFolder, @"Dalvato.Go.Dictionary.config");
                string destPath = Path.Combine(Paths.FrontendFolder, @"Dalvato.Go.Dictionary.config");
                File.Copy(sourcePath, destPath, overwrite: true);
            }
            catch (Exception)
            {
            }
        }
    }
}
