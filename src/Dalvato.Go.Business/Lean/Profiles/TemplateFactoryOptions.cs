#nullable enable
using System.Collections.Generic;
using System.Linq;

namespace Dalvato.Go.Business.Lean.Profiles;

/// <summary>
/// Options for the <see cref="LeanDamToBusinessTemplateConverter"/> that allows to specify
/// a list of resources that should be marked per default with certain tags.
/// </summary>
public record TemplateFactoryOptions
{
    /// <summary>
    /// Every ID pinned here is also in DefaultStars, so by default each pinned resource is starred
    /// as well. IDs are matched against a resource's TypeCode by exact, case-sensitive string
    /// comparison.
    /// </summary>
    private static readonly string[] DefaultPins =
    {
        "INP00005", "INP00151", "INP40000", "INP40001", "INP40092", "INP40093", "INP40094", "STA00013", "STA40001",
        "STA40002"
    };

    /// <summary>
    /// The default template options
    /// </summary>
    public static TemplateFactoryOptions Default => Empty.WithAddedPins(DefaultPins).WithAddedStars(DefaultStars);

    /// <summary>
    /// This is declared after Default, but Default is a getter that runs only after all static
    /// fields are set. Each access returns a new instance with arrays built by Union, so changing
    /// one caller's options never alters these arrays. Record equality compares the arrays by
    /// reference, not by content.
    /// </summary>
    private static readonly string[] DefaultStars =
    {
        "INP40092", "INP40093", "INP40094", "INP40001", "INP40000", "INP00005", "INP40132", "INP40133", "INP00151",
        "STA00013", "STA00016", "STA00018", "STA40029", "STA40032", "STA40037", "STA40041", "STA40043",
        "STA40063", "STA40060", "STA40001", "STA40002", "FNC00005", "FNC00006", "FNC00008", "FNC00009",
        "FNC00011", "FNC00012", "FNC00015", "FNC00016", "FNC40022", "FNC40023", "FNC00053"
    };

    /// <summary>
    /// Default option that corresponds like no options are discovered at all or 
    /// just an empty collection is shown.
    /// </summary>
    public static TemplateFactoryOptions Empty => new();

    /// <summary>
    /// Default resource IDs to be tagged as pinned resources
    /// </summary>
    public string[] DefaultPinResourceIds { get; set; } = [];

    /// <summary>
    /// Default resource IDs to be tagged as starred resources
    /// </summary>
    public string[] DefaultStarResourceIds { get; set; } = [];

    /// <summary>
    /// Create new set of discovery options based on the given resource sets.
    /// </summary>
    /// <param name="pins">Enumeration of resource IDs to be tagged as pinned resources</param>
    /// <param name="stars">Enumeration of resource IDs to be tagged as starred resources</param>
    public static TemplateFactoryOptions Create(IEnumerable<string>? pins, IEnumerable<string>? stars) =>
        new() { DefaultPinResourceIds = pins?.ToArray() ?? [], DefaultStarResourceIds = stars?.ToArray() ?? [] };
}
