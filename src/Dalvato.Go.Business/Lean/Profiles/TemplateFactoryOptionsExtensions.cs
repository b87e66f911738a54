using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Business.Lean.Profiles;

/// <summary>
/// Extensions for the <see cref="TemplateFactoryOptions"/> record
/// </summary>
public static class TemplateFactoryOptionsExtensions
{
    /// <summary>
    /// Create a new <see cref="TemplateFactoryOptions"/> where the pinned resources
    /// are united with the given pins
    /// </summary>
    /// <param name="options">Base options</param>
    /// <param name="pins">Additional pins</param>
    public static TemplateFactoryOptions WithAddedPins(this TemplateFactoryOptions options, params string[] pins) =>
        options with { DefaultPinResourceIds = options.DefaultPinResourceIds.Union(pins ?? []).ToArray() };

    /// <summary>
    /// Create a new <see cref="TemplateFactoryOptions"/> where the pinned resources
    /// are united with the given pins
    /// </summary>
    /// <param name="options">Base options</param>
    /// <param name="pins">Additional pins</param>
    public static TemplateFactoryOptions WithAddedPins(this TemplateFactoryOptions options,
        IEnumerable<string> pins) =>
        options with { DefaultPinResourceIds = options.DefaultPinResourceIds.Union(pins ?? []).ToArray() };

    /// <summary>
    /// Create a new <see cref="TemplateFactoryOptions"/> where the starred resources
    /// are united with the given stars
    /// </summary>
    /// <param name="options">Base options</param>
    /// <param name="stars">Additional stars</param>
    public static TemplateFactoryOptions WithAddedStars(this TemplateFactoryOptions options, params string[] stars) =>
        options with { DefaultStarResourceIds = options.DefaultStarResourceIds.Union(stars ?? []).ToArray() };

    /// <summary>
    /// Create a new <see cref="TemplateFactoryOptions"/> where the starred resources
    /// are united with the given stars
    /// </summary>
    /// <param name="options">Base options</param>
    /// <param name="stars">Additional stars</param>
    public static TemplateFactoryOptions WithAddedStars(this TemplateFactoryOptions options,
        IEnumerable<string> stars) =>
        options with { DefaultStarResourceIds = options.DefaultStarResourceIds.Union(stars ?? []).ToArray() };
}
