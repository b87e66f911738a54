using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Common.GraphicObjects;
using Dalvato.Tools.LayoutObjectsLibrary.Container;
using Dalvato.Tools.LayoutObjectsLibrary.FormSurface;
using Dalvato.Tools.LayoutObjectsLibrary.FormSurface.Parametric;

using System.Linq;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Modelling
{
    public interface IFormHostDataSerializable
    {
        #region Host data

        /// <summary>
        /// Defines the title of the surface. If the start character is ’_’ then the
        /// string is considered a tag index and will be used to search from the table.
        /// Could be null when the title is not defined.
        /// </summary>
        string Title { get; set; }

        ///<summary>
        ///  position of the title within the surface
        ///</summary>
        TitlePosition TitlePosition { get; set; }

        /// <summary>
        /// Access level a user needs to open the layout.
        /// </summary>
        Business.Enums.UserLevelAccess LayoutUserAccessLevel { get; set; }

        #region Refresh

        /// <summary>Represents the refresh rate of telemetries [ms]</summary>
        int LayoutRefreshFrequency { get; set; }

        #endregion

        bool ParametricLayout { get; set; }

        /// <summary>
        /// Width of the container area, stored next to ParametricLayout and copied as is from the
        /// live settings.
        /// </summary>
        int ContainerAreaWidth { get; set; }

        int ContainerAreaHeight { get; set; }

        #region Background image

        /// <summary>
        /// Represents the background image sourced by the  ’background-image’ deserialized attribute
        ///</summary>
        System.Drawing.Image Picture { get; set; }

        /// <summary>
        /// Base64 text form of Picture, used for XML; setting it replaces Picture, and reading it
        /// encodes the current Picture.
        /// </summary>
        string PictureSerialized { get; set; }
        /// <summary>
        /// Represents the image filename of the background sourced by the pictureSerialized
        ///</summary>        
        string PictureName { get; set; }

        /// <summary>
        /// Represents the layout of the background image
        ///</summary>
        ImageLayoutValues PictureLayout { get; set; }

        #endregion

        #region Back color

        /// <summary>
        /// Represents the form's background color ‘back-color’ deserialized attributes
        /// </summary>
        System.Drawing.Color HostBackColor { get; set; }

        /// <summary>
        /// Represents the form's background color in its serialized html form
        /// </summary>
        string HostBackColorSerializable { get; set; }

        #endregion

        #region Sizing

        /// <summary>
        /// Design size of the surface, kept apart from the container area size.
        /// </summary>
        System.Drawing.Size SurfaceSizeSerializable { get; set; }

        #endregion
        #endregion


        /// <summary>
        /// deserialization
        /// </summary>
        /// <param name="formHostDataAttributes"></param>
        /// <returns></returns>
        FormHostDataSerializable InitializeFromSerialization(FormHostData formHostDataAttributes);

        ///<summary>
        /// serializes
        ///</summary>
        void SerializeFromAttributes(FormHostData formHostDataAttributes, ref FormHostDataSerializable caller);

    }
}
