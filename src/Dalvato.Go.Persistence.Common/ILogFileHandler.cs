using System.Text;

namespace Dalvato.Go.Persistence.Common
{
	/// <summary>Structure behaviour shared between binary and text log files</summary>
	public interface ILogFileHandler
	{
		/// <summary>Gets a value indicating if file is full</summary>
		/// <value><see langword="true" /> if the log file cannot be written into and <see langword="false" /> otherwise</value>
		bool IsFull { get; }

		/// <summary>Gets the path of the current log file</summary>
		/// <value>A value containing the file path in file system</value>
		string FilePath { get; }

		/// <summary>Gets the size in bytes</summary>
		/// <value>The file size in bytes</value>
		long FileSize { get; }

		/// <summary>Gets or sets a value indicating the text encoding used when using <see cref="ILogFileHandler.WriteLine" /> and <see cref="ILogFileHandler.Write" /></summary>
		/// <value>A <see cref="System.Text.Encoding" /> instance describing text encoding</value>
		Encoding Encoding { get; set; }
		
		/// <summary>Writes into log file passing text data</summary>
		/// <param name="text">The string to be written</param>
		/// <returns><see langword="true" />if text has been written successfully and <see langword="false" /> otherwise</returns>
		bool Write( string text );

		/// <summary>Writes into log file passing text data specifing to write as a separated line</summary>
		/// <param name="text">The string to be written</param>
		/// <returns><see langword="true" />if text has been written successfully and <see langword="false" /> otherwise</returns>
		bool WriteLine( string text );

		/// <summary>Erases all log file and resets its inner structures</summary>
		void Reset();
	}
}
