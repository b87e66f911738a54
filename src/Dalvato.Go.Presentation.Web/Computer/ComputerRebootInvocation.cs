/*
 * Answers a web request either as a liveness poll, writing "alive", or as a reboot that logs the
 * action against the session user and asks the supervisor for a soft reset of the service.
 */
using Dalvato.Go.Business;
using Dalvato.Go.Supervisor;
using Dalvato.Go.Business.Users;
using Dalvato.Go.Business.UserActivityLogging;

namespace Dalvato.Go.Presentation.Web.Computer
{
    using User = Dalvato.Go.Business.Users.User;
    public class ComputerRebootInvocation : WebRemoteInvocation
    {
        public override string Key
        {
            get { return "ComputerReboot"; }
        }

        protected override void Process()
        {
            // Retrieve the user
            User user = Session["WebUser"] as User;

            // Any other mode, including a missing one, falls through to the reboot branch.
            if (string.CompareOrdinal(this.Request["mode"] as string, "poll") == 0)
            {
                Response.Write("alive");
            }
            else
            {
                // Logging
                UserAction.Instance.Trace(user, UserActivityLoggingType.Reboot, UserActivityLoggingMessages.Reboot);

                // Retrieve the user name
                string userName = user != null ? user.Name : null;
                // A missing session user or an empty name gets a placeholder, so the reset reason
                // still names someone.
                if (string.IsNullOrEmpty(userName))
                    userName = "<UNKNONW USER>";
                TheSupervisor.Instance.SoftResetService(userName + " decided to reboot the service through the web page.", true);
            }
        }
    }
}
