/*
 * Adapts a device template to INewDaCommunicationInformation by exposing its protocol and
 * serial-port settings. Every property reads through to the stored template on each access, so
 * nothing is copied when the adapter is built.
 */
using System.IO.Ports;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;

namespace Conversion
{
    internal class DaCommunicationInformationAdapter : INewDaCommunicationInformation
    {
        public DaCommunicationInformationAdapter(INewDaDriverToLeanDeviceTemplateInfo templateInfo)
        {
            // There is no null check here, so a null template fails only when a property is first
            // read.
            TheTemplateInfo = templateInfo;
        }

        public DeviceProtocol Protocol => TheTemplateInfo.Protocol;

        public int BaudRate => TheTemplateInfo.CommunicationInfo.BaudRate;

        public Parity Parity => TheTemplateInfo.CommunicationInfo.Parity;

        public StopBits StopBits => TheTemplateInfo.CommunicationInfo.StopBits;

        public int DataBits => TheTemplateInfo.CommunicationInfo.DataBits;

        private INewDaDriverToLeanDeviceTemplateInfo TheTemplateInfo { get; set; }
    }
}
