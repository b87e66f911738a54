using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;

namespace Dalvato.Go.Persistence.Manager
{
    /// <summary>
    /// Keeps the generic settings in an XML file in the data folder, one Setting element per key with
    /// its id and value attributes. A read-only persister never writes the file.
    /// </summary>
    public class GenericSettingsFilePersister : IGenericSettingsPersister
    {
        private readonly object _sync = new object();
        private Dictionary<string, string> _settings;
        private bool _writingsPaused;

        public static string FilePath => Path.Combine(Paths.DataFolder, "GenericSettings.xml");

        public bool IsReadOnly { get; set; }

        public IDictionary<string, string> GetAllGenericSettings()
        {
            lock (_sync) return new Dictionary<string, string>(Settings);
        }

        public string GetGenericSetting(string key)
        {
            lock (_sync) return Settings.TryGetValue(key, out var value) ? value : null;
        }

        public void Reload()
        {
            lock (_sync) _settings = null;
        }

        /// <summary>
        /// While writings are paused (settings being loaded from this store) the value is only kept.
        /// </summary>
        public void SaveGenericSetting(string key, object value)
        {
            lock (_sync)
            {
                Settings[key] = value?.ToString();
                if (!_writingsPaused) Write();
            }
        }

        public void PauseWritings()
        {
            lock (_sync) _writingsPaused = true;
        }

        public void ResumeWritings()
        {
            lock (_sync) _writingsPaused = false;
        }

        public void SaveAll()
        {
            lock (_sync) Write();
        }

        private Dictionary<string, string> Settings => _settings ?? (_settings = Read());

        private static Dictionary<string, string> Read()
        {
            var settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (!File.Exists(FilePath)) return settings;
            foreach (var element in XDocument.Load(FilePath).Root.Elements("Setting"))
            {
                settings[(string)element.Attribute("id")] = (string)element.Attribute("value");
            }
            return settings;
        }

        private void Write()
        {
            if (IsReadOnly) return;
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            new XDocument(new XElement("GenericSettings",
                Settings.Select(s => new XElement("Setting", new XAttribute("id", s.Key), new XAttribute("value", s.Value ?? String.Empty)))))
                .Save(FilePath);
        }
    }
}
