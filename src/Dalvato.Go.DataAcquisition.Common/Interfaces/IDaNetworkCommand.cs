/*
 * A command a device exposes on the network; its argument collection is filled and then passed to
 * the handler's Execute.
 */
namespace Dalvato.Go.DataAcquisition.Common.Interfaces
{
using Dalvato.Go.BusinessObjects.Ids;

public interface IDaNetworkCommand : ITranslatable
{
    ResourceId ResourceId { get; }

    string Label { get; }

    bool IsExtended { get; }

    INetCommandOperationHandler GetNetworkCommandOperationHandler(int opId);

    ICommandArgumentCollection GetCommandArgumentCollection();
}
}
