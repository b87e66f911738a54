/*
 * XML-serialization contract carrying only a container's location and size, each written as an
 * element of the same name.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    public interface IContainerDataSerializable
    {
        #region Properties
        [XmlElement("ContainerLocation")]
        Point ContainerLocation
        {
            get;
            set;
        }

        [XmlElement("ContainerSize")]
        Size ContainerSize
        {
            get;
            set;
        }
        #endregion
    }
}
