/*
 * Fixed names for the services group and two service user accounts, shared so callers compare
 * against identical strings.
 */
namespace Dalvato.Go.Backend.Shared
{
    public static class AccountConstants
    {
        public const string ServicesGroupName = "Services";
        public const string AlgorithmServicesUserName = "Algorithms";
        public const string EwsServiceUserName = "EWS Service";
    }
}
