namespace Dalvato.Go.Business.Parameters.WriteReport
{
    /// <summary>
    /// Outcome of a write for one parameter of one device. The names are the ones the parameter
    /// write services, the web pages and the translations use.
    /// </summary>
    public enum ParameterWriteResultParameter
    {
        Ok,
        NotSupported,
        OutOfBounds,
        ReadOnly,
        SyntaxError,
        NotWritten,
        DuplicateLabel,
        Error,
        FormatError,
        Succeded,
        Success,
        ValueOutOfBounds,
        ValueOutOfRange,
        ValueNotRequested,
        ValueNotCoherent,
        GwDisconnected,
        NotAccessible,
        CommandNotSupported,
        OKAfterWrite,
        OKBeforeWrite,
        OkReadOnlyParameter,
        ReadOnlyParameter,
        ThresholdMessage,
        TimeoutResult
    }
}
