/*
 * Remote call handler under the key "FilterManager". It reads the "exec" request parameter and
 * returns early when it is missing or empty.
 */
using System;
using System.Web;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.Presentation.Web.Tools;

namespace Dalvato.Go.Presentation.Web.Tools
{
    public class FilterManagerInvcation : WebRemoteInvocation
    {
        public override string Key { get { return "FilterManager"; } }

        protected override void Process()
        {
            string Exec = Request["exec"] as string;

            if (String.IsNullOrEmpty(Exec)) return;

            // Trimming and lowercasing make the match case-insensitive, so " ReloadSettings "
            // matches.
            Exec = Exec.Trim().ToLowerInvariant();

            switch (Exec)
            {
                case "reloadsettings":
                    break;
            }
        }
    }
}
