/*
 * Holds a resource's latest value as a bool. Any nonzero decimal or a bool reads as true. The
 * value reports 1 or 0 as a number and is active only when true.
 */
using Dalvato.Go.Business.Network;
using Dalvato.Go.Constants.Enums;
using Dalvato.Go.Trace;

namespace Dalvato.Go.Business.Data.Living
{
  public sealed class BooleanResourceValue : SimpleHomogeneousResourceValue<bool>, IGeneralValueBoolean
  {
    public override decimal? AsNumber
    {
      get
      {
        if (!this.HasValue)
          return new decimal?();
        return this.Last ? 1 : 0;
      }
    }

    public override bool IsActive
    {
      get
      {
        if (this.HasValue)
          return this.Last;
        else
          return false;
      }
    }

    internal BooleanResourceValue(IGeneralResource resource)
      : base(resource)
    {
    }

    protected override bool CastCompute(ValueAndMetadata valueAndMetadata)
    {
      switch (valueAndMetadata.Value)
      {
        // Only decimal and bool are converted here. An int goes to the base cast, which cannot
        // unbox it to bool and yields false.
        case decimal val:
          return val != decimal.Zero;
        case bool val:
          return val;
        default:
          return base.CastCompute(valueAndMetadata);
      }
    }
  }
}
