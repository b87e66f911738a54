namespace Dalvato.Go.Business.Lean.AutoDiscovery;

public static class AutoDiscoveryHelper
{
    /// <summary>
    /// Mark the auto discovery as <see cref="AutoDiscoveryStage.Completed"/> and clear the
    /// identified temporary name.
    /// </summary>
    /// <param name="info">Auto discovery information</param>
    /// <returns>The updated auto discovery information</returns>
    public static AutoDiscoveryInfo SetToCompleted(this AutoDiscoveryInfo info)
    {
        info.Stage = AutoDiscoveryStage.Completed;
        info.IdentifiedTemporaryName = null;
        return info;
    }

    /// <summary>
    /// AutoDiscoveryInfo is a struct passed by value, so these methods change a copy. Callers must
    /// keep the returned value or the change is lost.
    /// </summary>
    public static AutoDiscoveryInfo SetToIdentified(this AutoDiscoveryInfo info, string temporaryName)
    {
        info.Stage = AutoDiscoveryStage.Identified;
        info.IdentifiedTemporaryName = temporaryName;
        return info;
    }

    public static AutoDiscoveryInfo SetToMissed(this AutoDiscoveryInfo info)
    {
        // Unlike SetToCompleted, this keeps any identified temporary name.
        info.Stage = AutoDiscoveryStage.Missed;
        return info;
    }
}
