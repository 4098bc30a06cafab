/*
 * Makes the test class a handler of UserAccountChangedEvent on its own EventAggregator, so every
 * event UserManagement publishes is collected in order. The nested Provider answers Login with the
 * Account it was given, answers LoginSilent with null, and records whether Logout was called.
 * UserManagement is given one such provider and, as the tests show, chooses it by ClientId when
 * Login is called with an id.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using Microsoft.Identity.Client;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.UserManagement;
using Xunit;

namespace Ralrarex.Tests.Common
{
    public class UserManagementTests : IHandle<UserAccountChangedEvent>
    {
        private readonly List<UserAccountChangedEvent> _events = new List<UserAccountChangedEvent>();
        private readonly EventAggregator _eventAggregator = new EventAggregator();

        public UserManagementTests()
        {
            _eventAggregator.SubscribeOnPublishedThread(this);
        }

        public Task HandleAsync(UserAccountChangedEvent message, CancellationToken cancellationToken)
        {
            _events.Add(message);
            return Task.CompletedTask;
        }

        private class Provider : IIdentityProvider
        {
            public string AccountType => "test";
            /// <summary>
            /// Login is matched against this value, so Login("b2c") reaches the provider and
            /// Login("unknown") does not.
            /// </summary>
            public string ClientId { get; init; }
            public string IconResourceKey => null;
            public RalrarexAccount Account { get; init; }
            public bool LoggedOut { get; private set; }

            public Task<RalrarexAccount> Login() => Task.FromResult(Account);
            /// <summary>
            /// Silent sign-in never returns an account here, so LoginSilent is expected to report
            /// false.
            /// </summary>
            public Task<RalrarexAccount> LoginSilent() => Task.FromResult<RalrarexAccount>(null);

            public Task Logout()
            {
                LoggedOut = true;
                return Task.CompletedTask;
            }
        }

        [Fact]
        public async Task LoginAndLogoutAnnounceTheUserThenNoUser()
        {
            var account = new RalrarexAccount("jane", "host", new AccountId("jane"), "test");
            var provider = new Provider { ClientId = "b2c", Account = account };
            var userManagement = new UserManagement(new[] { provider }, _eventAggregator);

            Assert.True(await userManagement.Login("b2c"));
            Assert.Same(account, userManagement.CurrentUser);

            await userManagement.Logout();

            Assert.True(provider.LoggedOut);
            Assert.Null(userManagement.CurrentUser);
            // Exactly two events are expected in this order: the signed-in user, then a null user
            // after the logout.
            Assert.Collection(_events, e => Assert.Same(account, e.User), e => Assert.Null(e.User));
        }

        [Fact]
        public async Task NoUserChangeWhereNoProviderSignsIn()
        {
            var provider = new Provider { ClientId = "b2c" };
            var userManagement = new UserManagement(new[] { provider }, _eventAggregator);

            // An unknown id fails, and so does a known provider with no Account, and neither case
            // publishes an event.
            Assert.False(await userManagement.Login("unknown"));
            Assert.False(await userManagement.Login("b2c"));
            Assert.False(await userManagement.LoginSilent());
            Assert.Empty(_events);
        }
    }
}
