using System.Collections.Generic;
using Dalvato.Go.Common.DataTypes;
using Dalvato.Go.Common.UIData;

namespace Dalvato.Go.BusinessObjects.Settings.GenericSettings
{
    /// <summary>
    /// the RouterAffecter interface
    /// </summary>
    public interface IRouterAffecter
    {
        /// <summary>
        /// A list of routers affected by this field
        /// Pair<string, UIData>, first for the name of the key, second the router
        /// </summary>
        List<Pair<string, UIData>> AffectedRouters { get; }

        /// <summary>
        /// the key of the field name
        /// </summary>
        string Key { get; }

        /// <summary>
        /// apply the configuration to the affected routers
        /// </summary>
        void Apply(string fieldName, UIData configuration);
    }
}
