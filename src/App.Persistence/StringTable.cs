namespace App.Persistence
{
    /// <summary>
    /// The App.Persistence classes read their texts from the product's string table
    /// (037's Resources.StringTable), by offset.
    /// </summary>
    internal static class StringTable
    {
        internal static string Get(int index) => Resources.StringTable.GetString(index);
    }
}
