namespace Dalvato.Go.Business.Lean
{
    /// <summary>
    /// The adapter a network interface goes through.
    /// </summary>
    public enum LeanInterfaceAdapterType
    {
        None,
        Com,
        LanAdapter
    }
}
