namespace Dalvato.Tools.DataAcquisition.DriverGenerator.Excel
{
    /// <summary>
    /// Resource: type of allowed value in colum "A" of the controller manager
    /// </summary>
    public enum FbType
    {
        /// <summary>
        /// Values are powers of two, so types can be combined as bit flags; Undefined is zero and
        /// matches no flag.
        /// </summary>
        Input = 1,
        Parameter = 2,
        Output = 4,
        Undefined = 0
    }
}
