using System;

namespace Dalvato.Go.Business.Users
{
    /// <summary>
    /// One entry of the user activity log: when, who (the user's name and group are kept as text,
    /// so the entry stays readable after the user is gone) and what.
    /// </summary>
    public class UserActivityEvent
    {
        public DateTime Timestamp { get; set; }

        public User User { get; private set; }

        public int? UserId { get; private set; }

        public string UserName { get; private set; }

        public string UserGroup { get; private set; }

        public Guid ActivityId { get; private set; }

        public string ActivityName { get; private set; }

        public string ActivityProperties { get; private set; }

        public void SetUser(User user)
        {
            User = user;
            UserId = user?.PersistenceState.Id;
            UserName = user?.Name;
            UserGroup = user?.Group?.Name;
        }

        public void SetUser(int? userId, string userName, string userGroup)
        {
            UserId = userId;
            UserName = userName;
            UserGroup = userGroup;
        }

        public void SetActivity(Guid activityId, string activityName, string activityProperties)
        {
            ActivityId = activityId;
            ActivityName = activityName;
            ActivityProperties = activityProperties;
        }
    }
}
