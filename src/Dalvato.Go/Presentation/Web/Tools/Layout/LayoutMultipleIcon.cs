/*
 * Renders a layout widget as an HTML img tag whose picture is chosen at render time from either a
 * device's status or a digital resource's current value. Source decides which specific item
 * (DeviceStatus or ResourceDigital) supplies the default icon, the icon list, the image format and
 * the file-name pattern, and each of those accessors throws ArgumentOutOfRangeException for any
 * other Source value. CurrentIcon puts a computed number in place of the pattern's '*' and falls
 * back to the default icon when the file is missing or a step fails. SaveBinaryImages writes the
 * default icon and every variant to a folder.
 */
namespace Dalvato.Go.Presentation.Web.Tools.Layout
{
    using System;
    using System.IO;
    using System.Text;
    using BusinessObjects.Xml;
    using Constants.Enums;
    using Supervisor;

    public class LayoutMultipleIcon : LayoutWidget
    {
        public enum SourceType
        {
            DeviceStatus,
            DigitalResource
        }

        public SourceType Source { get; set; }

        /// <summary>
        /// Reads CurrentIcon on every access, so each render shows the state at that moment rather
        /// than a cached choice.
        /// </summary>
        public override string VariantImage { get { return CurrentIcon; } }

        public override void Render(StringBuilder b, System.Globalization.CultureInfo info)
        {
            string bounds = GetBoundsStyle();
            string zIndex = string.Format("z-index:{0}; ", ReBiasedZIndex);
            string border = "border:" + ImageFormat.BorderWidth + " solid " + ImageFormat.BorderColor + "; ";
            string opacity = "opacity:" + ImageFormat.Opacity + ";";

            // Bounds and z-index come from the base widget, while border and opacity come from the
            // selected item's ImageFormat.
            string style = bounds + " " + zIndex + border + opacity;

            var quirks = new Quirks();
            TooltipQuirk(quirks);
            LinkQuirk(quirks);
            // The tooltip and link quirks add their classes and attributes first, then the id is
            // "loi" followed by Key, so Key 7 gives "loi7".
            quirks.AddAttribute("id", string.Format("loi{0}", Key));

            // The src is the web path of the icon picked by VariantImage, and RenderCaption
            // appends its markup after the img.
            b.Append("<img class=\"" + quirks.Classes + "\" " + quirks.Attributes + " style=\"" + style + "\" src=\"" + Handler.WebImagePath(VariantImage) + "\"></img>");

            RenderCaption(b);
        }

        public override bool SaveBinaryImages(string imageFolder)
        {
            // The results are OR-combined, so the method returns true if saving any single image
            // reported a change. Because |= does not short-circuit, every image is still saved
            // after one returns true.
            bool changed = false;
            // Save all the variants
            changed |= LayoutHelper.SaveBinaryImage(DefaultIcon, imageFolder);
            foreach (ImageToExport image in Icons)
            {
                changed |= LayoutHelper.SaveBinaryImage(image, imageFolder);
            }

            return changed;
        }

        private DeviceStatus AsDeviceStatus
        {
            get
            {
                // The as-cast yields null when the specific item is not a DeviceStatus.
                return Widget.Specific.Item as DeviceStatus;
            }
        }

        private ResourceDigital AsResourceDigital
        {
            get
            {
                // The as-cast yields null when the specific item is not a ResourceDigital.
                return Widget.Specific.Item as ResourceDigital;
            }
        }

        private string CurrentIcon
        {
            get
            {
                // DefaultIcon is read before the try block, so an exception it throws still
                // reaches the caller.
                var defaultIcon = DefaultIcon.Source;
                // Any exception inside the switch is swallowed, and the default icon is returned
                // at the end.
                try
                {
                    switch (Source)
                    {
                        case SourceType.DeviceStatus:
                            if (Device == null)
                                return defaultIcon;

                            int index = 0;
                            // The checks run in priority order and the first match wins. For
                            // example, a device that is online, linked and unchanged, with awake
                            // alarms while acquisition has started, gets InfoAlarms.
                            if (!Device.IsOnline)
                                index = (int)DeviceStatusIndex.InfonNoLink;
                            else if (TheSupervisor.Instance.LeanDataAcquisitionStatus != DataAcquisitionStatus.Started)
                                index = (int)DeviceStatusIndex.InfoStarting;
                            else if (Device.IsNoLink)
                                index = (int)DeviceStatusIndex.InfoHardNoLink;
                            else if (Device.IsChanged)
                                index = (int)DeviceStatusIndex.InfoChanged;
                            else if (Device.AlarmCount.HasAwakeAlarms)
                                index = (int)DeviceStatusIndex.InfoAlarms;
                            else
                                index = (int)DeviceStatusIndex.InfoDefault;
                            // Substitute the '*' in the pattern from DeviceStatus to Status
                            string icon = Pattern.Replace("*", index.ToString());
                            // With pattern "st_*.png" and index 3 the name becomes "st_3.png". If
                            // no file exists at that path on disk, the default icon is used
                            // instead.
                            if (!File.Exists(Handler.FileSystemImagePath(icon)))
                                return defaultIcon;
                            else
                                return icon;
                        case SourceType.DigitalResource:
                            // A missing resource or value, a no-link resource, or a value with no
                            // numeric form all fall back to the default icon.
                            if (!(Resource?.CurrentValue != null))
                                return defaultIcon;
                            else if (Resource.IsNoLink)
                                return defaultIcon;

                            var num = Resource.CurrentValue.AsNumber;
                            if (num == null)
                                return defaultIcon;

                            // Substitute the '*' in the pattern from ResourceDigital with num
                            string icon2 = Pattern.Replace("*", num.ToString());
                            // The number is inserted through ToString, so value 1 turns "*" into
                            // "1". A file that does not exist falls back to the default icon.
                            if (!File.Exists(Handler.FileSystemImagePath(icon2)))
                                return defaultIcon;
                            else
                                return icon2;
                    }
                }
                catch
                {
                }

                return defaultIcon;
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
                        throw new ArgumentOutOfRangeException("Source");
                }
            }
        }

        protected override bool HasLink
        {
            // A link applies only to device-status icons that have a non-empty link.
            get { return Source == SourceType.DeviceStatus && !string.IsNullOrEmpty(Widget.Link); }
        }

        private System.Collections.Generic.IEnumerable<ImageToExport> Icons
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
                        throw new ArgumentOutOfRangeException("Source");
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
                        throw new ArgumentOutOfRangeException("Source");
                }
            }
        }

        protected override bool IsSupposedToHaveDevice { get { return true; } }

        /// <summary>
        /// A device is always expected, but a resource is expected only when the source is a
        /// digital resource.
        /// </summary>
        protected override bool IsSupposedToHaveResource { get { return Source == SourceType.DigitalResource; } }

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
                        throw new ArgumentOutOfRangeException("Source");
                }
            }
        }
    }
}
