using System;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Dictionary
{
    /// <summary>
    /// Picks the language provider from the configured assembly, falling back to the empty dummy
    /// provider.
    /// </summary>
    internal static class LanguagesProviderFactory
    {
        public static ILanguagesProvider GetLanguagesProvider()
        {
            try
            {
                // Any failure while loading the assembly or creating instances is swallowed and
                // leads to the dummy provider.
                var languageProviders = AssemblyHelper.GetInstancesOfInterface<ILanguagesProvider>(AssemblyHelper.GetAssemblyOfUnknownType(DictionaryConfig.Instance.DataProviderAssemblyName, false));
                if (languageProviders.Count == 0)
                {
                    return DummyDictionaryProvider.Instance;
                }
                foreach (ILanguagesProvider p in languageProviders)
                {
                    // Provider instances are taken in the order the helper returns them; the first
                    // that is not the dummy wins.
                    if (p.GetType() != typeof(DummyDictionaryProvider))
                    {
                        // return the first non dummy provider
                        // there must be only one provider provider in configuration file with asseemblyName not equal to Dummyprovider
                        return p;
                    }
                }
            }
            catch(Exception)
            {                
            }
            return DummyDictionaryProvider.Instance;
        }
    }
}
