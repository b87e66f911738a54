using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// Form-level counterpart of the aggregate list, using the same AggregateObjects and
    /// AggregateObjectsItem names.
    /// </summary>
    public interface IFormHostAggregateListSerializable
    {
        #region Properties
        /// <summary>
        /// List of all objects present in this command area
        /// (it's an instance of an aggregated widget)
        /// </summary>
        [XmlArray("AggregateObjects")]
        [XmlArrayItem("AggregateObjectsItem")]
        List<FormHostAggregateObjectSerializable> ObjectsList
        {
            get;
            set;
        }
        #endregion

        #region Public Methods
        void AddObject(FormHostAggregateObjectSerializable objectSerializable);
        #endregion
    }
}
