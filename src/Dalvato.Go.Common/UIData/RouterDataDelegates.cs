namespace Dalvato.Go.Common.UIData
{
    /// <summary>
    /// Checks a value given as text and gives it back converted to the type the setter takes.
    /// </summary>
    public delegate ErrorCode RouterDataValidate(string valueAsString, out object valueAsObject);

    /// <summary>
    /// Stores a validated value in the object the UI data describes.
    /// </summary>
    public delegate void RouterDataSet(IUIable dataObject, object value);
}
