/*
 * Accepts a raw JSON body describing a device parameter read or write and forwards it, tagged with
 * the session's parameter session id, to the tools-parameters invocation endpoint. Process reads
 * the whole body, tries to parse it as a read request first, and tries a write request only when
 * the read is not valid. It then sets status 400 and ends the response.
 */
using Dalvato.Go.Backend.Shared.Dto.ControllersDto;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Presentation.Web;
using System;
using System.IO;

namespace Dalvato.Go.Frontend.Web.Tools
{
    public class ParametersInvocation : WebPage
    {
        public override string RouteId => "no-route";
        protected override bool SkipPreRender => true;

        protected void Page_Load(object sender, EventArgs e)
        {
            Process();
        }

        protected override void SetImages()
        {
        }

        protected override void SetLabels()
        {
        }

        protected override void SetTitle()
        {
        }

        private void Process()
        {
            StreamReader reader = new StreamReader(Request.InputStream);
            // Rewinds the input stream so the body is read from its start even if something
            // earlier already read part of it.
            reader.BaseStream.Seek(0, SeekOrigin.Begin);
            string payload = reader.ReadToEnd();

            DeviceParameterReadInvocationDto invokeAsRead = GenericSerializerJson.FromText<DeviceParameterReadInvocationDto>(payload);
            // A null parse result counts as invalid through the null-conditional check; a payload
            // valid in both shapes is handled as a read.
            if (invokeAsRead?.IsValid() == true)
            {
                ReadParameterInvocation(invokeAsRead);
            }
            else
            {
                DeviceParameterWriteInvocationDto invokeAsWrite = GenericSerializerJson.FromText<DeviceParameterWriteInvocationDto>(payload);
                if (invokeAsWrite?.IsValid() == true)
                {
                    WriteParameterInvocation(invokeAsWrite);
                }
            }

            Response.StatusCode = 400; // bad request
            // Response.End stops further page processing for this request.
            Response.End();
        }

        private void ReadParameterInvocation(DeviceParameterReadInvocationDto read)
        {
            // A missing or non-string session value leaves ParameterSessionId null.
            read.ParameterSessionId = this.Session["ParameterSession"] as string;
            this.RemoteInvocation("tools-parameters", "invocation", read, "read");
        }

        private void WriteParameterInvocation(DeviceParameterWriteInvocationDto write)
        {
            write.ParameterSessionId = this.Session["ParameterSession"] as string;
            this.RemoteInvocation("tools-parameters", "invocation", write, "write");
        }
    }
}
