namespace Dalvato.Go.Business.Lean.AutoDiscovery;

/// <summary>
/// Information on the auto discovery for a device
/// </summary>
public record struct AutoDiscoveryInfo
{
    /// <summary>
    /// This is the default value: Stage holds the enum's zero value and IdentifiedTemporaryName is
    /// null.
    /// </summary>
    public static AutoDiscoveryInfo None => default;

    /// <summary>
    /// Each access returns a new copy, so changing it never alters Ongoing.
    /// </summary>
    public static AutoDiscoveryInfo Ongoing => new()
    {
        Stage = AutoDiscoveryStage.Ongoing,
    };

    /// <summary>
    /// Current stage of the auto discovery process
    /// </summary>
    public AutoDiscoveryStage Stage { get; set; }

    /// <summary>
    /// If <see cref="Stage"/> is <see cref="AutoDiscoveryStage.Identified"/>, then
    /// this field holds the <i>temporary name</i> selected by the algorithm
    /// </summary>
    public string? IdentifiedTemporaryName { get; set; }
}
