/*
 * Carries one parameter write request, identified by device coordinates and a label, together with
 * its text value and a caller-chosen source object. It also collects the outcome flags and the
 * writing result set as the write proceeds.
 */
using Dalvato.Go.BusinessObjects.Ids;

namespace Dalvato.Go.Business.Parameters
{
    public class ParameterWriteArguments<T>
    {
        public ParameterWriteArguments(DeviceCoordinates deviceCoordinates, string label, string textValue, T source)
        {
            DeviceCoordinates = deviceCoordinates;
            Label = label;
            TextValue = textValue;
            Source = source;
        }

        public DeviceCoordinates DeviceCoordinates { get; set; }
        public bool DeviceDoesNotSupportParameters { get; set; }
        public bool DeviceNotFound { get; set; }

        /// <summary>
        /// Derived on every read, not stored: any of the three failure flags, or any result other
        /// than Successful, makes it true.
        /// </summary>
        public bool Error
        {
            get { return DeviceNotFound || DeviceDoesNotSupportParameters || ParameterDoesNotExist || WritingResult != ParameterWritingResult.Successful; }
        }

        public string Label { get; set; }
        public DeviceParameterAbstractInstance Parameter { get; set; }
        public bool ParameterDoesNotExist { get; set; }
        public T Source { get; set; }
        public string TextValue { get; set; }
        public ParameterWritingResult WritingResult { get; set; }
    }
}
