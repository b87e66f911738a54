/*
 * Loads languages and dictionary text from the backend through ApiClient and RestSharp requests
 * with a fixed timeout, recording timings with InitStats and CollectStats. GetLanguages maps the
 * returned DTOs to LanguageEntry values. GetStrings posts the culture code and parses the
 * plain-text body line by line into DictionaryItemEntry values. Only culture-code keys are
 * supported, so the integer overload always throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using RestSharp;
using Dalvato.Go.Backend.Shared;
using Dalvato.Go.Backend.Shared.Dto;
using Dalvato.Go.Backend.Shared.Dto.Dictionary;
using Dalvato.Go.Common.Localization;
using Dalvato.Go.DictionaryProvider.Text;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Dictionary
{
  public class WebApiTextDictionaryProvider : ILanguagesProvider, IDictionaryItemsProvider
  {
    /// <summary>
    /// Matches header lines made of two word characters, a dash, two more word characters, a space,
    /// and then at least one character, such as "fr-FR" followed by text.
    /// </summary>
    private static readonly Regex MatchDictionaryFileHeader = new Regex($@"^\w\w-\w\w{SeparatorHeader}.+$");

    private const int DICTIONARY_API_TIMEOUT = 1000;

    private const string DictionaryItemsProviderCultureStringsExpected =
      "Dictionary provider expects culture-strings as key. Use GetStrings(String cultureCode) instead.";
    private const string MethodNameGetStringsByInt32 = "GetStrings(Int32 languageId)";
    private const char SeparatorHeader = ' ';

    #region Implementation of IDictionaryItemsProvider

    public DictionaryKeyTypeEnum DictionaryKeyType => DictionaryKeyTypeEnum.CultureCodeAsString;

    public List<LanguageEntry> GetLanguages()
    {
      Stopwatch sw = ApiClient.InitStats();
      RestRequest request = ApiClient.BuildRestRequest(new List<KeyValuePair<string, string>>(), "languages", "dictaionaries");
      RestResponse<Dto<List<LanguageDto>>> response = ApiClient.Get<Dto<List<LanguageDto>>>(request, DICTIONARY_API_TIMEOUT);
      ApiClient.CollectStats(sw, request, response);

      var ret = new List<LanguageEntry>();

      // A failed or empty response yields no entries, which the check below turns into an
      // exception.
      if (response.IsSuccessful)
      {
        if (response?.Data?.Result != null)
        {
          foreach (LanguageDto lg in (List<LanguageDto>)response.Data.Result)
          {
            ret.Add(new LanguageEntry(lg.LanguageId, lg.Name, lg.CultureCode));
          }
        }
      }

      // Throwing here instead of returning an empty list makes Languages.Instance fail, which
      // DictionaryFacade records as a load failure for the request.
      if (ret.Count == 0)
        throw new Exception("No languages found");

      return ret;
    }

    public List<DictionaryItemEntry> GetStrings(int languageId)
    {
      // Traced before throwing so the call still appears in the log even if a caller swallows the
      // exception.
      var ex = new NotSupportedException(DictionaryItemsProviderCultureStringsExpected);
      Tracer.Trace(TraceLevel.Error, this, MethodNameGetStringsByInt32, new object[] { languageId }, DictionaryItemsProviderCultureStringsExpected, ex);
      throw ex;
    }

    public List<DictionaryItemEntry> GetStrings(string cultureCode)
    {
      var ret = new List<DictionaryItemEntry>();

      try
      {
        Tracer.Trace(TraceLevel.Info, "TextFileDictionary, request for strings of culture: " + cultureCode);

        Stopwatch sw = ApiClient.InitStats();
        RestRequest request = ApiClient.BuildPostRestRequest(new List<KeyValuePair<string, string>>(), "languages", "dictionary");
        
        var dtoReq = new DtoReq<string>(cultureCode);

        request.AddJsonBody(dtoReq);
        RestResponse response = ApiClient.RawRequest(request, true, DICTIONARY_API_TIMEOUT);
        ApiClient.CollectStats(sw, request, response);
        
        // A failed call is traced and thrown rather than producing an empty list.
        if (!response.IsSuccessful)
        {
          var msg = $"Failed to get dictionary {cultureCode} from backend {response.ResponseStatus} {response.ErrorMessage}";
          Tracer.Trace(TraceLevel.Error, msg);
          throw new Exception(msg);
        }

        // StreamReader decodes as UTF-8 by default and honors a byte order mark in the body.
        using (var m = new MemoryStream(response.RawBytes))
        {
          using (var sr = new StreamReader(m))
          {
            while (!sr.EndOfStream)
            {
              string line = sr.ReadLine()?.Trim();

              if (!string.IsNullOrEmpty(line))
              {
                // The parser returns null for lines it cannot read. Such a line is either the
                // header, which is skipped silently, or is reported as a bad line.
                DictionaryItemEntry? item = DictionaryItemEntryParser.GetStringKeyDictionaryItem(line);

                if (item != null)
                {
                  ret.Add((DictionaryItemEntry)item);
                }
                else if (!MatchDictionaryFileHeader.IsMatch(line)) // skip file header
                {
                  Tracer.Trace(TraceLevel.Warning, "Bad line in dictionary " + cultureCode + ": " + line);
                }
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Any failure, including the HTTP failure above, is traced with its exception and rethrown
        // unchanged.
        Tracer.Trace("Error loading dictionary " + cultureCode, ex);
        throw;
      }

      return ret;
    }

    #endregion
  }
}
