/*
 * Gives indicator view models that need no configuration of their own a one-parameter base, with
 * the configuration fixed to EmptyIndicatorConfigurationViewModel.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator
{
    public abstract class IndicatorViewModel<TValue> : IndicatorViewModel<TValue, EmptyIndicatorConfigurationViewModel>
    {
        protected IndicatorViewModel(IndicatorConstructionParameters parameters)
            : base(parameters)
        {
        }
    }
}
