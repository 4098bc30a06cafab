/*
 * Fluent helper that activates an indicator view model only if it is not already active, and
 * returns the same instance so calls can be chained.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils
{
    public static class IIndicatorViewModelExtensions
    {
        public static IIndicatorViewModel Activated(this IIndicatorViewModel indicatorViewModel)
        {
            if (!indicatorViewModel.IsActive)
            {
                indicatorViewModel.Activate();
            }

            return indicatorViewModel;
        }
    }
}
