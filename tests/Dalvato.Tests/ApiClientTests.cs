using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Dalvato.Go.Backend.Shared;
using Dalvato.Go.Backend.Shared.Dto;
using RestSharp;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>
    /// The Web API client (003 ApiClient) as the pages' BaseWebPage calls it, against an HttpListener on 127.0.0.1.
    /// </summary>
    public class ApiClientTests : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string previousUrl = ApiClient.ServerUrl;

        public ApiClientTests()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/api/");
            listener.Start();
            ApiClient.ServerUrl = $"http://127.0.0.1:{port}/api/";
        }

        public void Dispose()
        {
            listener.Close();
            ApiClient.ServerUrl = previousUrl;
        }

        // Answers one request with a Dto whose message echoes what came in.
        private Task<string> AnswerOne()
        {
            return Task.Run(() =>
            {
                var context = listener.GetContext();
                string body;
                using (var reader = new StreamReader(context.Request.InputStream))
                    body = reader.ReadToEnd();
                var seen = context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery + " " + context.Request.ContentType + "\n" + body;
                var bytes = Encoding.UTF8.GetBytes("{\"Message\":\"ok\"}");
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
                return seen;
            });
        }

        [Fact]
        public void UploadPostsTheFileAsMultipartFormData()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".zip");
            File.WriteAllText(file, "restore-content");
            try
            {
                var served = AnswerOne();
                // as BaseWebPage.UploadFile builds it
                var upload = new FileUploadDto { FileName = Path.GetFileName(file), FullSourceFilePath = file };
                var request = ApiClient.BuildRestRequest(new List<KeyValuePair<string, string>>(), "computer", "backup-restore", null, "upload");
                request.Method = Method.Post;
                request.AddHeader("Content-Type", "multipart/form-data");
                request.AddFile(upload.FileName, upload.FullSourceFilePath);

                var reply = ApiClient.Upload<BaseDto>(request);

                Assert.Equal("ok", reply.Data.Message);
                var seen = served.Result;
                Assert.StartsWith("POST /api/computer/backup-restore/upload multipart/form-data; boundary=", seen);
                Assert.Contains("name=\"" + upload.FileName + "\"", seen);
                Assert.Contains("restore-content", seen);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AListInTheQueryStringGoesAsTheNameRepeated()
        {
            var served = AnswerOne();
            var request = ApiClient.BuildRestRequest(null, "settings-interfaces", "templates",
                new InputListDto<int> { list = new[] { 3, 7 } }, "download");

            ApiClient.RawRequest(request);

            Assert.StartsWith("GET /api/settings-interfaces/templates/download?list=3&list=7 ", served.Result);
        }
    }
}
