namespace Dalvato.Go.Backend.Shared.Dto.BusinessObjects.Recipients
{
    /// <summary>
    /// Result of checking a recipient value. State and Type are plain ints, so their meaning is set
    /// by the producer.
    /// </summary>
    public class RecipientValidationDto
    {
        /// <summary>
        /// Validation state
        /// </summary>
        public int State { get; set; }

        /// <summary>
        /// Validation state description
        /// </summary>
        public string StateDescription { get; set; }

        /// <summary>
        /// Recipient type
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// Validated recipient
        /// </summary>
        public string Value { get; set; }
    }
}
