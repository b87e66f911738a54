namespace Dalvato.Utils.ZipManager.BZip2 {
	/// <summary>
    /// A bzip2 exception.
	/// </summary>
	public class BZip2Exception : SharpZipBaseException
	{
		/// <summary>
		/// Initialise a new instance of BZip2Exception.
		/// </summary>
		public BZip2Exception() {
		}
		
		/// <summary>
        /// Initialise a new instance of BZip2Exception with a specified message.
		/// </summary>
		/// <param name="message">The message describing the error.</param>
		public BZip2Exception(string message) : base(message) {
		}
	}
}
