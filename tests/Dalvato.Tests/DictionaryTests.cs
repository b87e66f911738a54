using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Dictionary;
using Dalvato.Go.DictionaryProvider.Text;
using Xunit;

namespace Dalvato.Tests
{
    public class DictionaryTests
    {
        // The calls DictionaryInitializationProxy.Initialize and SimpleInitialization make.
        private static void Start()
        {
            TextFileDictionaryProvider.DictionaryPath = Paths.DictionaryFolder;
            Assert.Equal(1, DictionaryFacade.Cultures.Count);
            Assert.Equal(1, DictionaryFacade.Languages.Count);
            TranslationEntry.SetKeyOnlyTranslator(DictionaryFacade.WithKeyOnly);
            TranslationEntry.SetModuleKeyTranslator(DictionaryFacade.WithModuleAndKey);
            TranslationEntry.SetStringCodeTranslator(DictionaryFacade.WithStringCode);
            TranslationEntry.SetNamespaceAndKeyTranslator(DictionaryFacade.WithNamespaceAndKey);
        }

        [Fact]
        public void StartedDictionaryTranslatesFromTheShippedFile()
        {
            Start();
            Assert.Equal("Password", DictionaryConstants.PASSWORD["en-GB"]);
            Assert.Equal("Save", DictionaryConstants.SAVE["en-GB"]);
            Assert.Equal("Supervisor is ready", I18N.Init.SupervisorIsReady.Translate("en-GB"));
            Assert.Equal(44, DictionaryFacade.GetLanguageIDFromCulture("en-GB"));
            Assert.Equal("en-GB", DictionaryFacade.GetCultureCodeFromLanguageID(44));
        }

        [Fact]
        public void UnknownCultureFallsBackToItsParent()
        {
            Start();
            Assert.Equal("Login", DictionaryConstants.LOGIN["en-US"]);
        }

        [Fact]
        public void MissingKeyGivesTheFallbackOrTheLabelCode()
        {
            Start();
            Assert.Equal("#en-GB#1#9999#", new TranslationEntry(1, 9999).Translate("en-GB"));
            Assert.Equal("spare", DictionaryFacade.WithModuleAndKey("en-GB", 1, 9999, "spare"));
            Assert.Equal("#en-GB#_#init.Not there#", DictionaryFacade.WithNamespaceAndKey("en-GB", "init", "Not there"));
        }
    }
}
