namespace Dalvato.Utils.ZipManager.Zip
{
    /// <summary>
    /// Raised for zip-specific failures, such as an entry path that would resolve outside the
    /// extraction folder.
    /// </summary>
    public class ZipException : SharpZipBaseException
    {
        #region Constructors
        /// <summary>
        /// Initialise a new instance of <see cref="ZipException">ZipException</see>.
        /// </summary>
        public ZipException()
        {
        }

        /// <summary>
        /// Initialise a new instance of <see cref="ZipException">ZipException</see> with its message seting
        /// </summary>
        /// <param name="msg">The message describing the error.</param>
        public ZipException(string msg) : base(msg)
        {			
        }
        #endregion
    }
}
