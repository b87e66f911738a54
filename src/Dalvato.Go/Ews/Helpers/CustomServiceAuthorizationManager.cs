/*
 * Overrides the service authorization check so that CheckAccessCore grants access to every
 * incoming operation.
 */
using System.ServiceModel;

namespace Dalvato.Go.Ews.Helpers
{
    public class CustomServiceAuthorizationManager : ServiceAuthorizationManager
    {
        protected override bool CheckAccessCore(OperationContext operationContext)
        {
            return true;
        }
    }
}
