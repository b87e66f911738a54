/*
 * Exposes a lean device template's protocol and serial port settings as a
 * communication-information object. Each getter reads through to the wrapped template on every
 * call, so later changes to the template are seen here.
 */
using System.IO.Ports;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.DataAcquisition.Common.NewInterfaces;

namespace Dalvato.Go.DataAcquisition.Engine.ParadigmChange
{
    internal class LeanCommunicationArgsProxy : INewDaCommunicationInformation
    {
        /// <summary>
        /// The template is stored without a null check, so a null argument only fails when a
        /// property is first read.
        /// </summary>
        public LeanCommunicationArgsProxy(INewDaDriverToLeanDeviceTemplateInfo theTemplateInfo)
        {
            TheTemplateInfo = theTemplateInfo;
        }

        public DeviceProtocol Protocol
        {
            get { return TheTemplateInfo.Protocol; }
        }

        public int BaudRate
        {
            // BaudRate, Parity, StopBits and DataBits all read the template's CommunicationInfo,
            // which must be non-null when they are called.
            get { return TheTemplateInfo.CommunicationInfo.BaudRate; }
        }

        public Parity Parity
        {
            get { return TheTemplateInfo.CommunicationInfo.Parity; }
        }

        public StopBits StopBits
        {
            get { return TheTemplateInfo.CommunicationInfo.StopBits; }
        }

        public int DataBits
        {
            get { return TheTemplateInfo.CommunicationInfo.DataBits; }
        }

        private INewDaDriverToLeanDeviceTemplateInfo TheTemplateInfo { get; set; }
    }
}
