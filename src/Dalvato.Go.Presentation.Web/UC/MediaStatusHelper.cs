/*
 * Fills a MediaStatus control's text and image properties for one medium compatibility type.
 * ApplyDescriptions sets the translated type and the name of the last detected medium. ApplyImages
 * sets the medium icon and an OK or KO status icon. Both methods look up a medium of that type in
 * LastMediaDetectionResult. The control copies these properties into its image and literal
 * children when it renders, so both Apply methods must run before that.
 */
using System.Globalization;
using Dalvato.Go.Business.Connections;
using Dalvato.Go.BusinessObjects.Connections;
using Dalvato.Go.Common.DataTypes;

using SanitizationHelper = System.SanitizationHelper;
using Translation = Dalvato.Go.Presentation.Common.Translation;

namespace Dalvato.Go.Presentation.Web.UC
{
    sealed class MediaStatusHelper
    {
        #region Image fields

        private const string ETHERNET_IMG = "/media/img/Connectivity/eth_22x22.png";
        private const string GPRS_DIAL_IMG = "/media/img/Connectivity/gprs_dial_22x22.png";
        private const string GSM_CALL_IMG = "/media/img/Connectivity/gsm_call_22x22.png";
        private const string GSM_DIAL_IMG = "/media/img/Connectivity/gsm_dial_22x22.png";
        private const string MEDIUM_KO = "/media/img/Connectivity/ko.png";
        private const string MEDIUM_OK = "/media/img/Connectivity/ok.png";
        private const string PSTN_CALL_IMG = "/media/img/Connectivity/pstn_call_22x22.png";
        private const string PSTN_DIAL_IMG = "/media/img/Connectivity/pstn_dial_22x22.png";
        private const string SMS_IMG = "/media/img/Connectivity/sms_22x22.png";

        /// <summary>
        /// The array is read as pairs, each compatibility followed by its icon path; ApplyImages
        /// looks up the helper's compatibility here.
        /// </summary>
        private static readonly Map<MediumCompatibility, string> IMAGE_MAP = new Map<MediumCompatibility, string>(new object[]
        {
            MediumCompatibility.NativeEthernet, ETHERNET_IMG,
            MediumCompatibility.GPRS, GPRS_DIAL_IMG,
            MediumCompatibility.PhoneGSM, GSM_CALL_IMG,
            MediumCompatibility.DialUpGSM, GSM_DIAL_IMG,
            MediumCompatibility.PhonePSTN, PSTN_CALL_IMG,
            MediumCompatibility.DialUpPSTN, PSTN_DIAL_IMG,
            MediumCompatibility.SMS, SMS_IMG
        });

        #endregion Image fields

        /// <summary>
        /// Stores the target control and the compatibility that every later lookup and translation
        /// uses.
        /// </summary>
        public MediaStatusHelper(MediaStatus statusUc, MediumCompatibility compatibility)
        {
            ParentStatusUC = statusUc;
            Compatibility = compatibility;
        }

        /// <summary>
        /// Gets the compatibility.
        /// </summary>
        /// <value>
        /// The compatibility.
        /// </value>
        private MediumCompatibility Compatibility { get; set; }

        /// <summary>
        /// Gets the parent status UC.
        /// </summary>
        /// <value>
        /// The parent status UC.
        /// </value>
        public MediaStatus ParentStatusUC { get; private set; }

        /// <summary>
        /// Applies the descriptions.
        /// </summary>
        /// <param name="cInfo">The c info.</param>
        public void ApplyDescriptions(CultureInfo cInfo)
        {
            // The enum value is translated for the given culture and sanitised before it reaches
            // the control, whose SetLabels writes it into a literal.
            ParentStatusUC.MediumType = SanitizationHelper.Sanitize(Translation.TranslateEnum(cInfo , Compatibility));

            Medium lastDetectedMedium = LastMediaDetectionResult.GetMediumByType(Compatibility);
            // The name is empty when the last detection found no medium of this type; otherwise
            // the medium's name is sanitised like the type above.
            ParentStatusUC.MediumName = lastDetectedMedium == null ? string.Empty : SanitizationHelper.Sanitize(lastDetectedMedium.Name);
        }

        /// <summary>
        /// Applies the images.
        /// </summary>
        public void ApplyImages()
        {
            ParentStatusUC.MediumImageUrl = IMAGE_MAP.GetB(Compatibility);

            // The status icon uses the same lookup as the name: OK when a medium of this type was
            // detected, KO otherwise.
            ParentStatusUC.StatusImageUrl = LastMediaDetectionResult.GetMediumByType(Compatibility) != null ? MEDIUM_OK : MEDIUM_KO;
        }
    }
}
