using Microsoft.Identity.Client;

namespace Ralrarex.Common.Communication.Events
{
    /// <summary>
    /// Published when a user signs in or out; User is null after a sign-out.
    /// </summary>
    public class UserAccountChangedEvent
    {
        public UserAccountChangedEvent(IAccount user)
        {
            User = user;
        }

        public IAccount User { get; }
    }
}
