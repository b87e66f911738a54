using Dalvato.Go.Business.Alarms;
using System.Globalization;

namespace Dalvato.Go.Business.Templates
{
    /// <summary>
    /// A method that is able to compose alarm messages starting from a string based template
    /// and the actual alarm data to be injected inside a message.
    /// </summary>
    /// <param name="data">Data of the alarm.</param>
    /// <param name="format">The format.</param>
    /// <param name="culture">The culture.</param>
    public delegate string AlarmMessageComposer(AlarmContext data, string format, CultureInfo culture);
}
