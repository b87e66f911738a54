/*
 * Holds two string constants naming path extensions.
 */
namespace System.Web.UI
{
    class Constants
    {
        public const string EMPTY_EXTENSION = "./";
        public const string ASPX_EXTENSION = ".aspx";
    }
}
