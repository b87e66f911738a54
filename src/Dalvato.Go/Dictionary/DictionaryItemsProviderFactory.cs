/*
 * Returns the web API provider, or the shared empty DummyDictionaryProvider when constructing the
 * web API provider throws.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Trace;
using Dalvato.Go.Common.Localization;

namespace Dalvato.Go.Dictionary
{
  internal static class DictionaryItemsProviderFactory
  {
    public static IDictionaryItemsProvider GetDictionaryItemsProvider()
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
