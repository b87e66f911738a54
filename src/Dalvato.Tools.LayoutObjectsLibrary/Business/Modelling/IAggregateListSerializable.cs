using System.Collections.Generic;
using System.Xml.Serialization;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    /// <summary>
    /// Written as one AggregateName element followed by an AggregateObjects array of
    /// AggregateObjectsItem elements.
    /// </summary>
    public interface IAggregateListSerializable
    {
        #region Properties
        /// <summary>
        /// Name of The aggregated widget
        /// </summary>
        [XmlElement("AggregateName")]
        string AggregateName
        {
            get;
            set;
        }
        
        /// <summary>
        /// List of all objects present in this command area
        /// (it's an instance of an aggregated widget)
        /// </summary>
        [XmlArray("AggregateObjects")]
        [XmlArrayItem("AggregateObjectsItem")]
        List<AggregateObjectSerializable> ObjectsList
        {
            get;
            set;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Appends an object to ObjectsList, whose order is the order written to the XML array.
        /// </summary>
        void AddObject(AggregateObjectSerializable objectSerializable);
        #endregion
    }
}
