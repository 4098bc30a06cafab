using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Logging;
using Caliburn.Micro;
using Microsoft.Identity.Client;

namespace Ralrarex.Common.UserManagement
{
    /// <summary>
    /// Signs the user in and out through the identity providers and publishes a
    /// <see cref="UserAccountChangedEvent"/> on each change of the current user.
    /// </summary>
    public class UserManagement : IUserManagement
    {
        private static readonly ILogger Logger = Logger<UserManagement>.Create();

        private readonly IReadOnlyList<IIdentityProvider> _identityProviders;
        private readonly IEventAggregator _eventAggregator;
        private IIdentityProvider _currentProvider;

        public UserManagement(IEnumerable<IIdentityProvider> identityProviders, IEventAggregator eventAggregator)
        {
            _identityProviders = identityProviders.ToList();
            _eventAggregator = eventAggregator;
        }

        public IAccount CurrentUser { get; private set; }

        /// <summary>
        /// Tries each provider's cached sign-in in turn; the first that yields an account wins.
        /// </summary>
        public async Task<bool> LoginSilent()
        {
            foreach (var provider in _identityProviders)
            {
                var account = await provider.LoginSilent();
                if (account != null)
                {
                    await SetCurrentUser(provider, account);
                    return true;
                }
            }

            return false;
        }

        public async Task<bool> Login(string clientId)
        {
            var provider = _identityProviders.FirstOrDefault(p => p.ClientId == clientId);
            if (provider == null)
            {
                Logger.Warning($"No identity provider with client id {clientId}.");
                return false;
            }

            var account = await provider.Login();
            if (account == null)
            {
                return false;
            }

            await SetCurrentUser(provider, account);
            return true;
        }

        public async Task Logout()
        {
            if (_currentProvider != null)
            {
                await _currentProvider.Logout();
            }

            await SetCurrentUser(null, null);
        }

        private Task SetCurrentUser(IIdentityProvider provider, IAccount account)
        {
            _currentProvider = provider;
            CurrentUser = account;
            return _eventAggregator.PublishOnCurrentThreadAsync(new UserAccountChangedEvent(account));
        }
    }
}
