using Dalvato.Go.Business.Network.Physical;
using Dalvato.Go.BusinessObjects.Ids;
using Dalvato.Go.Constants.Enums;

namespace Dalvato.Go.Business.Network.Logical
{
  /// <summary>
  /// A software-only interface (the supervisor's own, the algorithms'): no settings, no
  /// acquisition interface, nothing to start or stop. Like the lean networks that are not
  /// physical, it reports its acquisition as Disabled.
  /// </summary>
  public sealed class LogicalInterface : CompactInterface
  {
    /// <summary>
    /// Only DeepClone uses this constructor; CopyTo fills the coordinates.
    /// </summary>
    private LogicalInterface()
    {
    }

    public LogicalInterface(InterfaceCoordinates coordinates) : base(coordinates)
    {
    }

    public override string Name => Coordinates.ToString();

    public override OriginType Origin => OriginType.Logical;

    public override PhysicalInterfaceInfo AcquisitionLoopInfo => null;

    public override DataAcquisitionStatus AcquisitionStatus => DataAcquisitionStatus.Disabled;

    public override CompactInterface DeepClone()
    {
      var result = new LogicalInterface();
      result.BeginEdit();
      CopyTo(result);
      result.EndEdit();
      return result;
    }

    public override void Detach()
    {
      Site = null;
    }

    internal override void Start()
    {
    }

    internal override void Stop()
    {
    }
  }
}
