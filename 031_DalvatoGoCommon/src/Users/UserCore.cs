namespace Dalvato.Go.Common.Users
{
    /// <summary>
    /// The part of a user that a session links to.
    /// </summary>
    public abstract class UserCore
    {
        public bool IsEnabled { get; set; }
    }
}
