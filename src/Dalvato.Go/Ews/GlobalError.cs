/*
 * Defines the faults the service reports. Each Fault pairs an identifier with a default message,
 * and FaultCodes holds the fixed set as static values. ToFaultException turns one of them into a
 * WCF FaultException with a three-level nested code, which service methods throw, either directly
 * or through LogHelper.
 */
using System.ServiceModel;

namespace Dalvato.Go.Ews
{
    /// <summary>
    /// A value type with public mutable fields. The values in FaultCodes are static readonly, so
    /// assigning to their fields from outside does not compile.
    /// </summary>
    public struct Fault
    {
        /// <summary>
        /// Namespace given to the two inner subcodes; the outer Sender code is created without one.
        /// </summary>
        private const string FaultNamespace = "http://www.schneider-electric.com/common/dataexchange/2011/05/DataExchangeInterface/Fault";

        public string Id;
        public string HumanReadable;

        public Fault(string id, string humanReadable)
        {
            Id = id;
            HumanReadable = humanReadable;
        }

        /// <summary>
        /// The code nests as Sender, then SCWS, then the fault's Id; FaultCodes.InvalidId, for
        /// example, gives Sender / SCWS / INVALID_ID.
        /// </summary>
        public FaultException ToFaultException(string overriddenMessage = null)
        {
            var clientFault = new FaultCode(Id, FaultNamespace);
            var serverFault = new FaultCode("SCWS", FaultNamespace, clientFault);
            var faultCode = new FaultCode("Sender", serverFault);

            // A null overriddenMessage keeps HumanReadable as the fault reason; any other value
            // replaces it.
            return new FaultException(overriddenMessage ?? HumanReadable, faultCode);
        }
    }

    public static class FaultCodes
    {
        public static readonly Fault AlreadyAcknowledged = new Fault("ALREADY_ACKNOWLEDGED", "Alarm event has already been acknowledged");
        public static readonly Fault InvalidEventMode = new Fault("INVALID_EVENTMODE", "Requested event mode is not valid or not supported");
        public static readonly Fault InvalidExpiration = new Fault("INVALID_EXPIRATION", "Requested expiration is not valid");
        public static readonly Fault InvalidId = new Fault("INVALID_ID", "Requested ID is not valid");
        public static readonly Fault InvalidPriority = new Fault("INVALID_PRIORITY", "Requested priority is not valid");
        public static readonly Fault InvalidReference = new Fault("INVALID_REFERENCE", "Requested reference is not valid");
        public static readonly Fault InvalidRequest = new Fault("INVALID_REQUEST", "The request is not valid");
        public static readonly Fault InvalidSubscription = new Fault("INVALID_SUBSCRIPTION", "There is no subscription with the given subscription ID");
        public static readonly Fault InvalidTime = new Fault("INVALID_TIME", "Requested time interval is not valid");
        public static readonly Fault InvalidType = new Fault("INVALID_TYPE", "Requested type is not valid");
        public static readonly Fault MetadataNotSupported = new Fault("METADATA_NOT_SUPPORTED", "Metadata not supported");
        public static readonly Fault OperationFailed = new Fault("OPERATION_FAILED", "Operation has failed");
        public static readonly Fault OperationNotSupported = new Fault("OPERATION_NOT_SUPPORTED", "This operation is not supported");
        public static readonly Fault PermissionDenied = new Fault("PERMISSION_DENIED", "Permission denied");
        public static readonly Fault SubscriptionTerminated = new Fault("SUBSCRIPTION_TERMINATED", "The subscription with the given ID is already terminated");
        public static readonly Fault Timeout = new Fault("TIMEOUT", "Operation timeout");
    }
}
