/*
 * Renders a widget as one image picked from a family of icons, driven by either a device's state
 * or a digital resource's value, depending on Source. Source selects which configuration object
 * the specific item is read as, and the icon, pattern and format properties all switch on it.
 * CurrentIcon builds a file name from the pattern and a state number, and falls back to the
 * default icon when that file is not on disk or a step throws. VariantImage turns the chosen name
 * into the URL that Render writes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using Dalvato.Go.BusinessObjects.Xml;
using Dalvato.Go.Constants;
using Dalvato.Go.Supervisor;
using DataAcquisitionStatus = Dalvato.Go.Constants.Enums.DataAcquisitionStatus;

namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
    public class LayoutMultipleIcon : LayoutWidget
    {
        public override void Render(StringBuilder b, CultureInfo info)
        {
            // Border and opacity come from the image format of whichever configuration Source
            // selects.
            string divStyle =
                GetBoundsStyle() + " " +
                string.Format("z-index:{0}; ", ReBiasedZIndex) +
                "border:" + ImageFormat.BorderWidth + " solid " + ImageFormat.BorderColor + "; " +
                "opacity:" + ImageFormat.Opacity + ";";

            var quirks = new Quirks();
            TooltipQuirk(quirks);
            // Link quirks are added here, but HasLink allows a link only on device-status icons.
            LinkQuirk(quirks);
            quirks.AddAttribute("id", String.Format("loi{0}", Key));

            b.Append(
                "<img " +
                "class=\"" + quirks.Classes + "\" " +
                quirks.Attributes + " " +
                "style=\"" + divStyle + "\" " +
                "src=\"" + VariantImage + "\">" +
                "</img>");

            RenderCaption(b);
        }

        public override bool SaveBinaryImages(string imageFolder)
        {
            bool oneIconDownloaded = false;

            // The |= operator does not short-circuit, so the default icon and every other icon are
            // saved even after one save succeeds. The result is true if at least one save returned
            // true.
            oneIconDownloaded |= LayoutHelper.SaveBinaryImage(DefaultIcon, imageFolder);
            foreach (var alarmValue in Icons)
            {
                oneIconDownloaded |= LayoutHelper.SaveBinaryImage(alarmValue, imageFolder);
            }

            return oneIconDownloaded;
        }

        /// <summary>
        /// Defaults to DeviceStatus, the first enum member; the switch-based properties throw for
        /// any value outside the two members.
        /// </summary>
        public SourceType Source { get; set; }

        public override String VariantImage
        {
            get { return HttpUtility.ToUrlEncodedPath(Handler.WebImagePath(CurrentIcon)); }
        }

        /// <summary>
        /// Null when the specific item is not a device-status configuration, in which case the
        /// switch-based properties throw under DeviceStatus.
        /// </summary>
        private DeviceStatus AsDeviceStatus
        {
            get { return Widget.Specific.Item as DeviceStatus; }
        }

        private ResourceDigital AsResourceDigital
        {
            get { return Widget.Specific.Item as ResourceDigital; }
        }

        private string CurrentIcon
        {
            get
            {
                // Read before the try block, so an exception from DefaultIcon propagates instead
                // of falling back.
                string defaultImageBasename = DefaultIcon.Source;
                try
                {
                    switch (Source)
                    {
                        case SourceType.DigitalResource:
                            if (Resource == null || Resource.CurrentValue == null)
                                return defaultImageBasename;
                            if (Resource.IsNoLink)
                                return defaultImageBasename;
                            var value = Resource.CurrentValue.AsNumber;
                            if (!value.HasValue)
                                return defaultImageBasename;

                            // Every "*" in the pattern is replaced by the value, e.g. pattern
                            // "pump_*.png" with value 1 gives "pump_1.png", which is used only if
                            // that file exists.
                            var cuttedResource = Pattern.Replace("*", value.ToString());
                            if (!File.Exists(Handler.FileSystemImagePath(cuttedResource)))
                                return defaultImageBasename;
                            return cuttedResource;

                        case SourceType.DeviceStatus:
                            if (Device == null)
                                return defaultImageBasename;

                            int iconState;
                            // States are tested in priority order, so an offline device shows 4
                            // even when it has alarms. Only an online device with updated
                            // acquisition, a link, no change and no awake alarms shows 0.
                            if (!Device.IsOnline)
                                iconState = 4;
                            else if (TheSupervisor.Instance.CurrentSite.DataAcquisitionStatus != DataAcquisitionStatus.UPDATED)
                                iconState = 3;
                            else if (Device.IsNoLink)
                                iconState = 2;
                            else if (Device.IsChanged)
                                iconState = 5;
                            else if (Device.AlarmCount.HasAwakeAlarms)
                                iconState = 1;
                            else
                                iconState = 0;

                            // For example, an online, updated, linked and unchanged device with
                            // awake alarms gets state 1, which turns "pump_*.png" into
                            // "pump_1.png".
                            var cuttedDeviceStatus = Pattern.Replace("*", iconState.ToString());
                            if (!File.Exists(Handler.FileSystemImagePath(cuttedDeviceStatus)))
                                return defaultImageBasename;
                            return cuttedDeviceStatus;

                        default:
                            return defaultImageBasename;
                    }
                }
                catch
                {
                    // Any exception while choosing the icon yields the default icon.
                    return defaultImageBasename;
                }
            }
        }

        private ImageToExport DefaultIcon
        {
            get
            {
                switch (Source)
                {
                    case SourceType.DeviceStatus:
                        return AsDeviceStatus.DefaultIcon;
                    case SourceType.DigitalResource:
                        return AsResourceDigital.DefaultIcon;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        protected override Boolean HasLink
        {
            get
            {
                // Only device-status icons can carry a link, and only when the widget's link is
                // not empty.
                return Source == SourceType.DeviceStatus && !String.IsNullOrEmpty(Widget.Link);
            }
        }

        private IEnumerable<ImageToExport> Icons
        {
            get
            {
                switch (Source)
                {
                    case SourceType.DeviceStatus:
                        return AsDeviceStatus.Icons;
                    case SourceType.DigitalResource:
                        return AsResourceDigital.Icons;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        private ImageFormat ImageFormat
        {
            get
            {
                switch (Source)
                {
                    case SourceType.DeviceStatus:
                        return AsDeviceStatus.ImageFormat;
                    case SourceType.DigitalResource:
                        return AsResourceDigital.ImageFormat;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        protected override bool IsSupposedToHaveDevice
        {
            get { return true; }
        }

        protected override bool IsSupposedToHaveResource
        {
            // A resource is expected only when the icon follows a digital resource's value; a
            // device is expected in both modes.
            get { return Source == SourceType.DigitalResource; }
        }

        private string Pattern
        {
            get
            {
                switch (Source)
                {
                    case SourceType.DeviceStatus:
                        return AsDeviceStatus.Pattern;
                    case SourceType.DigitalResource:
                        return AsResourceDigital.Pattern;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        /// <summary>
        /// The issuing field of this image.
        /// </summary>
        public enum SourceType
        {
            /// <summary>
            /// Showing the state of device
            /// </summary>
            DeviceStatus,

            /// <summary>
            /// Showing the value of a digital resource
            /// </summary>
            DigitalResource
        }
    }
}
