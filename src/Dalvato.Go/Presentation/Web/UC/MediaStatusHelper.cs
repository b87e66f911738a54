/*
 * Fills a MediaStatus control from a media status DTO. The constructor stores the target control,
 * the DTO and the icon file name, and ApplyImagesAndDescriptions writes sanitized texts and image
 * paths onto the control's properties, which the control copies into its children when it renders.
 */
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;

namespace Dalvato.Go.Presentation.Web.UC
{
    internal sealed class MediaStatusHelper
    {
        /// <summary>
        /// File names under /media/img/Connectivity/; ApplyImagesAndDescriptions prefixes
        /// ImageFileName with that folder, so ETHERNET_IMG becomes
        /// /media/img/Connectivity/eth_22x22.png.
        /// </summary>
        public const string ETHERNET_IMG = "eth_22x22.png";
        public const string GPRS_DIAL_IMG = "gprs_dial_22x22.png";
        public const string GSM_CALL_IMG = "gsm_call_22x22.png";
        public const string GSM_DIAL_IMG = "gsm_dial_22x22.png";
        public const string PSTN_CALL_IMG = "pstn_call_22x22.png";
        public const string PSTN_DIAL_IMG = "pstn_dial_22x22.png";
        public const string SMS_IMG = "sms_22x22.png";

        private const string MEDIUM_KO = "ko.png";
        private const string MEDIUM_OK = "ok.png";

        public MediaStatusHelper(MediaStatus statusUc, SettingsGenericMediaStatusDto dto, string imageFileName) {
            this.ParentStatusUC = statusUc;
            this.MediaStatusDto = dto;
            this.ImageFileName = imageFileName;
        }

        #region FIELDS

        public MediaStatus ParentStatusUC { get; private set; }
        public SettingsGenericMediaStatusDto MediaStatusDto {  get; private set; }
        public string ImageFileName { get; set; }

        #endregion FIELDS

        #region METHODS

        public void ApplyImagesAndDescriptions() {
            // With a null DTO the control keeps whatever values it already had.
            if (this.MediaStatusDto != null) {
                this.ParentStatusUC.MediumType = SanitizationHelper.Sanitize(this.MediaStatusDto.MediumTypeTranslated);
                // Only the name falls back to an empty string when Sanitize yields null; the type
                // text is assigned as returned.
                this.ParentStatusUC.MediumName = SanitizationHelper.Sanitize(this.MediaStatusDto.MediumName) ?? string.Empty;
                this.ParentStatusUC.MediumImageUrl = "/media/img/Connectivity/" + this.ImageFileName;
                // MediumOk true selects ok.png and false selects ko.png, both in the same folder
                // as the medium icon.
                this.ParentStatusUC.StatusImageUrl = "/media/img/Connectivity/" + (this.MediaStatusDto.MediumOk ? MEDIUM_OK : MEDIUM_KO);
            }
        }

        #endregion METHODS
    }
}
