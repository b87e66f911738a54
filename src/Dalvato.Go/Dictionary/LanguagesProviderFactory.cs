/*
 * Supplies the web API languages provider, falling back to the shared DummyDictionaryProvider when
 * its constructor throws.
 */
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Dictionary
{
  internal static class LanguagesProviderFactory
  {
    public static ILanguagesProvider GetLanguagesProvider()
    {
      try
      {
        return new WebApiTextDictionaryProvider();
      }
      catch (Exception)
      {
        return DummyDictionaryProvider.Instance;
      }
    }
  }
}
