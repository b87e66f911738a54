namespace Dalvato.Go.Business.Network
{
    /// <summary>
    /// Who keeps the current hierarchy (the supervisor's Lean runtime): the services ask it for
    /// the hierarchy their requests are answered on.
    /// </summary>
    public interface IHierarchyGuardian
    {
        IGeneralHierarchy GetHierarchy();
    }
}
