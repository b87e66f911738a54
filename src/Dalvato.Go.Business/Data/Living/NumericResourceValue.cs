/*
 * Holds a resource's latest value as a decimal. It converts int and bool inputs (true to 1, false
 * to 0) and leaves other types to the base cast. It counts as active only when it holds a strictly
 * positive value.
 */
using Dalvato.Go.Business.Network;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Data.Living
{
  public sealed class NumericResourceValue : SimpleHomogeneousResourceValue<decimal>, IGeneralValueNumeric
  {
    public override decimal? AsNumber
    {
      get
      {
        if (this.HasValue)
          return this.Last;
        else
          return new decimal?();
      }
    }

    public override bool IsActive
    {
      get
      {
        // Zero and negative values are inactive, e.g. 0 or -3 both give false.
        return this.HasValue && this.Last > 0;
      }
    }

    internal NumericResourceValue(IGeneralResource resource)
      : base(resource)
    {
    }

    protected override decimal CastCompute(ValueAndMetadata valueAndMetadata)
    {
      switch (valueAndMetadata.Value)
      {
        case decimal val:
          return val;
        case int val:
          return 1m * val;
        case bool val:
          if (!val)
            return decimal.Zero;
          return decimal.One;
        default:
          return base.CastCompute(valueAndMetadata);
      }
    }
  }
}
