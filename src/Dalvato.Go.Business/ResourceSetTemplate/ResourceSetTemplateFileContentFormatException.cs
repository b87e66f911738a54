namespace Dalvato.Go.Business.ResourceSetTemplate {
   
    using System;

    public class ResourceSetTemplateFileContentFormatException : FormatException {

        /// <summary>
        /// The base message is left at the FormatException default, so the cause is carried only by
        /// the three properties.
        /// </summary>
        public ResourceSetTemplateFileContentFormatException(string attributeOrTagName, string attributeOrTagValue, ErrorType errorType) {
            this.TagOrAttributeName = attributeOrTagName;
            // The value can be null when the error is a missing tag or attribute, since there is
            // nothing to report.
            this.TagOrAtttributeValue = attributeOrTagValue;
            this.Type = errorType;
        }


        /// <summary>
        /// The meaning of TagOrAttributeName depends on this value, so any handler must read Type
        /// before using the name.
        /// </summary>
        public enum ErrorType {
            /// <summary>
            /// In this scenario <see cref="TagOrAttributeName"/> represents the name of the missing tag.
            /// If this happens we can assume also the <see cref="MissingAttribute"/> and the <see cref="MissingElementValue"/>
            /// </summary>
            MissingTag,
            /// <summary>
            /// In this scenario <see cref="TagOrAttributeName"/> represents the name of the missign attribute.
            /// </summary>
            MissingAttribute,
            /// <summary>
            /// In this scenario <see cref="TagOrAttributeName"/> represents the name of the missing tag.
            /// </summary>
            MissingElementValue,
            /// <summary>
            /// Bool value not allowed
            /// </summary>
            ElementValueIsNotABool,
            /// <summary>
            /// Int value not allowed
            /// </summary>
            ElementValueIsNotAnInt,
            /// <summary>
            /// Decimal value not allowed
            /// </summary>
            ElementValueIsNotDecimal
        }

        public string TagOrAttributeName { get; set; }
        public string TagOrAtttributeValue { get; set; }
        public ErrorType Type { get; set; }
    }
}
