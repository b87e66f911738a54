/*
 * Holds static helpers for the layout library: the application folder and conversion between
 * relative and absolute file paths under it, forced collection with a memory threshold check, and
 * mapping of a serialized type name to one of the layout control types. The folder is computed
 * once, on first use, and cached in a static field.
 */
namespace Dalvato.Tools.LayoutObjectsLibrary
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml;
    using Dalvato.Go.Common.Helpers;
    using Dalvato.Go.Constants;
    using Dalvato.Tools.LayoutObjectsLibrary.AggregationWidget;
    using Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries.Translation;
    using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget;
    using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.AnalogWidget;
    using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DeviceWidget;
    using Dalvato.Tools.LayoutObjectsLibrary.ImageTextWidget.DigitalWidget;
    using Dalvato.Tools.LayoutObjectsLibrary.PictureWidget;
    using Dalvato.Tools.LayoutObjectsLibrary.TextWidget;

    public class Helper
    {
        #region Constants and Fields

        /// <summary>
        /// Translated once, when the class is first used, so later changes of language do not alter
        /// these messages.
        /// </summary>
        public static readonly string HighMemoryUsage = Translation.Translate(DictionaryConstants.LAYOUT_HIGH_MEMORY_USAGE);

        public static readonly string ErrorOnSavingLayout = Translation.Translate(DictionaryConstants.ERROR_OCCURRED_SAVING_LAYOUT);

        public static readonly string TmpExtension = ".tmp";

        private static string _applicationFolder;

        #endregion

        #region Public Properties

        /// <summary>
        /// Computed on first read and cached; on Windows CE the location comes from the assembly
        /// CodeBase URI converted to a local path instead of Assembly.Location.
        /// </summary>
        public static string ApplicationFolder
        {
            get
            {
                if (string.IsNullOrEmpty(_applicationFolder))
                {
                    if (Environment.OSVersion.Platform != PlatformID.WinCE)
                    {
                        _applicationFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                    }
                    else
                    {
                        var asmUri = new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase);
                        DirectoryInfo libPath = new FileInfo(asmUri.LocalPath).Directory;
                        // If no directory can be found the field stays null and the lookup is
                        // repeated on the next read.
                        if (libPath != null)
                        {
                            _applicationFolder = libPath.FullName;
                        }
                    }
                }

                return _applicationFolder;
            }
        }

        public static int DesignerMaximumSizeHeight { get; set; }

        public static int DesignerMaximumSizeWidth { get; set; }

        /// <summary>
        /// Null stays null; anything else is joined under the application folder.
        /// </summary>
        public static string ToAbsolutePath(string relativeFilePath)
        {
            if (relativeFilePath == null)
            {
                return null;
            }

            return Path.Combine(ApplicationFolder, relativeFilePath);
        }

        /// <summary>
        /// Passes the folder length plus one, for the separator, to ChopLeft; for a folder of 6
        /// characters, 7 characters are passed, and any path shorter than 7 characters returns
        /// null.
        /// </summary>
        public static string ToRelativePath(string absoluteFilePath)
        {
            return absoluteFilePath == null || absoluteFilePath.Length < ApplicationFolder.Length + 1
                       ? null
                       : StringHelper.ChopLeft(absoluteFilePath, ApplicationFolder.Length + 1);
        }
        #endregion

        /// <summary>
        /// Calls the gc. Used when a high memory usage happens.
        /// </summary>
        public static void CallGC()
        {
            // GetTotalMemory(true) waits for the collection and finalizers to finish before
            // measuring; the measured values are not used.
            GC.GetTotalMemory(false);
            GC.Collect();
            GC.GetTotalMemory(true);
        }

        /// <summary>
        /// Estimates the dangerous memory usage.
        /// </summary>
        public static bool EstimateDangerousMemoryUsage()
        {
            GC.GetTotalMemory(false);
            GC.Collect();
            // GetTotalMemory returns bytes, so the limit is 250,000,000 bytes measured after a
            // full collection.
            if (GC.GetTotalMemory(true) > 250000000)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Matches by substring in this order and returns the first hit, so any value containing
        /// "AggregateControl" maps to AggregateControl even if it also holds another name. Returns
        /// null when nothing matches; the attribute must not be null.
        /// </summary>
        public static Type NamespaceTypesConvertion(XmlAttribute typeAttr)
        {
            Type dType = null;
            if (typeAttr.Value.Contains("AggregateControl"))
            {
                dType = typeof(AggregateControl);
            }
            else if (typeAttr.Value.Contains("TextBoxControl"))
            {
                dType = typeof(TextBoxControl);
            }
            else if (typeAttr.Value.Contains("TextBoxParameterControl"))
            {
                dType = typeof(TextBoxParameterControl);
            }
            else if (typeAttr.Value.Contains("TextBoxCommandControl"))
            {
                dType = typeof(TextBoxCommandControl);
            }
            else if (typeAttr.Value.Contains("PictureBoxControl"))
            {
                dType = typeof(PictureBoxControl);
            }
            else if (typeAttr.Value.Contains("ImageTextPattern"))
            {
                dType = typeof(ImageTextPattern);
            }
            else if (typeAttr.Value.Contains("AnalogResource"))
            {
                dType = typeof(AnalogResource);
            }
            else if (typeAttr.Value.Contains("DigitalResource"))
            {
                dType = typeof(DigitalResource);
            }
            else if (typeAttr.Value.Contains("DeviceStatus"))
            {
                dType = typeof(DeviceStatus);
            }


            return dType;
        }
    }
}
