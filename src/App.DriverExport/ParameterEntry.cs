/*
 * Pairs a parameter name with its ParameterProperties; both are set once by the constructor and
 * are only read back through get-only properties.
 */
using Dalvato.Go.DataAcquisition.Common.Interfaces;

namespace App.DriverExport
{
    internal class ParameterEntry
    {
        private string parameterName;
        private ParameterProperties properties;

        /// <summary>
        /// Neither argument is checked, so null values are stored and returned as given.
        /// </summary>
        public ParameterEntry(string parameterName, ParameterProperties properties)
        {
            this.parameterName = parameterName;
            this.properties = properties;
        }

        public string ParameterName
        {
            get
            {
                return parameterName;
            }
        }

        public ParameterProperties Properties
        {
            get
            {
                return properties;
            }
        }
    }
}
