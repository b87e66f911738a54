namespace Dalvato.Go.Trace
{
    /// <summary>
    /// Order matters: values 0 to 4 are used as dictionary keys, and member names are the element
    /// names in the traceLevels section.
    /// </summary>
    public enum TraceLevel
    {
        None,
        Error,
        Warning,
        Info,
        Verbose,
        Debug
    }
}
