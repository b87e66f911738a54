/*
 * XML contract for a form host's saved layout: title and its position, access level, parametric
 * flag, refresh frequency, area size, background picture and colour, and surface size. Picture and
 * HostBackColor are XmlIgnore, so neither is written as XML. A string companion carries each value
 * instead: PictureSerialized and HostBackColorSerializable. Both methods take a FormHostData. One
 * returns a FormHostDataSerializable, and the other fills one passed by reference.
 */
using System.Drawing;
using System.Xml.Serialization;

using Dalvato.Tools.LayoutObjectsLibrary.Business.Enums;
using Dalvato.Tools.LayoutObjectsLibrary.FormSurface;
using Dalvato.Go.BusinessObjects.Xml;
using Image = System.Drawing.Image;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    public interface IFormHostDataSerializable
    {
        #region Properties

        [XmlElement("Title")]
        string Title { get; set; }

        [XmlElement("TitlePosition")]
        TitlePosition TitlePosition { get; set; }
        
        [XmlElement("LayoutUserAccessLevel")]
        UserLevelAccess LayoutUserAccessLevel { get; set; }

        [XmlElement("ParametricLayout")]
        bool ParametricLayout { get; set; }
        
        [XmlElement("LayoutRefreshFrequency")]
        int LayoutRefreshFrequency { get; set; }

        [XmlElement("ContainerAreaWidth")]
        int ContainerAreaWidth { get; set; }

        [XmlElement("ContainerAreaHeight")]
        int ContainerAreaHeight { get; set; }

        [XmlIgnore]
        Image Picture { get; set; }

        [XmlElement("PictureSerialized")]
        string PictureSerialized { get; set; }

        [XmlElement("PictureName")]
        string PictureName { get; set; }
        
        [XmlElement("PictureLayout")]
        ImageLayoutValues PictureLayout { get; set; }

        [XmlIgnore]
        Color HostBackColor { get; set; }

        [XmlElement("HostBackColorSerializable")]
        string HostBackColorSerializable { get; set; }

        [XmlElement("SurfaceSizeSerializable")]
        Size SurfaceSizeSerializable { get; set; }
        #endregion

        #region Functions

        FormHostDataSerializable InitializeFromSerialization(FormHostData formHostDataAttributes);
        void SerializeFromAttributes(FormHostData formHostDataAttributes, ref FormHostDataSerializable caller);
        #endregion
    }
}
