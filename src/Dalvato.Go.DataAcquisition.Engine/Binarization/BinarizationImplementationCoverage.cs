namespace Dalvato.Go.DataAcquisition.Engine.Binarization
{
    /// <summary>
    /// Imported (using static) by the custom pattern bricks; none of them reads a member of it.
    /// </summary>
    public static class BinarizationImplementationCoverage
    {
    }
}
