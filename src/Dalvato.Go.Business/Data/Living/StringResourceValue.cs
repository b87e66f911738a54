/*
 * Holds a resource's latest value as a string through the base direct cast. It counts as active
 * only when a value is present and is neither null nor empty.
 */
using Dalvato.Go.Business.Network;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Data.Living
{
  public sealed class StringResourceValue : SimpleHomogeneousResourceValue<string>, IGeneralValueString
  {
    public override bool IsActive
    {
      get
      {
        if (this.HasValue)
          return !string.IsNullOrEmpty(this.Last);
        else
          return false;
      }
    }

    internal StringResourceValue(IGeneralResource resource)
      : base(resource)
    {
    }
  }
}
