using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Constants;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Enums;
using Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling;

using System;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;

namespace Dalvato.Tools.LayoutObjectsLibrary.FormSurface
{
    /// <summary>
    /// This class is used to serialize the host attributes for the form.
    /// </summary>
    [XmlRoot("FormHostDataSerializable")]
    public class FormHostDataSerializable : LayoutObjectsLibrary.Business.Modelling.ControlSerializable<FormHostDataSerializable>, IFormHostDataSerializable
    {
        #region Proprieties

        #region Host data
        /// <summary>
        /// Defines the title of the surface. If the start character is ’_’ then the
        /// string is considered a tag index and will be used to search from the table.
        /// Could be null when the title is not defined.
        /// </summary>
        [XmlElement("Title")]
        public string Title { get; set; }

        ///<summary>
        ///  position of the title within the surface
        ///</summary>
        [XmlElement("TitlePosition")]
        public TitlePosition TitlePosition { get; set; }

        /// <summary>
        /// Stored as the enum name, so renaming an UserLevelAccess member breaks loading of saved
        /// layouts.
        /// </summary>
        [XmlElement("LayoutUserAccessLevel")]
        public UserLevelAccess LayoutUserAccessLevel { get; set; }

        #region Refresh

        /// <summary> Represents the refresh rate of telemetries [ms] </summary>
        [XmlElement("LayoutRefreshFrequency")]
        public Int32 LayoutRefreshFrequency { get; set; }

        #endregion

        [XmlElement("ParametricLayout")]
        public bool ParametricLayout { get; set; }

        [XmlElement("ContainerAreaWidth")]
        public int ContainerAreaWidth { get; set; }

        [XmlElement("ContainerAreaHeight")]
        public int ContainerAreaHeight { get; set; }

        #region Background image

        /// <summary> 
        /// Represents the background image
        /// sourced by the  ’background-image’ deserialized attribute
        ///</summary>
        [XmlIgnore]
        public System.Drawing.Image Picture { get; set; }

        /// <summary>
        /// XmlSerializer cannot write an Image, so Picture is ignored and this Base64 string
        /// carries it; with no picture the getter returns null and the element is left out of the
        /// XML.
        /// </summary>
        [XmlElement("PictureSerialized")]
        public string PictureSerialized
        {
            get
            {
                if (this.Picture == null)
                {
                    return null;
                }
                else
                {
                    return LayoutHelper.SerializeImageToBase64(this.Picture);
                }
            }
            set
            {
                if (value == null)
                {
                    this.Picture = null;
                }

                this.Picture = LayoutHelper.DeserializeImageFromBase64(value);
            }
        }

        /// <summary> 
        /// Represents the image filename of the background sourced by the pictureSerialized
        ///</summary>        
        [XmlElement("PictureName")]
        public string PictureName { get; set; }

        /// <summary> 
        /// Represents the layout of the background image
        ///</summary>
        [XmlElement("PictureLayout")]
        public ImageLayoutValues PictureLayout { get; set; }

        #endregion

        #region Back color

        /// <summary>
        /// Represents the form's background color ‘back-color’ deserialized attributes
        /// </summary>
        [XmlIgnore]
        public System.Drawing.Color HostBackColor { get; set; }

        /// <summary>
        /// Represents the form's background color in its serialized html form
        /// </summary>
        [XmlElement("HostBackColorSerializable")]
        public string HostBackColorSerializable
        {
            // Color is ignored by the serializer, so the colour travels as this HTML colour string
            // and is converted back to HostBackColor when set.
            get
            {
                Color hostColor = this.HostBackColor;
                return LayoutHelper.ConvertColorToHtmlColor(hostColor);
            }
            set
            {
                this.HostBackColor = LayoutHelper.ConvertColorFromHtmlColor(value);
            }
        }

        #endregion

        #region Sizing

        /// <summary>
        /// Size has public settable Width and Height, so it serializes as nested elements and needs
        /// no string companion.
        /// </summary>
        [XmlElement("SurfaceSizeSerializable")]
        public System.Drawing.Size SurfaceSizeSerializable { get; set; }

        #endregion
        #endregion

        #endregion Proprieties

        #region Init & plumbing
        /// <summary>
        /// Fills this instance from the editor's live settings and returns it so the call can be
        /// chained. It assigns the same fields as SerializeFromAttributes, so a new property must
        /// be added to both methods or it will be lost on one path.
        /// </summary>
        public FormHostDataSerializable InitializeFromSerialization(FormHostData formHostDataAttributes)
        {
            this.Title = formHostDataAttributes.HostTitle;
            this.TitlePosition = formHostDataAttributes.HostTitlePosition;
            this.LayoutUserAccessLevel = formHostDataAttributes.LayoutAccessLevel;

            this.LayoutRefreshFrequency = formHostDataAttributes.LayoutRefreshFrequency;

            this.ParametricLayout = formHostDataAttributes.ParametricLayout;
            this.ContainerAreaWidth = formHostDataAttributes.ContainerAreaWidth;
            this.ContainerAreaHeight = formHostDataAttributes.ContainerAreaHeight;

            // Only the Picture reference is assigned here; the Base64 text is produced later, when
            // PictureSerialized is read during serialization.
            this.Picture = formHostDataAttributes.HostBackgroundImage;
            this.PictureName = formHostDataAttributes.HostBackgroundImageName;
            this.PictureLayout = formHostDataAttributes.HostBackgroundImageDisplay;
            // Set through HostBackColor; HostBackColorSerializable reads from it, so the two never
            // need to be assigned separately.
            this.HostBackColor = formHostDataAttributes.BackColor;


            this.SurfaceSizeSerializable = formHostDataAttributes.SurfaceSize;
            return this;

        }

        ///<summary>
        /// serializes
        ///</summary>
        public void SerializeFromAttributes(FormHostData formHostDataAttributes, ref FormHostDataSerializable caller)
        {
            // Writes into caller, not this, so the instance this method runs on stays unchanged
            // unless it is the same object as caller.
            caller.Title = formHostDataAttributes.HostTitle;
            caller.TitlePosition = formHostDataAttributes.HostTitlePosition;
            caller.LayoutUserAccessLevel = formHostDataAttributes.LayoutAccessLevel;

            caller.LayoutRefreshFrequency = formHostDataAttributes.LayoutRefreshFrequency;

            caller.ParametricLayout = formHostDataAttributes.ParametricLayout;
            caller.ContainerAreaWidth = formHostDataAttributes.ContainerAreaWidth;
            caller.ContainerAreaHeight = formHostDataAttributes.ContainerAreaHeight;

            caller.Picture = formHostDataAttributes.HostBackgroundImage;
            caller.PictureName = formHostDataAttributes.HostBackgroundImageName;
            caller.PictureLayout = formHostDataAttributes.HostBackgroundImageDisplay;
            caller.HostBackColor = formHostDataAttributes.BackColor;


            caller.SurfaceSizeSerializable = formHostDataAttributes.SurfaceSize;

        }
        #endregion Init & plumbing
    }
}
