/*
 * Drives the login screen by showing one identity provider up front and hiding the rest until
 * asked. Each action records its choice in LoginResult, and also the provider's ClientId for a
 * sign-in, before it closes the screen. The Can properties are derived from provider visibility,
 * and offline login availability is read again on each activation.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Resources;
using Ralrarex.Common.UserManagement;
using Ralrarex.Ui.Services.OfflineLogin;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Ui.ViewModels
{
	public class LoginScreenViewModel : Screen
	{
        private const string AccountTypesHelpId = "Ui.Registration.AccountTypes";   

		private readonly IHelpTipService _helpTipService;
        private readonly IOfflineActivationChecker _offlineActivationChecker;

		public LoginScreenViewModel(
			IResourceManager resourceManager, IHelpTipService helpTipService, 
            IIdentityProvider[] identityProviders, IOfflineActivationChecker offlineActivationChecker, 
            IIdentityProvider preferredIdentityProvider = null)
        {
            _helpTipService = helpTipService;
            _offlineActivationChecker = offlineActivationChecker;
            DisplayName = "Lorsavo Sensor Suite Log In";
            ClientId = string.Empty;
            if (identityProviders == null) throw new ArgumentNullException("identityProviders");
			// An empty array leaves IdentityProviders empty, so no sign-in option appears and both
			// Can properties derived from visibility are false.
			if (!identityProviders.Any()) return;
			// The preferred provider is shown first and visible, and all others are added hidden.
			// A preferred provider that is not in the array is put in front of all entries:
			// preferred P with [A, B] gives P, A, B, with only P visible.
			preferredIdentityProvider = preferredIdentityProvider ?? identityProviders.First();
			IdentityProviders.Add(new IdentityProviderViewModel(preferredIdentityProvider, resourceManager));
			IdentityProviders.AddRange(identityProviders.Where(x => x != preferredIdentityProvider).Select(x => new IdentityProviderViewModel(x, resourceManager, false)));
		}

		public IObservableCollection<IdentityProviderViewModel> IdentityProviders { get; } = new BindableCollection<IdentityProviderViewModel>();
        public LoginResult LoginResult { get; private set; }
        public bool SkipThisDialog { get; set; }
        public string ClientId { get; set; }

        public bool CanShowOtherSignInOptions => IdentityProviders.Any(x => !x.IsVisible);

        /// <summary>
        /// With three providers only one is visible at first, so this is false; after
        /// ShowOtherSignInOptions all three are visible and it becomes true.
        /// </summary>
        public bool CanShowAccountTypesHelpTip => IdentityProviders.Count(x => x.IsVisible) > 1;

        public bool CanRequestOfflineLogin { get; private set; }

        public async void SignIn(IdentityProviderViewModel dc)
		{
            // The result and ClientId are set before closing, so they are already in place once
            // the screen has closed.
            LoginResult = LoginResult.Login;
            ClientId = dc.Id;
            await TryCloseAsync();
        }

        public async void Register()
		{
            LoginResult = LoginResult.Registration;
            await TryCloseAsync();
        }

        public async void RequestOfflineAccount()
        {
            LoginResult = LoginResult.OfflineAccountRequest;
            await TryCloseAsync();
        }

		public async void Exit()
        {
            LoginResult= LoginResult.Exit;
            await TryCloseAsync();
        }

		public void ShowOtherSignInOptions()
		{
			IdentityProviders.ForEach(x => x.IsVisible = true);
			NotifyOfPropertyChange(nameof(CanShowOtherSignInOptions));
            NotifyOfPropertyChange(nameof(CanShowAccountTypesHelpTip));
        }

        public void ShowAccountTypesHelpTip(object args)
        {
            if (args is not IHavePopup popup)
            {
                return;
            }

            // A null help tip service makes this a no-op.
            _helpTipService?.Show(AccountTypesHelpId, popup);
        }

        protected override Task OnActivateAsync(CancellationToken cancellationToken)
		{
			CanRequestOfflineLogin = _offlineActivationChecker.IsOfflineLoginActive();
            return base.OnActivateAsync(cancellationToken);
		}
	}
}
