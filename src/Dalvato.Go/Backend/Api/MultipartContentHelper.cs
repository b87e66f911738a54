using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using Dalvato.Go.Common;
using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Api
{
    /// <summary>
    /// One part of a multipart request: a file, saved to the temp folder under its client name
    /// (ValueOrFilePath is its path), or a plain value (ValueOrFilePath is its text).
    /// </summary>
    public class MultipartContentPart
    {
        public string Name { get; set; }
        public bool IsFile { get; set; }
        public bool IsError { get; set; }
        public string ValueOrFilePath { get; set; }

        /// <summary>The value read as JSON; default when it is not.</summary>
        public T GetValue<T>()
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(ValueOrFilePath);
            }
            catch (JsonException)
            {
                return default(T);
            }
        }
    }

    public static class MultipartContentHelper
    {
        /// <summary>
        /// Reads every part of a multipart request; a file part that can't be saved is marked IsError.
        /// </summary>
        public static async Task<List<MultipartContentPart>> ProcessMultipart(HttpRequestMessage request)
        {
            if (!request.Content.IsMimeMultipartContent())
                throw new HttpResponseException(HttpStatusCode.UnsupportedMediaType);

            var parts = new List<MultipartContentPart>();
            MultipartMemoryStreamProvider provider = await request.Content.ReadAsMultipartAsync();
            foreach (HttpContent content in provider.Contents)
            {
                var disposition = content.Headers.ContentDisposition;
                var part = new MultipartContentPart { Name = disposition?.Name?.Trim('"') };
                string fileName = disposition?.FileName?.Trim('"');
                if (string.IsNullOrWhiteSpace(fileName))
                {
                    part.ValueOrFilePath = await content.ReadAsStringAsync();
                }
                else
                {
                    part.IsFile = true;
                    try
                    {
                        part.ValueOrFilePath = Path.Combine(Paths.GetTempPath(), Path.GetFileName(fileName));
                        File.WriteAllBytes(part.ValueOrFilePath, await content.ReadAsByteArrayAsync());
                    }
                    catch (Exception)
                    {
                        part.IsError = true;
                    }
                }
                parts.Add(part);
            }
            return parts;
        }
    }
}
