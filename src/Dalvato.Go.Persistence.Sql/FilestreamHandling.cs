using App.Persistence;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.IO;

namespace Dalvato.Go.Persistence.Sql
{
  /// <summary>
  /// Get the Transaction context then accessthe file using SqlFileStream
  /// </summary>
  internal static class FilestreamHandling
  {
    /// <summary>
    /// Reads a file and returns its byte content.
    /// </summary>
    /// <param name="filePath">FilePath.</param>
    /// <returns>file content, or null on failure.</returns>
    public static byte[] Read(string filePath)
    {
      byte[] readedBuffer;

      using (SqlConnection connection = new SqlConnection(DataHelper.ConnectionString))
      {
        try
        {
          connection.Open();

          SqlTransaction transaction;
          byte[] txcontext = GetTransactionContext(connection, out transaction);

          using (SqlFileStream sfsOutput = new SqlFileStream(filePath, txcontext, FileAccess.Read))
          {
            // The buffer is sized to the whole stream, so the entire file is held in memory.
            readedBuffer = new byte[sfsOutput.Length];
            sfsOutput.Seek(0, SeekOrigin.Begin);
            sfsOutput.Read(readedBuffer, 0, readedBuffer.Length);
            sfsOutput.Close();
          }

          // Commit only after the stream is closed, because the stream lives inside this
          // transaction and cannot be used once it ends.
          transaction.Commit();
        }
        catch (System.Exception e)
        {
          System.Console.WriteLine(e.ToString());

          // Any failure, from opening the connection to reading the stream, gives null instead of
          // an exception, so callers must check for null.
          return null;
        }

        connection.Close();
      }

      return readedBuffer;
    }

    /// <summary>
    /// Writes an byte Buffer content to an XML file.
    /// </summary>
    /// <param name="filePath">.</param>
    /// <param name="blob">file content.</param>
    public static void Write(string filePath, byte[] blob)
    {
      using (SqlConnection connection = new SqlConnection(DataHelper.ConnectionString))
      {
        try
        {
          connection.Open();

          SqlTransaction transaction;
          byte[] txcontext = GetTransactionContext(connection, out transaction);

          using (SqlFileStream sfsOutput = new SqlFileStream(filePath, txcontext, FileAccess.Write))
          {
            sfsOutput.Write(blob, 0, blob.Length);
            sfsOutput.Close();
          }

          transaction.Commit();
        }
        catch (System.Exception e)
        {
          // Failures are written to the console and passed on to the caller.
          System.Console.WriteLine(e.ToString());
          throw;
        }

        connection.Close();
      }
    }

    /// <summary>
    /// Begins a transaction on the already open connection and hands it back through the out
    /// parameter; the caller must commit it. GET_FILESTREAM_TRANSACTION_CONTEXT only returns a
    /// token inside an active transaction, and SqlFileStream needs that token.
    /// </summary>
    private static byte[] GetTransactionContext(SqlConnection connection, out SqlTransaction transaction)
    {
      SqlCommand command = new SqlCommand();
      command.Connection = connection;

      transaction = connection.BeginTransaction("mainTranaction");
      command.Transaction = transaction;
      command.CommandText = "SELECT GET_FILESTREAM_TRANSACTION_CONTEXT()";

      object o = command.ExecuteScalar();
      var transactionContext = (byte[])o;

      return transactionContext;
    }
  }
}
