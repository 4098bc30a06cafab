/*
 * Navigates an item selector to the entry whose item model is a connectable device with connection
 * parameters equal to the given ones.
 */
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.Utils
{
    public static class ItemSelectorNavigatorExtensions
    {
        public static Task NavigateToConnectedDevice(this IItemSelectorNavigator navigator,
            IDeviceConnectionParameters parameters)
        {
            // Every view model the predicate sees must implement IItemModelContainer, because the
            // direct cast throws otherwise. Items that are not IConnectable simply don't match.
            return navigator.NavigateTo(viewModel => ((IItemModelContainer)viewModel).ItemModel is IConnectable connectable && connectable.ConnectionParameters.Equals(parameters));
        }
    }
}
