using Microsoft.Identity.Client;

namespace Ralrarex.Common.UserManagement
{
    /// <summary>
    /// A signed-in account; Type tells how it signed in, e.g. the identity provider or "offline".
    /// </summary>
    public class RalrarexAccount : IAccount
    {
        public RalrarexAccount(string username, string environment, AccountId homeAccountId, string type)
        {
            Username = username;
            Environment = environment;
            HomeAccountId = homeAccountId;
            Type = type;
        }

        public string Username { get; }

        public string Environment { get; }

        public AccountId HomeAccountId { get; }

        public string Type { get; }
    }
}
