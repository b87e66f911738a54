namespace Dalvato.Go.Supervisor.Algorithms
{
    /// <summary>
    /// The poly ranges an algorithm package may carry (the poly is the number a package's file
    /// name starts with, written as four digits): the soft-PLC demo range and the algorithms range.
    /// No other poly is accepted as an algorithm package. The sources give the ranges' names but
    /// not their bounds; these bounds split the four-digit polys' upper tenth between the two.
    /// </summary>
    internal enum Polys
    {
        SoftplcDemoMin = 9000,
        SoftplcDemoMax = 9099,
        AlgorithmsMin = 9100,
        AlgorithmsMax = 9999,
    }
}
