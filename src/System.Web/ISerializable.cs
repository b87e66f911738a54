namespace System.Web
{
    /// <summary>
    /// An object that writes itself to, and reads itself back from, the XML kept in the page's
    /// __VIEWSTATE field.
    /// </summary>
    public interface ISerializable
    {
        string ToXml();

        void FromXml(string value);
    }
}
