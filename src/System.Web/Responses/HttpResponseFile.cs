/*
 * Serves a file as the body of a response. It picks the content type from the file extension, sets
 * Content-Length and, below status 400, a Cache-Control header, then sends the bytes. A file with
 * a cacheable extension is served from the application's resource cache when it is there.
 * Otherwise it is read in ChunkSize blocks and, if it fits in one block, stored in the cache.
 * Errors are logged through FileSystemHelper, and the response is disposed on every path.
 */
using Dalvato.Go.Common.Exceptions;
using Dalvato.Go.Common.Helpers;
using System;
using System.Globalization;
using System.IO;
using System.Net.Sockets;

namespace System.Web.Responses
{
  internal abstract class HttpResponseFile : HttpResponse
{
    public FileInfo File { get; set; }
    #region Instance Constructors

    internal HttpResponseFile(int number, string description, Stream outputStream, HttpApplication application)
      : base(number, description, outputStream, application)
    {
      this._application = application;
    }

    #endregion Instance Constructors

    #region Protected Methods

    /// <summary>
    /// With no File set, only the headers are sent, when Dispose flushes.
    /// </summary>
    internal void SendContentAndDispose()
    {
      try
      {
        if (File != null)
        {
          if (this._application != null)
          {
            ContentType = this._application.GetContentType(File.Extension);
          }

          bool frequentlyLoadedContent = false;
          if (HttpApplication.IsResourceExstensionAvailableForCache(File.Extension))
          {
            if (HttpApplication.ExistResourcesOnCache(File.FullName))
            {
              byte[] resourcesFromCache = HttpApplication.GetResourcesFromCache(File.FullName);

              AddHeader("Content-Length", resourcesFromCache.Length.ToString(CultureInfo.InvariantCulture));
              if (ResponseNumber < 400)
              {
                // max-age=432000 seconds is five days.
                AddHeader("Cache-Control", "max-age=432000, public");
              }
              WriteAndFlush(resourcesFromCache, 0, resourcesFromCache.Length);
              return;
            }

            frequentlyLoadedContent = true;
          }

          using (FileStream fileStream = File.OpenRead())
          {
            long length = this.File.Length;
            AddHeader("Content-Length", length.ToString());
            if (ResponseNumber < 400)
            {
              AddHeader("Cache-Control", "max-age=432000, public");
            }
            var remainingBytes = length;
            byte[] data;
            do
            {
              // For example, a 25 MB file with 10 MB chunks is sent as 10, 10 and 5 MB blocks. An
              // empty file takes one pass that sends zero bytes.
              long nextBlockSize = Math.Min(remainingBytes, ChunkSize);
              data = new byte[nextBlockSize];
              int read = fileStream.Read(data, 0, (int)nextBlockSize);
              WriteAndFlush(data, 0, (int)nextBlockSize);
              remainingBytes = remainingBytes - nextBlockSize;
            } while (remainingBytes > 0);
            fileStream.Close();
            // Only a file that fit in one block has all its bytes in data; the array is cloned
            // before it is cached.
            if (frequentlyLoadedContent && length <= ChunkSize)
            {
              HttpApplication.AddResourcesToCache(File.FullName, (byte[])(((ICloneable)data).Clone()));
            }
          }
        }
      }
      catch (Exception ex)
      {
        FileSystemHelper.DumpException(ex);
      }
      finally
      {
        // Runs even after the early return from the cache path or after an error, so headers are
        // flushed and the stream is closed.
        Dispose(true);
      }
    }

    #endregion Protected Methods
}
}
