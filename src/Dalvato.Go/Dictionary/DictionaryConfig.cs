/*
 * Reads settings from the XML file named by ConfigFileName, located through FileSystemHelper, once
 * when the static Instance is created. The constructor parses every APPLICATIONSETTINGS section
 * into a private DataContainer, whose fields are exposed as read-only properties. Element and
 * attribute names are matched case-insensitively by upper-casing them. GetCulturesList reopens the
 * file on each call and returns the entries of the first CULTURES section. When the file is
 * missing or cannot be opened, IsInitialized is false and GetCulturesList returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;
using Dalvato.Go.Localization;


namespace Dalvato.Go.Dictionary
{
  internal sealed class DictionaryConfig
  {
    /// <summary>
    /// Built by the static initializer, so the file is read once per application domain.
    /// </summary>
    internal static readonly DictionaryConfig Instance = new DictionaryConfig();

    #region Private constants ........................................................

    private const string ConfigFileName = "Dalvato.Go.Dictionary.config";

    private const string ConfigurationFileNotFound = "Configuration file '{0}' not found.";

    private const string NodeApplicationSettings = "APPLICATIONSETTINGS";

    private const string NodeAttributeCultureCode = "CODE";

    private const string NodeAttributeCultureLanguageId = "LANGUAGEID";

    private const string NodeDataProviderAssembly = "DATAPROVIDERASSEMBLY";

    private const string NodeCulture = "CULTURE";

    private const string NodeCultures = "CULTURES";

    private const string NodeDataSource = "DATASOURCE";

    private const string NodeShowLabelCode = "SHOWLABELCODE";

    #endregion

    #region Private members ..........................................................

    private readonly string _configFileFullPath;

    #endregion

    #region Private structs ...........................................................

    /// <summary>
    /// Holds the values parsed from APPLICATIONSETTINGS. A field stays at its default (null or
    /// false) when its element is absent.
    /// </summary>
    private struct DataContainer
    {
      public string DataProviderAssemblyName;

      public string DataSource;

      public bool ShowLabelCode;
    }

    #endregion

    #region Private properties .......................................................

    /// <summary>
    /// Set only in the constructor. It is false when the file path is empty or when opening the
    /// file throws.
    /// </summary>
    private bool IsInitialized { get; }

    #endregion

    #region Private fields ...........................................................

    private DataContainer _data;

    #endregion

    #region Private methods ..........................................................

    internal List<CultureElement> GetCulturesList()
    {
      // Without a readable file there is nothing to parse, so an empty list is returned rather
      // than null.
      if (!IsInitialized)
      {
        return new List<CultureElement>();
      }

      var settings = new XmlReaderSettings
      {
        ConformanceLevel = ConformanceLevel.Fragment,
        IgnoreWhitespace = true,
        IgnoreComments = true
      };

      XmlReader reader = XmlReader.Create(_configFileFullPath, settings);

      try
      {
        while (reader.Read())
        {
          // Only the first CULTURES element is read, and any later ones are ignored.
          if (reader.NodeType == XmlNodeType.Element && reader.Name.ToUpperInvariant() == NodeCultures)
          {
            return GetCulturesSection(reader);
          }
        }
      }
      finally
      {
        reader.Close();
      }

      // Reached only when the file has no CULTURES element, so callers must handle null as well as
      // an empty list.
      return null;
    }


    internal string DataProviderAssemblyName
    {
      get { return _data.DataProviderAssemblyName; }
    }


    internal string DataSource
    {
      get { return _data.DataSource; }
    }


    internal bool ShowLabelCode
    {
      get { return _data.ShowLabelCode; }
    }

    /// <summary>
    /// Consumes nodes from the current position up to the CULTURES end tag and turns each CULTURE
    /// element into a CultureElement.
    /// </summary>
    private static List<CultureElement> GetCulturesSection(XmlReader reader)
    {
      var culturesList = new List<CultureElement>();

      while (reader.Read())
      {
        switch (reader.NodeType)
        {
          case XmlNodeType.Element:

            if (reader.Name.ToUpperInvariant() == NodeCulture)
            {
              // go through all CULTURE attributes, set values
              string cultureCode = "?";
              // A missing CODE leaves "?", and a missing or blank LANGUAGEID leaves -1. The entry
              // is still added with these markers.
              int languageId = -1;

              while (reader.MoveToNextAttribute())
              {
                switch (reader.Name.ToUpperInvariant())
                {
                  case NodeAttributeCultureCode:
                    cultureCode = reader.Value;
                    break;
                  case NodeAttributeCultureLanguageId:
                    if (reader.Value.Trim() != string.Empty)
                    {
                      // A non-numeric value makes int.Parse throw. The exception leaves
                      // GetCulturesList after its finally block closes the reader.
                      languageId = int.Parse(reader.Value);
                    }
                    break;
                }
              }

              culturesList.Add(new CultureElement(cultureCode, languageId));
            }

            break;
          case XmlNodeType.EndElement:

            if (reader.Name.ToUpperInvariant() == NodeCultures)
            {
              return culturesList;
            }

            break;
        }
      }

      // Returns null when the input ends before the CULTURES end tag.
      return null;
    }

    private DictionaryConfig()
    {
      IsInitialized = true;

      // configuration file full path: this is a webapi host, take it as simple as possible
      _configFileFullPath =
        FileSystemHelper.GetApplicationFilePath(ConfigFileName);

      // An empty path means the file was not found, so the error is traced and reading is skipped.
      if (string.IsNullOrEmpty(_configFileFullPath))
      {
        Tracer.Trace(TraceLevel.Error, this, "DictionaryConfig()", null, string.Format(ConfigurationFileNotFound, ConfigFileName));
        IsInitialized = false;
      }

      try
      {
        if (IsInitialized)
        {
          // ReadConfigFile traces and absorbs parse errors itself. An exception from
          // XmlReader.Create, which runs before its try block, reaches the catch below instead.
          ReadConfigFile(_configFileFullPath);
        }
      }
      catch
      {
        // Fallback values. With ShowLabelCode true, the facade returns label codes instead of
        // translations.
        IsInitialized = false;
        _data.DataProviderAssemblyName = "<no assembly>";
        _data.ShowLabelCode = true;
      }
    }

    private void ReadApplicationSettingsSection(XmlReader reader)
    {
      while (reader.Read())
      {
        switch (reader.NodeType)
        {
          case XmlNodeType.Element:

            if (reader.Name.ToUpperInvariant() == NodeDataProviderAssembly)
            {
              // Advances into the element's text node; an empty element yields the end tag, whose
              // Value is empty, and a self-closing element stays put with an empty Value.
              if (!reader.IsEmptyElement) reader.Read();
              _data.DataProviderAssemblyName = reader.Value;
            }
            else if (reader.Name.ToUpperInvariant() == NodeShowLabelCode)
            {
              if (!reader.IsEmptyElement) reader.Read();
              // Only the text "true", in any letter case, turns the flag on. Any other text,
              // including empty, turns it off.
              _data.ShowLabelCode = reader.Value.ToUpperInvariant() == "TRUE";
            }
            else if (reader.Name.ToUpperInvariant() == NodeDataSource)
            {
              if (!reader.IsEmptyElement) reader.Read();
              _data.DataSource = reader.Value;
            }

            break;

          case XmlNodeType.EndElement:

            // Stops at the matching end tag so the caller's loop resumes after the section.
            if (reader.Name.ToUpperInvariant() == NodeApplicationSettings)
            {
              return;
            }

            break;
        }
      }
    }

    private void ReadConfigFile(string configFileFullPath)
    {
      var settings = new XmlReaderSettings
      {
        ConformanceLevel = ConformanceLevel.Fragment,
        IgnoreWhitespace = true,
        IgnoreComments = true
      };

      XmlReader reader = XmlReader.Create(configFileFullPath, settings);

      var hasErrors = false;

      try
      {
        // Every APPLICATIONSETTINGS section is processed, and a setting that appears again
        // overwrites the earlier value.
        while (reader.Read())
        {
          if (reader.NodeType == XmlNodeType.Element && reader.Name.ToUpperInvariant() == NodeApplicationSettings)
          {
            ReadApplicationSettingsSection(reader);
          }
        }
      }
      catch (Exception e)
      {
        Tracer.Trace(TraceLevel.Error, this, "ReadConfigFile(String)", new object[] { configFileFullPath }, "Error.", e);
        hasErrors = true;
      }
      finally
      {
        // Logs completion, marked "with errors" when the catch ran, and closes the reader on both
        // paths.
        Tracer.Trace(TraceLevel.Verbose, this, "ReadConfigFile(String)", new object[] { configFileFullPath }, "Configuration loaded" + (hasErrors ? " with errors" : "") + ".");
        reader.Close();
      }
    }

    #endregion
  }
}
