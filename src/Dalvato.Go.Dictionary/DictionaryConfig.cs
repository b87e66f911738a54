/*
 * Reads Dalvato.Go.Dictionary.config, which FileSystemHelper locates, as an XML fragment whose
 * element and attribute names are matched case-insensitively. The singleton constructor reads the
 * APPLICATIONSETTINGS section once into a DataContainer. That container backs the
 * DataProviderAssemblyName, DataSource and ShowLabelCode properties. GetCulturesList opens the
 * file again on every call and returns the CULTURE entries found under CULTURES. IsInitialized is
 * set only in the constructor and records whether the file was found and a reader could be created
 * for it; when it is false, GetCulturesList returns an empty list.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Dictionary
{
    /// <summary>
    /// Holds raw CULTURE values as read from the file. The code is "?" and the ID is -1 when the
    /// attribute is missing; Culture does the validation later.
    /// </summary>
    internal struct CultureElement
    {
        internal readonly string CultureCode;
        
        internal readonly int LanguageId;

        internal CultureElement(string cultureCode, int languageId)
        {
            CultureCode = cultureCode;
            LanguageId = languageId;
        }

        /// <summary>
        /// Returns only the code, which is what the loaded-cultures trace in Cultures joins into
        /// its message.
        /// </summary>
        public override string ToString()
        {
            return CultureCode;
        }
    }

    internal sealed class DictionaryConfig            
    {
        #region Data

        private const string ConfigFileName = "Dalvato.Go.Dictionary.config";
        
        private const string ConfigurationFileNotFound = "Configuration file '{0}' not found.";
        
        private const string NodeApplicationSettings = "APPLICATIONSETTINGS";
        
        private const string NodeAttributeCultureCode = "CODE";
        
        private const string NodeAttributeCultureLanguageId = "LANGUAGEID";
        
        private const string NodeCulture = "CULTURE";
        
        private const string NodeCultures = "CULTURES";
        
        private const string NodeDataProviderAssembly = "DATAPROVIDERASSEMBLY";
        
        private const string NodeDataSource = "DATASOURCE";
        
        private const string NodeShowLabelCode = "SHOWLABELCODE";

        private readonly string _configFileFullPath;

        /// <summary>
        /// Because this is a struct, before any settings are read it holds a null assembly name, a
        /// null data source and ShowLabelCode false. A missing file leaves those values in place.
        /// </summary>
        private DataContainer _data;
        #endregion
        #region Singleton Section

        internal static readonly DictionaryConfig Instance = new DictionaryConfig();

        private DictionaryConfig()
        {
            this.IsInitialized = true;
            // An empty or null path means the file was not found, so the constructor skips reading
            // and keeps the default settings.
            this._configFileFullPath = FileSystemHelper.GetApplicationFilePath(ConfigFileName);
            if (string.IsNullOrEmpty(this._configFileFullPath))
            {
                Tracer.Trace(TraceLevel.Error,this,"DictionaryConfig()",null,string.Format(ConfigurationFileNotFound, ConfigFileName));
                this.IsInitialized = false;                
            }

            try
            {
                if (this.IsInitialized)
                {
                    // ReadConfigFile catches errors inside its own try block, so this catch sees
                    // only failures outside it, such as XmlReader.Create failing to open the file.
                    this.ReadConfigFile(this._configFileFullPath);
                }
            }
            catch
            {
                // After such a failure, ShowLabelCode is forced to true, so DictionaryFacade
                // returns label codes instead of texts, and DataProviderAssemblyName becomes "<no
                // assembly>".
                IsInitialized = false;
                this._data.DataProviderAssemblyName = "<no assembly>";
                this._data.ShowLabelCode = true;
            }
        }
        #endregion
        #region Methods
        
        internal List<CultureElement> GetCulturesList()
        {
            if (!this.IsInitialized)
            {
                return new List<CultureElement>();
            }

            // Fragment conformance accepts a file with more than one top-level element. Skipping
            // whitespace and comments means the loop sees only elements and text.
            XmlReaderSettings settings = new XmlReaderSettings {ConformanceLevel = ConformanceLevel.Fragment, IgnoreWhitespace = true, IgnoreComments = true};           
            XmlReader reader = XmlReader.Create(_configFileFullPath, settings);
            try
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name.ToUpperInvariant() == NodeCultures)
                    {
                        // Only the first CULTURES element is read, and the finally block closes
                        // the reader on this return too.
                        return GetCulturesSection(reader);
                    }
                }
            }
            finally
            {
                reader.Close();
            }
            // Reached when the file has no CULTURES element, so the caller gets null rather than
            // an empty list.
            return null;
        }

        internal string DataProviderAssemblyName
        {
            get
            {
                return _data.DataProviderAssemblyName;
            }
        }
        
        internal string DataSource
        {
            get
            {
                return this._data.DataSource;
            }
        }
        
        internal bool ShowLabelCode
        {
            get
            {
                return _data.ShowLabelCode;
            }
        }

        /// <summary>
        ///  Loop Cultures element and fill global object with cultures information.
        /// </summary>
        /// <param name="reader">XmlReader initialized in dictionary configuration file (Dalvato.Go.Dictionary.config)</param>
        /// <returns>CultureElement list.</returns>
        private static List<CultureElement> GetCulturesSection(XmlReader reader)
        {
            List<CultureElement> cultures = new List<CultureElement>();
            
            // Reading continues from the CULTURES start tag. Every CULTURE element is collected
            // until the CULTURES end tag, and elements with other names are skipped.
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element: 
                        if (reader.Name.ToUpperInvariant() == NodeCulture)
                        {
                            string cultureCode = "?";
                            int languageId = -1;
                            // Attributes are walked in order. A repeated attribute overwrites the
                            // earlier value, and unknown attributes are ignored.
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
                                            // int.Parse throws FormatException on text such as
                                            // "abc", and neither this method nor GetCulturesList
                                            // catches it. An empty or blank value keeps -1.
                                            languageId = int.Parse(reader.Value);
                                        }
                                        break;
                                }
                            }
                            cultures.Add(new CultureElement(cultureCode, languageId));                   
                        } 
                        break;
                    case XmlNodeType.EndElement:
                        if (reader.Name.ToUpperInvariant() == NodeCultures)
                        {
                            return cultures;
                        }
                        break;
                }
            }
            // Reached only if the input ends before the CULTURES end tag.
            return null;
        }
        
        private bool IsInitialized { get; }

        private void ReadApplicationSettingsSection(XmlReader reader)
        {
            while (reader.Read())
            {
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if (reader.Name.ToUpperInvariant() == NodeDataProviderAssembly)
                        {
                            // Moves onto the text node inside the element; an empty element yields
                            // its end tag, and a self-closing one stays put, both with an empty Value.
                            if (!reader.IsEmptyElement) reader.Read();
                            _data.DataProviderAssemblyName = reader.Value;
                        }
                        else if (reader.Name.ToUpperInvariant() == NodeShowLabelCode)
                        {
                            if (!reader.IsEmptyElement) reader.Read();
                            // The value is upper-cased before the comparison, so "true" and "True"
                            // turn the setting on. Any other text, or an empty element, turns it
                            // off.
                            _data.ShowLabelCode = reader.Value.ToUpperInvariant() == "TRUE";    
                        }
                        else if (reader.Name.ToUpperInvariant() == NodeDataSource)
                        {
                            if (!reader.IsEmptyElement) reader.Read();
                            _data.DataSource = reader.Value;
                        }
                        break;
                    case XmlNodeType.EndElement:
                        // Returns at the section's end tag, and the caller's loop resumes after
                        // it. A later APPLICATIONSETTINGS section therefore overwrites values read
                        // from an earlier one.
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
            XmlReaderSettings settings = new XmlReaderSettings {ConformanceLevel = ConformanceLevel.Fragment, IgnoreWhitespace = true, IgnoreComments = true};
            XmlReader reader = XmlReader.Create(configFileFullPath, settings);
            // Records a caught error so the final debug trace reports "with errors". Settings read
            // before the error are kept.
            bool withError = false;
            try
            {
                while(reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name.ToUpperInvariant() == NodeApplicationSettings)
                    {
                        ReadApplicationSettingsSection(reader);
                    }
                }
            }       
            catch(Exception x)
            {
                Tracer.Trace(TraceLevel.Error, this, "ReadConfigFile(String)", new object[]{configFileFullPath}, "Error.", x);
                withError = true;
            }
            finally
            {
                Tracer.Trace(TraceLevel.Debug,this,"ReadConfigFile(String)", new object[]{configFileFullPath}, "Configuration loaded" + (withError?" with errors":"")  + ".");
                reader.Close();                
            }            
        }
        #endregion
        private struct DataContainer
        {
            public string DataProviderAssemblyName;
            public string DataSource;
            public bool ShowLabelCode;
        }
    }
}
