namespace Dalvato.Go.Business.Lean.AutoDiscovery
{
    /// <summary>
    /// Where the automatic discovery of a device stands.
    /// </summary>
    public enum AutoDiscoveryStage
    {
        None,
        Newborn,
        Ongoing,
        Identified,
        Transforming,
        CreatingTemplate,
        CreatingModel,
        VerifyingModel,
        Missed,
        Completed
    }
}
