/*
 * Maps fixed English property-key strings to localized text, and wraps that lookup in many small
 * attribute classes derived from System.ComponentModel's DescriptionAttribute and
 * DisplayNameAttribute, mostly in Description/DisplayName pairs. Each attribute constructor passes
 * its key straight through AttributesDictionary.LocalizeKeyName and hands the result to the base
 * constructor, so the attribute stores translated text rather than the key. LocalizeKeyName
 * compares the key against a list of known names and calls Translation.Translation.Translate with
 * a DictionaryConstants entry or a numeric argument. The classes keep no state of their own; all
 * the text comes from that single lookup.
 */
using System;
using System.ComponentModel;
using Dalvato.Go.Constants;

namespace Dalvato.Tools.LayoutObjectsLibrary.Business.Dictionaries
{
    /// <summary>
    /// Static holder for the key-to-translation lookup; it has no fields, so every call depends
    /// only on the key passed in and on what Translate returns at that moment.
    /// </summary>
    public static class AttributesDictionary
    {
        /// <summary>
        /// Runs every check in turn, because each is an independent if with no else, and keeps
        /// whatever the last matching branch assigned. Equals here is an exact, case-sensitive,
        /// whole-string comparison, so "designer" or "Designer " match nothing. A null keyName
        /// throws NullReferenceException on the first Equals call. A key that matches no branch
        /// comes back unchanged. A key listed more than once has Translate called once per listing,
        /// and the last listing decides the result.
        /// </summary>
        public static string LocalizeKeyName(string keyName)
        {
            // Starting from the input means an unrecognised key falls through every branch and is
            // returned as the untranslated key itself.
            string translatedKeyName = keyName;
            // This branch passes the numeric literal 1241 to Translate instead of a
            // DictionaryConstants name; it is passed as it stands.
            if (keyName.Equals("Designer")) 
            { 
                translatedKeyName = Translation.Translation.Translate(1241); 
            } 
            if (keyName.Equals("Viewer")) 
            { 
                translatedKeyName = Translation.Translation.Translate(DictionaryConstants.VIEWER_AREA);
            }
            // "Title" is checked again under the label section further down, and that later branch
            // runs after this one. The value assigned here is therefore always overwritten, and
            // "Title" resolves to Translate(DictionaryConstants.LABEL).
            if (keyName.Equals("Title"))
            {
                translatedKeyName = Translation.Translation.Translate(DictionaryConstants.LAYOUT_NAME);
            }
            if (keyName.Equals("Title Location"))
            {
                translatedKeyName = Translation.Translation.Translate(DictionaryConstants.LAYOUT_NAME_POSITION);
            }
            if (keyName.Equals("Refresh Frequency"))
            {
                translatedKeyName = Translation.Translation.Translate(DictionaryConstants.REFRESH_FREQUENCY);
            }
            if (keyName.Equals("Access Level"))
            {
                translatedKeyName = Translation.Translation.Translate(DictionaryConstants.USER_ACCESS_LEVEL);
            }
            if (keyName.Equals("Designer Size"))
            {
                translatedKeyName = Translation.Translation.Translate(DictionaryConstants.DESIGNER_AREA_SIZE);
            }
            // "Backcolor" and the later "Background Color" key both resolve to BACKGROUND_COLOR,
            // so either spelling produces the same text.
            if (keyName.Equals("Backcolor"))
            {
                translatedKeyName = Translation.Translation.Translate(DictionaryConstants.BACKGROUND_COLOR);
            }
            if (keyName.Equals("Background Image Name"))
            {
                translatedKeyName = Translation.Translation.Translate(DictionaryConstants.BACKGROUND_IMAGE);
            }
            if (keyName.Equals("Background Image Display"))
            {
                translatedKeyName = Translation.Translation.Translate(DictionaryConstants.BACKGROUND_IMAGE_PROPERTY);
            }
            if (keyName.Equals("Font Settings")) 
            {
                translatedKeyName = Translation.Translation.Translate(DictionaryConstants.FONT_SETTINGS);
            }
            // The layout width and height keys map to the general WIDTH and HEIGHT constants
            // rather than to layout-specific ones.
            if (keyName.Equals("Layout Area Width"))
            {
                translatedKeyName = Translation.Translation.Translate(DictionaryConstants.WIDTH);
            }
            if (keyName.Equals("Layout Area Height"))
            {
                translatedKeyName = Translation.Translation.Translate(DictionaryConstants.HEIGHT);
            }
            if (keyName.Equals("Parametric Layout"))
            {
                translatedKeyName = Translation.Translation.Translate(DictionaryConstants.PARAMETRIC_LAYOUT);
            }
            //****************************CONTAINER CONTROL*******************************
            if (keyName.Equals("Container")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.CONTAINER); }
            // This uses the two-argument Translate overload with literals. "Position", further
            // down, makes the identical call Translate(225, 1), so those two keys always produce
            // the same text.
            if (keyName.Equals("Container Location")) { translatedKeyName = Translation.Translation.Translate(225, 1); }
            // "Container Size" and the image "Size" key are separate because matching is
            // whole-string. "Container Size" gets SIZE, while a bare "Size" gets IMAGE_AREA_SIZE.
            if (keyName.Equals("Container Size")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.SIZE); }


            //****************************HYPERLINK CONTROL*******************************
            if (keyName.Equals("Link")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.LINKS_TO); }

            //****************************LABELS AND LOCALIZED LABELS CONTROL*******************************
            if (keyName.Equals("Link")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.LINKS_TO); }
            // "Textual" resolves to DYNAMIC_LABEL_PROPERTIES, which shares no words with the key,
            // so a search by key name will not surface this constant.
            if (keyName.Equals("Textual")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.DYNAMIC_LABEL_PROPERTIES); }
            // "Device" is listed again under the command section with the same constant. The
            // second branch recomputes the same text, and the result does not change.
            if (keyName.Equals("Device")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.DEVICE); }

            //****************************LABELS CONTROL*******************************
            if (keyName.Equals("Title")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.LABEL); }
            // "Title Area Size" differs from "Title" by whole-string comparison, so it never picks
            // up the LABEL text assigned to "Title".
            if (keyName.Equals("Title Area Size")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.LABEL_AREA_SIZE); }
            if (keyName.Equals("Position")) { translatedKeyName = Translation.Translation.Translate(225, 1); }
            if (keyName.Equals("Content Type")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.LABEL_CONTENT_TYPE); }
            if (keyName.Equals("Content Align")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.LABEL_CONTENT_ALIGN); }
            // "Color" only matches the bare word. "Border Color", "Filling Color" and "Background
            // Color" each have their own branch and never reach TEXT_COLOR.
            if (keyName.Equals("Color")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.TEXT_COLOR); }
            // "Background Color" is also listed in the slider section with the same constant, so
            // the final value is BACKGROUND_COLOR either way.
            if (keyName.Equals("Background Color")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.BACKGROUND_COLOR); }            
            if (keyName.Equals("Tooltip")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.TOOLTIP); }

            //*******************************COMMAND CONTROL********************************
            if (keyName.Equals("Device")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.DEVICE); }
            // The command-section keys map one-to-one onto same-named constants. For example,
            // "Resource" goes to Translate(DictionaryConstants.RESOURCE).
            if (keyName.Equals("Resource")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.RESOURCE); }
            if (keyName.Equals("Parameter")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.PARAMETER); }
            if (keyName.Equals("Command")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.COMMAND); }

            //****************************IMAGE CONTROL*******************************
            if (keyName.Equals("Image")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.IMAGE); }
            // The generic key "Name" always resolves to IMAGE_FILE, whichever attribute class
            // supplied it, because the lookup does not know which control is asking.
            if (keyName.Equals("Name")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.IMAGE_FILE); }
            if (keyName.Equals("Rotation")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.ROTATION); }
            // A bare "Size" yields IMAGE_AREA_SIZE. "Designer Size", "Container Size" and "Title
            // Area Size" are distinct keys and do not reach this branch.
            if (keyName.Equals("Size")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.IMAGE_AREA_SIZE); }
            if (keyName.Equals("Border Size")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.IMAGE_BORDER_SIZE); }
            if (keyName.Equals("Border Color")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.IMAGE_BORDER_COLOR); }
            // "Multivalues" maps to DYNAMIC_IMAGE, and "Pattern" below maps to DYNAMIC_IMAGE_FILE;
            // the key names differ from the constant names.
            if (keyName.Equals("Multivalues")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.DYNAMIC_IMAGE); }
            if (keyName.Equals("Default Image Name")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.DEFAULT_FILE_NAME); }
            if (keyName.Equals("Pattern")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.DYNAMIC_IMAGE_FILE); }

            //*********************************SLIDER CONTROL***************************
            if (keyName.Equals("Slider")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.ANALOG_INDICATOR); }
            // This uses the same two-argument overload as the location keys, with 226 here and 227
            // on the next line, each with second argument 1.
            if (keyName.Equals("Min Value")) { translatedKeyName = Translation.Translation.Translate(226, 1); }
            if (keyName.Equals("Max Value")) { translatedKeyName = Translation.Translation.Translate(227, 1); }
            // The key is spelled "Horizontal display" with a lowercase d. Because matching is
            // case-sensitive, "Horizontal Display" would pass through untranslated.
            if (keyName.Equals("Horizontal display")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.HORIZONTAL); }
            if (keyName.Equals("Filling Color")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.FILLING_COLOR); }
            if (keyName.Equals("Background Color")) { translatedKeyName = Translation.Translation.Translate(DictionaryConstants.BACKGROUND_COLOR); }

            // This returns either the translation from the last matching branch or, if none
            // matched, the original key.
            return translatedKeyName;
        }
    }

    /// <summary>
    /// The translation is evaluated as the base-constructor argument, so the stored Description is
    /// already localized. Attribute constructors run when reflection or TypeDescriptor materializes
    /// the attribute, so the text reflects Translate's output at that moment. Given "Command", the
    /// base receives Translate(DictionaryConstants.COMMAND).
    /// </summary>
    public class Command_DescriptionAttribute : DescriptionAttribute
    {
        public Command_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// This is the display-name counterpart. Given the same key as the description attribute, it
    /// produces the identical string, because both go through the same lookup.
    /// </summary>
    public class Command_DisplayNameAttribute : DisplayNameAttribute
    {
        public Command_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {
        }
    }

    /// <summary>
    /// Given "Layout Area Height", the stored description is Translate(DictionaryConstants.HEIGHT).
    /// Any unlisted key is stored verbatim.
    /// </summary>
    public class ContainerAreaHeight_DescriptionAttribute : DescriptionAttribute
    {
        public ContainerAreaHeight_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class ContainerAreaHeight_DisplayNameAttribute : DisplayNameAttribute
    {
        public ContainerAreaHeight_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Layout Area Width", the lookup yields Translate(DictionaryConstants.WIDTH). The class
    /// adds nothing beyond that call.
    /// </summary>
    public class ContainerAreaWidth_DescriptionAttribute : DescriptionAttribute
    {
        public ContainerAreaWidth_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class ContainerAreaWidth_DisplayNameAttribute : DisplayNameAttribute
    {
        public ContainerAreaWidth_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given either "Backcolor" or "Background Color", the description resolves to the same
    /// BACKGROUND_COLOR text.
    /// </summary>
    public class ContainerBackcolor_DescriptionAttribute : DescriptionAttribute
    {
        public ContainerBackcolor_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class ContainerBackcolor_DisplayNameAttribute : DisplayNameAttribute
    {
        public ContainerBackcolor_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }


    /// <summary>
    /// Given "Container Location", the base receives Translate(225, 1), which is the same text that
    /// "Position" produces.
    /// </summary>
    public class ContainerLocation_DescriptionAttribute : DescriptionAttribute
    {
        public ContainerLocation_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class ContainerLocation_DisplayNameAttribute : DisplayNameAttribute
    {
        public ContainerLocation_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Container", the lookup yields Translate(DictionaryConstants.CONTAINER). Given "Name",
    /// it yields IMAGE_FILE, because that branch is not specific to any control.
    /// </summary>
    public class ContainerName_DescriptionAttribute : DescriptionAttribute
    {
        public ContainerName_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class ContainerName_DisplayNameAttribute : DisplayNameAttribute
    {
        public ContainerName_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Container Size", the description is Translate(DictionaryConstants.SIZE), not the
    /// IMAGE_AREA_SIZE text a bare "Size" would give.
    /// </summary>
    public class ContainerSize_DescriptionAttribute : DescriptionAttribute
    {
        public ContainerSize_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class ContainerSize_DisplayNameAttribute : DisplayNameAttribute
    {
        public ContainerSize_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Default Image Name", the description resolves to
    /// Translate(DictionaryConstants.DEFAULT_FILE_NAME).
    /// </summary>
    public class DigitalDefaultImageName_DescriptionAttribute : DescriptionAttribute
    {
        public DigitalDefaultImageName_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class DigitalDefaultImageName_DisplayNameAttribute : DisplayNameAttribute
    {
        public DigitalDefaultImageName_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class DigitalDefaultImage_DescriptionAttribute : DescriptionAttribute
    {
        public DigitalDefaultImage_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class DigitalDefaultImage_DisplayNameAttribute : DisplayNameAttribute
    {
        public DigitalDefaultImage_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Pattern", the lookup yields DYNAMIC_IMAGE_FILE. Given "Multivalues", it yields
    /// DYNAMIC_IMAGE.
    /// </summary>
    public class DigitalImagePattern_DescriptionAttribute : DescriptionAttribute
    {
        public DigitalImagePattern_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class DigitalImagePattern_DisplayNameAttribute : DisplayNameAttribute
    {
        public DigitalImagePattern_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class DigitalMultiState_DescriptionAttribute : DescriptionAttribute
    {
        public DigitalMultiState_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class DigitalMultistate_DisplayNameAttribute : DisplayNameAttribute
    {
        public DigitalMultistate_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class DigitalPattern_DescriptionAttribute : DescriptionAttribute
    {
        public DigitalPattern_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class DigitalPattern_DisplayNameAttribute : DisplayNameAttribute
    {
        public DigitalPattern_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Backcolor", the description resolves to BACKGROUND_COLOR, the same text produced for
    /// "Background Color".
    /// </summary>
    public class HostBackColor_DescriptionAttribute : DescriptionAttribute
    {
        public HostBackColor_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class HostBackColor_DisplayNameAttribute : DisplayNameAttribute
    {
        public HostBackColor_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Background Image Display", the lookup yields
    /// Translate(DictionaryConstants.BACKGROUND_IMAGE_PROPERTY).
    /// </summary>
    public class HostBackgroundImageDisplay_DescriptionAttribute : DescriptionAttribute
    {
        public HostBackgroundImageDisplay_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class HostBackgroundImageDisplay_DisplayNameAttribute : DisplayNameAttribute
    {
        public HostBackgroundImageDisplay_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Background Image Name", the lookup yields
    /// Translate(DictionaryConstants.BACKGROUND_IMAGE).
    /// </summary>
    public class HostBackgroundImageName_DescriptionAttribute : DescriptionAttribute
    {
        public HostBackgroundImageName_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class HostBackgroundImageName_DisplayNameAttribute : DisplayNameAttribute
    {
        public HostBackgroundImageName_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class HostBackgroundImage_DescriptionAttribute : DescriptionAttribute
    {
        public HostBackgroundImage_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class HostBackgroundImage_DisplayNameAttribute : DisplayNameAttribute
    {
        public HostBackgroundImage_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Color", the description resolves to TEXT_COLOR; any longer key ending in "Color" has
    /// its own branch.
    /// </summary>
    public class HostFontColor_DescriptionAttribute : DescriptionAttribute
    {
        public HostFontColor_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class HostFontColor_DisplayNameAttribute : DisplayNameAttribute
    {
        public HostFontColor_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Font Settings", the lookup yields Translate(DictionaryConstants.FONT_SETTINGS).
    /// </summary>
    public class HostFontSettings_DescriptionAttribute : DescriptionAttribute
    {
        public HostFontSettings_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class HostFontSettings_DisplayNameAttribute : DisplayNameAttribute
    {
        public HostFontSettings_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Access Level", the stored description is
    /// Translate(DictionaryConstants.USER_ACCESS_LEVEL).
    /// </summary>
    public class HostLayoutAccessLevel_DescriptionAttribute : DescriptionAttribute
    {
        public HostLayoutAccessLevel_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class HostLayoutAccessLevel_DisplayNameAttribute : DisplayNameAttribute
    {
        public HostLayoutAccessLevel_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Refresh Frequency", the lookup yields
    /// Translate(DictionaryConstants.REFRESH_FREQUENCY).
    /// </summary>
    public class HostLayoutRefreshFrequency_DescriptionAttribute : DescriptionAttribute
    {
        public HostLayoutRefreshFrequency_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class HostLayoutRefreshFrequency_DisplayNameAttribute : DisplayNameAttribute
    {
        public HostLayoutRefreshFrequency_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class HostName_DescriptionAttribute : DescriptionAttribute
    {
        public HostName_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class HostName_DisplayNameAttribute : DisplayNameAttribute
    {
        public HostName_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Designer Size", the lookup yields DESIGNER_AREA_SIZE. Given "Designer", it goes
    /// through the literal Translate(1241) branch instead.
    /// </summary>
    public class HostSurfaceSize_DescriptionAttribute : DescriptionAttribute
    {
        public HostSurfaceSize_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class HostSurfaceSize_DisplayNameAttribute : DisplayNameAttribute
    {
        public HostSurfaceSize_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Title Location", the description is
    /// Translate(DictionaryConstants.LAYOUT_NAME_POSITION). That key has a single branch, so
    /// nothing overrides it.
    /// </summary>
    public class HostTitlePosition_DescriptionAttribute : DescriptionAttribute
    {
        public HostTitlePosition_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class HostTitlePosition_DisplayNameAttribute : DisplayNameAttribute
    {
        public HostTitlePosition_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Title", the result is the LABEL text, not LAYOUT_NAME, because the later
    /// label-section branch runs last and overwrites the earlier one.
    /// </summary>
    public class HostTitle_DescriptionAttribute : DescriptionAttribute
    {
        public HostTitle_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class HostTitle_DisplayNameAttribute : DisplayNameAttribute
    {
        public HostTitle_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Border Color", the lookup yields IMAGE_BORDER_COLOR; a bare "Color" would give
    /// TEXT_COLOR instead.
    /// </summary>
    public class ImagePictureBorderColor_DescriptionAttribute : DescriptionAttribute
    {
        public ImagePictureBorderColor_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class ImagePictureBorderColor_DisplayNameAttribute : DisplayNameAttribute
    {
        public ImagePictureBorderColor_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Border Size", the description resolves to
    /// Translate(DictionaryConstants.IMAGE_BORDER_SIZE).
    /// </summary>
    public class ImagePictureBorderSize_DescriptionAttribute : DescriptionAttribute
    {
        public ImagePictureBorderSize_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class ImagePictureBorderSize_DisplayNameAttribute : DisplayNameAttribute
    {
        public ImagePictureBorderSize_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class ImagePictureName_DescriptionAttribute : DescriptionAttribute
    {
        public ImagePictureName_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class ImagePictureName_DisplayNameAttribute : DisplayNameAttribute
    {
        public ImagePictureName_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Rotation", the lookup yields Translate(DictionaryConstants.ROTATION).
    /// </summary>
    public class ImagePictureRotation_DescriptionAttribute : DescriptionAttribute
    {
        public ImagePictureRotation_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class ImagePictureRotation_DisplayNameAttribute : DisplayNameAttribute
    {
        public ImagePictureRotation_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Size", the description resolves to IMAGE_AREA_SIZE.
    /// </summary>
    public class ImagePictureSize_DescriptionAttribute : DescriptionAttribute
    {
        public ImagePictureSize_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class ImagePictureSize_DisplayNameAttribute : DisplayNameAttribute
    {
        public ImagePictureSize_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Image", the lookup yields Translate(DictionaryConstants.IMAGE).
    /// </summary>
    public class ImagePicture_DescriptionAttribute : DescriptionAttribute
    {
        public ImagePicture_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class ImagePicture_DisplayNameAttribute : DisplayNameAttribute
    {
        public ImagePicture_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Link", two branches match with the same LINKS_TO constant, so the stored description
    /// is that text.
    /// </summary>
    public class Link_DescriptionAttribute : DescriptionAttribute
    {
        public Link_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class Link_DisplayNameAttribute : DisplayNameAttribute
    {
        public Link_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Parameter", the description resolves to Translate(DictionaryConstants.PARAMETER).
    /// </summary>
    public class Parameter_DescriptionAttribute : DescriptionAttribute
    {
        public Parameter_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class Parameter_DisplayNameAttribute : DisplayNameAttribute
    {
        public Parameter_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Background Color", both matching branches assign BACKGROUND_COLOR, so the result is
    /// that text.
    /// </summary>
    public class SliderBackgroundColor_DescriptionAttribute : DescriptionAttribute
    {
        public SliderBackgroundColor_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class SliderBackgroundColor_DisplayNameAttribute : DisplayNameAttribute
    {
        public SliderBackgroundColor_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Filling Color", the lookup yields Translate(DictionaryConstants.FILLING_COLOR).
    /// </summary>
    public class SliderFillingColor_DescriptionAttribute : DescriptionAttribute
    {
        public SliderFillingColor_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class SliderFillingColor_DisplayNameAttribute : DisplayNameAttribute
    {
        public SliderFillingColor_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }
    /// <summary>
    /// Only the exact string "Horizontal display" reaches the HORIZONTAL translation; other casings
    /// are stored untranslated.
    /// </summary>
    public class SliderIsHorizontal_DescriptionAttribute : DescriptionAttribute
    {
        public SliderIsHorizontal_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class SliderIsHorizontal_DisplayNameAttribute : DisplayNameAttribute
    {
        public SliderIsHorizontal_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }
    /// <summary>
    /// Given "Max Value", the base receives Translate(227, 1), using the same two-argument overload
    /// as "Min Value".
    /// </summary>
    public class SliderMaxValue_DescriptionAttribute : DescriptionAttribute
    {
        public SliderMaxValue_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class SliderMaxValue_DisplayNameAttribute : DisplayNameAttribute
    {
        public SliderMaxValue_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }
    /// <summary>
    /// Given "Min Value", the base receives Translate(226, 1).
    /// </summary>
    public class SliderMinValue_DescriptionAttribute : DescriptionAttribute
    {
        public SliderMinValue_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class SliderMinValue_DisplayNameAttribute : DisplayNameAttribute
    {
        public SliderMinValue_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Background Color", the description is BACKGROUND_COLOR, the same text that the slider
    /// and container background attributes yield for that key.
    /// </summary>
    public class TextBackgroundColor_DescriptionAttribute : DescriptionAttribute
    {
        public TextBackgroundColor_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class TextBackgroundColor_DisplayNameAttribute : DisplayNameAttribute
    {
        public TextBackgroundColor_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Color", the description resolves to TEXT_COLOR.
    /// </summary>
    public class TextColor_DescriptionAttribute : DescriptionAttribute
    {
        public TextColor_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    public class TextColor_DisplayNameAttribute : DisplayNameAttribute
    {
        public TextColor_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// Given "Content Align", the description resolves to
    /// Translate(DictionaryConstants.LABEL_CONTENT_ALIGN).
    /// </summary>
    public class TextContentAlign_DescriptionAttribute : DescriptionAttribute
    {
        public TextContentAlign_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {

        }
    }

    /// <summary>
    /// This class sets the description for the parametric layout flag.
    /// </summary>
    public class ParametricLayout_DescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// Given "Parametric Layout", the base receives
        /// Translate(DictionaryConstants.PARAMETRIC_LAYOUT); other keys follow the same lookup
        /// rules.
        /// </summary>
        public ParametricLayout_DescriptionAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {
        }
    }

    /// <summary>
    /// This class sets the display name for the parametric layout flag.
    /// </summary>
    public class ParametricLayout_DisplayNameAttribute : DisplayNameAttribute
    {
        /// <summary>
        /// This runs the identical lookup, so with the same key the display name matches the
        /// description text.
        /// </summary>
        public ParametricLayout_DisplayNameAttribute(string keyName)
            : base(AttributesDictionary.LocalizeKeyName(keyName))
        {
        }
    }
}
