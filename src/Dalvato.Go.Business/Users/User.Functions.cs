using System.Linq;
using Dalvato.Go.Business.Functions;

namespace Dalvato.Go.Business.Users
{
    public partial class User
    {
        /// <summary>
        /// Releases every business function the user holds.
        /// </summary>
        public void ReleaseAllBusinessFunctions()
        {
            foreach (BusinessFunction function in BusinessFunctions.Functions.Where(f => f.RegisteredActors.Contains(this)))
                function.ReleaseBy(this);
        }

        /// <summary>
        /// Releases every business function the user holds except the one of the given id.
        /// </summary>
        public void ReleaseAllOthersBusinessFunctions(int businessFunctionId)
        {
            foreach (BusinessFunction function in BusinessFunctions.Functions.Where(f => f.Id != businessFunctionId && f.RegisteredActors.Contains(this)))
                function.ReleaseBy(this);
        }
    }
}
