namespace Dalvato.Go.Business.Data.Historical
{
    /// <summary>
    /// How the values of a coalescence were gathered.
    /// </summary>
    public enum CoalescenceType
    {
        None,
        Regular,
        ContextChange,
        SynchronousBased,
        VariationAggregation
    }
}
