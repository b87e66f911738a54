/*
 * Signals a malformed request; Client.Run catches it and answers with a 400 response instead of
 * the requested content.
 */
namespace System.Web
{
    /// <summary>
    /// Bad request exception.
    /// </summary>
    internal sealed class BadRequestException : Exception
    {
        public BadRequestException()
        {
        }

        public BadRequestException(string message) : base(message)
        {
        }

        public BadRequestException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
