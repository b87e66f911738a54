namespace Dalvato.Go.Common.Helpers
{
    /// <summary>
    /// One pass of <see cref="IniParser"/> over a line: true when the pass took the line.
    /// </summary>
    internal delegate bool IniProcessor(string line, ref IniSection currentSection);
}
