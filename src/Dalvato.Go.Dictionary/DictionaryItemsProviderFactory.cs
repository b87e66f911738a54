/*
 * Picks the items provider for the Dictionary constructor, which calls it each time a dictionary
 * is built. It loads the assembly named in the config and returns the first
 * IDictionaryItemsProvider instance in it that is not DummyDictionaryProvider. When none is found,
 * when all are dummies, or when any step throws, it returns the empty DummyDictionaryProvider
 * instead.
 */
using System;
using Dalvato.Go.Common.Helpers;

namespace Dalvato.Go.Dictionary
{
    internal static class DictionaryItemsProviderFactory
    {
        public static IDictionaryItemsProvider GetDictionaryItemsProvider()
        {
            try
            {
                var detailsProviders = AssemblyHelper.GetInstancesOfInterface<IDictionaryItemsProvider>(AssemblyHelper.GetAssemblyOfUnknownType(DictionaryConfig.Instance.DataProviderAssemblyName, false));
                if (detailsProviders.Count == 0)
                {
                    return DummyDictionaryProvider.Instance;
                }
                foreach (IDictionaryItemsProvider p in detailsProviders)
                {
                    if (p.GetType() != typeof(DummyDictionaryProvider))
                    {
                        // return the first non dummy provider
                        // there must be only one provider provider in configuration file with asseemblyName not equal to Dummyprovider
                        return p;
                    }
                }
            }
            catch (Exception)
            {
                return DummyDictionaryProvider.Instance;
            }
            return DummyDictionaryProvider.Instance;
        }
    }
}
