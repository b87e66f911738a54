using System.Collections.Generic;
using Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Layout;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
    /// <summary>
    /// The layouts list (tools-layout/layouts).
    /// </summary>
    public class LayoutListControllerDto
    {
        public List<LayoutDto> Layouts { get; set; }
    }

    /// <summary>
    /// One layout asked for, with the coordinates (as text) of the device a device-scoped layout shows.
    /// </summary>
    public class SingleLayoutRequestDto
    {
        public int LayoutId { get; set; }

        public string DeviceCoordinates { get; set; }
    }

    /// <summary>
    /// A request a shown layout makes of its layout: the element key (or a "first-last" range of keys)
    /// and, for a parameter write, the value as text.
    /// </summary>
    public class SingleLayoutInvocationDto
    {
        public int LayoutId { get; set; }

        public int Key { get; set; }

        public string Keys { get; set; }

        public string ValueAsText { get; set; }
    }

    /// <summary>
    /// An image of a layout, by the image's file name in the layout's images folder.
    /// </summary>
    public class LayoutImageDto
    {
        public int LayoutId { get; set; }

        public string ImageName { get; set; }
    }
}
