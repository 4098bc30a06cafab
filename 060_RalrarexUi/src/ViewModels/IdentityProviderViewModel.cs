/*
 * Adapts an identity provider for the login screen. Its icon geometry is looked up once through
 * the provider's resource key, its login text and id are read from the provider on each access,
 * and IsVisible notifies the view when it changes.
 */
using Ralrarex.Common.Resources;
using Ralrarex.Common.UserManagement;
using Caliburn.Micro;

namespace Ralrarex.Ui.ViewModels
{
	public class IdentityProviderViewModel : PropertyChangedBase
	{
        private readonly IIdentityProvider _identityProvider;
        private bool _isVisible;

        public IdentityProviderViewModel(IIdentityProvider identityProvider, IResourceManager resourceManager, bool isVisible = true)
        {
            IsVisible = isVisible;
            _identityProvider = identityProvider;
            Icon = resourceManager.GetResource<System.Windows.Media.Geometry>(_identityProvider.IconResourceKey);
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => Set(ref _isVisible, value);
        }

        public System.Windows.Media.Geometry Icon { get; }
        public string LogInText => "Log in with " + _identityProvider.AccountType + " account";
		public string Id => _identityProvider.ClientId;
    }
}
