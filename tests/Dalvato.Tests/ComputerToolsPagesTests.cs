using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using Dalvato.Go.BusinessObjects.Settings.GenericSettings;
using Dalvato.Go.Common;
using Dalvato.Go.Constants;
using Dalvato.Go.Supervisor;
using Xunit;

namespace Dalvato.Tests
{
    /// <summary>The Computer backup/restore and the Tools start/stop screens, through the pages host.</summary>
    public partial class WebPagesTests
    {
        /// <summary>A post back with a file, as a browser sends a form with a file input (multipart/form-data).</summary>
        private static string PostFile(BrowserClient client, string url, NameValueCollection form, string field, string fileName, byte[] file)
        {
            string boundary = "----dalvato" + Guid.NewGuid().ToString("N");
            var body = new MemoryStream();
            void Write(string text) { byte[] bytes = Encoding.UTF8.GetBytes(text); body.Write(bytes, 0, bytes.Length); }
            foreach (string key in form)
                Write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + key + "\"\r\n\r\n" + form[key] + "\r\n");
            Write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + field + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            body.Write(file, 0, file.Length);
            Write("\r\n--" + boundary + "--\r\n");
            client.Headers[HttpRequestHeader.ContentType] = "multipart/form-data; boundary=" + boundary;
            return Encoding.UTF8.GetString(client.UploadData(url, "POST", body.ToArray()));
        }

        [Fact]
        public void ABackupDownloadedFromItsPageIsUploadedAndRestored()
        {
            string page = _url + "Computer/BackupRestore.aspx";
            using (BrowserClient client = SignedIn())
            {
                NameValueCollection form = BrowserClient.FormOf(client.Open(page));
                form["__EVENTTARGET"] = "buttonDownloadBackup";
                byte[] backup = client.UploadValues(page, "POST", form);
                Assert.StartsWith("application/zip", client.ResponseHeaders[HttpResponseHeader.ContentType]);

                Host.Value.Acquisitions(false);
                try
                {
                    form = BrowserClient.FormOf(client.Open(page));
                    form["__EVENTTARGET"] = "uploadRestoreFile$btnUpdate";
                    string uploaded = PostFile(client, page, form, "uploadRestoreFile$fileUploadContent", "Backup.zip", backup);
                    Assert.Contains(Host.Value.Run(() => DictionaryConstants.FILE_HAS_BEEN_UPLOADED["en-GB"]), uploaded);
                    Assert.Contains("checked=\"checked\"", uploaded);

                    form = BrowserClient.FormOf(uploaded);
                    form["__EVENTTARGET"] = "buttonApplySelected";
                    form["checkBoxGenericSettings"] = "on";
                    string restored = client.Open(page, form);
                    Assert.Contains(Host.Value.Run(() => DictionaryConstants.SETTINGS_HAVE_BEEN_RESTORED["en-GB"]), restored);
                    Assert.Contains(Host.Value.Run(() => DictionaryConstants.THIS_SETTING_NEEDS_SYSTEM_REBOOT["en-GB"]), restored);
                    Assert.True(Host.Value.Run(() => File.Exists(Paths.ForcedSettingsFilePath)));
                }
                finally
                {
                    client.Open(page + "?DeleteRestore=0");
                    Host.Value.Run(() => { File.Delete(Paths.ForcedSettingsFilePath); return TheSupervisor.RestartNeeded = false; });
                    Host.Value.Acquisitions(true);
                }
            }
        }

        [Fact]
        public void TheStartStopPageStopsAndRestartsAcquisition()
        {
            string userName = Host.Value.AddUser("secret", 103);
            Host.Value.Run(() => GenericSettings.AllowManualStopAcquisitions.Value = true);
            try
            {
                using (var client = new BrowserClient())
                {
                    client.Open(_url + "Login.aspx", LoginForm(client.Open(_url + "Login.aspx"), userName, "secret"));
                    string page = client.Open(_url + "Tools/StartStop.aspx");
                    foreach (string state in new[] { "stopped", "running" })
                    {
                        NameValueCollection form = BrowserClient.FormOf(page);
                        form["__EVENTTARGET"] = "dataAcquisitionButton";
                        page = client.Open(_url + "Tools/StartStop.aspx", form);
                        Assert.Contains("<blockquote  class=\"" + state + "\"><h5><span  name=\"dataAcquisitionTitleLabel\"", page);
                        Assert.Equal(state == "running", Host.Value.Run(() => TheSupervisor.Instance.LeanDataAcquisitionStatus == Dalvato.Go.Constants.Enums.DataAcquisitionStatus.Running));
                    }
                }
                // A start command sent again while acquisition runs (a repeated click) leaves it running.
                string token = (string)Newtonsoft.Json.Linq.JObject.Parse(Token(userName, "secret"))["access_token"];
                Assert.Equal(HttpStatusCode.OK, Api("POST", "tools/start-stop/data-acquisition", token, "{\"data\":{\"IsStartCommand\":true}}").status);
                Assert.True(Host.Value.Run(() => TheSupervisor.Instance.LeanDataAcquisitionStatus == Dalvato.Go.Constants.Enums.DataAcquisitionStatus.Running));
            }
            finally
            {
                Host.Value.Run(() => GenericSettings.AllowManualStopAcquisitions.Value = false);
            }
        }
    }
}
