using System.Globalization;

namespace Dalvato.Go.Common.Delegates
{
    /// <summary>
    /// Gives a message's text in a culture.
    /// </summary>
    public delegate string Translator(CultureInfo culture);
}
