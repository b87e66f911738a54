namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    /// <summary>
    /// The exception texts of the custom pattern bricks.
    /// </summary>
    internal static class BinarizationStrings
    {
        internal const string BRICK_NOT_SUPPORTED_IN_THIS_CONTEXT = "This brick is not supported in this context";
    }
}
