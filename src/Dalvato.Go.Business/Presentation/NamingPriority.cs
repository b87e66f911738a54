/*
 * Selects the name or alias to present; members joined by Then chain several choices.
 */
namespace Dalvato.Go.Business.Presentation
{
    public enum NamingPriority
    {
        LongName,
        ShortName,
        LongAlias,
        ShortAlias,
        ShortAliasThenAliasThenShortName,
        ShortAliasThenAliasThenLongName,
        ShortAliasThenShortName,
        LongAliasThenLongName
    }
}
