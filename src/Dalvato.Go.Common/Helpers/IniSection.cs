/*
 * One INI section: a name, empty by default for keys that come before any header, and its
 * key-value pairs.
 */
using System;
using System.Collections.Generic;

namespace Dalvato.Go.Common.Helpers
{
    public sealed class IniSection
    {
        public IniSection()
        {
            Name = String.Empty;
            Values = new Dictionary<string, string>();
        }

        #region Properties

        public String Name { get; set; }
        public Dictionary<string, string> Values { get; set; }

        #endregion

        #region Public Methods

        public string GetValue( String key )
        {
            // A missing key gives null rather than throwing.
            return Values.ContainsKey( key ) ? Values[key] : null;
        }

        #endregion
    }
}
