/*
 * Completes a Login choice through the program's login handler with the local client id and checks
 * that the signed-in account reaches every observer. The event handler is subscribed and the
 * account view model resolved before the login, so both must pick up the change as it happens. The
 * test then checks the event, the user management's current user and the view model's display
 * name, all against the Windows user name.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.UserManagement;
using Ralrarex.Identity.StandIn;
using Ralrarex.Tests.Common;
using Ralrarex.Ui.ViewModels;
using Xunit;

namespace Ralrarex.Tests.Ui
{
    /// <summary>
    /// Sign-in as the login screen's choice is completed by the program (the login screen and the
    /// shell that opens the main screen on LoginResult.Login are WPF objects, followed through the
    /// code).
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class LoginTests
    {
        private sealed class AccountChanges : IHandle<UserAccountChangedEvent>
        {
            public TaskCompletionSource<UserAccountChangedEvent> Received { get; } = new TaskCompletionSource<UserAccountChangedEvent>();

            public Task HandleAsync(UserAccountChangedEvent message, CancellationToken cancellationToken)
            {
                // TrySetResult keeps the first event and lets later ones pass without throwing.
                Received.TrySetResult(message);
                return Task.CompletedTask;
            }
        }

        [Fact]
        public async Task LoginThroughTheStandInPublishesTheAccountAndLeadsToTheMainScreen()
        {
            using var container = StartTests.BuildContainer();
            var changes = new AccountChanges();
            // Subscribing before Complete runs means the account event cannot be missed.
            container.Resolve<IEventAggregator>().SubscribeOnPublishedThread(changes);
            var account = container.Resolve<AccountViewModel>();

            var result = await ((Ralrarex.Ui.Services.LoginProcessHandler)container.Resolve<ILoginProcessHandler>())
                .Complete(LoginResult.Login, LocalIdentityProvider.LocalClientId);

            Assert.Equal(LoginResult.Login, result);
            // The 10-second bound makes a missing event fail the test instead of hanging it.
            var changed = await changes.Received.Task.WaitAsync(TimeSpan.FromSeconds(10));
            Assert.Equal(Environment.UserName, changed.User.Username);
            Assert.Equal(Environment.UserName, container.Resolve<IUserManagement>().CurrentUser.Username);
            Assert.Equal(Environment.UserName, account.DisplayName);
            // Once signed in, Show also resolves to Login.
            Assert.Equal(LoginResult.Login, await container.Resolve<ILoginProcessHandler>().Show());
        }
    }
}
