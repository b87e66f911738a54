/*
 * Holds parsed INI sections keyed by name, with lookups that return null rather than throwing when
 * a section or key is absent. IniParser fills it through AddSection.
 */
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Common.Helpers
{
    public sealed class IniFile
    {
        private readonly Dictionary<string, IniSection> _sections;

        #region Constructors and Destructors

        public IniFile()
        {
            _sections = new Dictionary<string, IniSection>();
        }

        #endregion

        #region Public Methods

        public bool AddSection( IniSection section )
        {
            // A null section or a name already present is refused with false, and the existing
            // section is left untouched.
            if ( section == null || _sections.ContainsKey( section.Name ) )
            {
                return false;
            }

            _sections.Add( section.Name, section );
            return true;
        }

        public IniSection GetSection( String sectionName )
        {
            return _sections.ContainsKey( sectionName ) ? _sections[sectionName] : null;
        }

        public Dictionary<string, IniSection> GetSectionsWithKey( string key )
        {
            Dictionary<string, IniSection> result = new Dictionary<string, IniSection>();
            // Builds a new dictionary of every section that defines the key, keyed by section
            // name. Changing that dictionary leaves this file unchanged, though the section
            // objects are shared.
            foreach ( KeyValuePair<string, IniSection> section in _sections )
            {
                if ( section.Value.Values.ContainsKey( key ) )
                {
                    result.Add( section.Key, section.Value );
                }
            }

            return result;
        }

        public string GetValue( String sectionName, String key )
        {
            IniSection section = GetSection( sectionName );
            return section != null ? section.GetValue( key ) : null;
        }

        #endregion
    }
}
