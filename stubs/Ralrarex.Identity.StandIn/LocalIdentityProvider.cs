// Stands in for the maker's sign-in service (an online identity provider), which cannot be had: it
// signs a user in by the name given, on this machine, with no password and no server, and hands the
// backend client a token of that sign-in.
using System;
using System.Threading.Tasks;
using Microsoft.Identity.Client;
using Ralrarex.Backend.Contracts;
using Ralrarex.Common.UserManagement;

namespace Ralrarex.Identity.StandIn
{
    public class LocalIdentityProvider : IIdentityProvider, ITokenSource
    {
        public const string LocalClientId = "local";

        private readonly string _userName;
        private RalrarexAccount _account;
        private string _token;

        /// <param name="userName">The name signed in; without one, the user of this machine.</param>
        public LocalIdentityProvider(string userName = null)
        {
            _userName = userName;
        }

        public string AccountType => "local";

        public string ClientId => LocalClientId;

        public string IconResourceKey => "Icon_Account";

        public Task<RalrarexAccount> Login()
        {
            var name = string.IsNullOrWhiteSpace(_userName) ? Environment.UserName : _userName.Trim();
            _token = Guid.NewGuid().ToString("N");
            _account = new RalrarexAccount(name, Environment.MachineName, new AccountId(name), AccountType);
            return Task.FromResult(_account);
        }

        /// <summary>
        /// Gives the account signed in before in this run, if any.
        /// </summary>
        public Task<RalrarexAccount> LoginSilent()
        {
            return Task.FromResult(_account);
        }

        public Task Logout()
        {
            _account = null;
            _token = null;
            return Task.CompletedTask;
        }

        /// <summary>
        /// The token of the current sign-in; null when nobody is signed in.
        /// </summary>
        public Task<string> GetTokenAsync()
        {
            return Task.FromResult(_token);
        }
    }
}
