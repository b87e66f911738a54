/*
 * Makes the integrity verification plan a client-compatibility check as its resource step, but
 * only for devices of type DeviceNewWay and only when the verify-only flag is false. Mismatch
 * handling writes both flags straight onto the device and returns no resource model, so the base
 * class adds no blackboard value for the mismatch itself.
 */
using Dalvato.Go.DataAcquisition.Engine;
using Dalvato.Go.DataAcquisition.Engine.Requests;
using Dalvato.Go.DataAcquisition.Engine.DataModels;

namespace Conversion
{
    internal class ClientCompatibilityIntegrityRequest : Dalvato.Go.DataAcquisition.Engine.Requests.VerifyIntegrityRequestCore
    {
        /////////////////////
        // CONSTRUCTOR WORK

        /// <summary>
        /// Crea una verifica di integrità specificando di eseguire solo la verifica senza accodare richieste di lettura del canale di stato
        /// </summary>
        public ClientCompatibilityIntegrityRequest(Dalvato.Go.DataAcquisition.Engine.NetworkInterface parentNetworkInterface, Dalvato.Go.DataAcquisition.Engine.Device device, bool unusedOption, bool doVerificationOnly) : base(parentNetworkInterface, device)
        {
            // When true, GetResourceVerificationRequest returns null, and the base class then
            // records the resource outcome as Successful without planning that step.
            this.DoVerOnly = doVerificationOnly;
        }

        ////////////
        // METHODS

        protected override Dalvato.Go.DataAcquisition.Engine.Requests.DamRequest GetResourceVerificationRequest(Dalvato.Go.DataAcquisition.Engine.Device device)
        {
            // The cast yields null for any other device type, which also ends in a null return.
            Dalvato.Go.DataAcquisition.Engine.DeviceNewWay newWayDevice = device as Dalvato.Go.DataAcquisition.Engine.DeviceNewWay;

            if (null != newWayDevice)
            {
                if (!this.DoVerOnly)
                {
                    return new Dalvato.Go.DataAcquisition.Engine.Requests.ClientCompatibilityVerificationRequest(newWayDevice, this);
                }
            }

            // Null tells the base class that no resource request is planned.
            return null;
        }
        protected override Dalvato.Go.DataAcquisition.Engine.DataModels.ResourceDataModel HandledMismatchEventAndReturnMismatchResource(bool isMismatched, bool isPartiallyMismatched)
        {
            // Returning null below means the reply's value list stays empty, so the device
            // properties set here carry the mismatch state.
            this.Device.IsMismatched = isMismatched;
            this.Device.IsPartiallyMismatched = isPartiallyMismatched;

            return null;
        }

        /////////////
        // FIELDS #1

        private bool doVerificationOnly;

        //////////////////
        // PROPERTIES #1

        private bool DoVerOnly
        {
            get { return this.doVerificationOnly; }
            set { this.doVerificationOnly = value; }
        }
    }
}
