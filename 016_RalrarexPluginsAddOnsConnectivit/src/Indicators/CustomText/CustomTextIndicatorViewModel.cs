/*
 * Shows the configured custom text as an indicator. The text comes from the configuration rather
 * than the source value, and Text change notifications are forwarded from the current common
 * configuration.
 */
using Ralrarex.Common.EventHandling;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CustomText
{
    [Indicator(typeof(ICustomText), true)]
    [System.ComponentModel.DisplayName("Custom text indicator")]
    public class CustomTextIndicatorViewModel : IndicatorViewModel<string,CustomTextIndicatorConfigurationViewModel>
    {
        private PropertyChangedDistributor _configUpdateTracker;

        public CustomTextIndicatorViewModel(IndicatorConstructionParameters parameters) : base(parameters)
        {
        }
        public string Text => this.Configuration.CommonConfiguration.Text;


        /// <summary>
        /// Text does not depend on the source value, so nothing is updated here.
        /// </summary>
        protected override void OnSourceValueChanged(bool valueChanged)
        {
        }

        public override void Dispose()
        {
            this._configUpdateTracker?.Dispose();
            base.Dispose();
        }

        protected override void OnConfigurationChanged()
        {
            base.OnConfigurationChanged();
            // Disposing the previous tracker stops forwarding from a replaced configuration before
            // the new one is watched.
            this._configUpdateTracker?.Dispose();
            this._configUpdateTracker = new PropertyChangedDistributor(this.Configuration.CommonConfiguration);
            this._configUpdateTracker.Add(nameof(CustomTextIndicatorCommonConfigurationViewModel.Text), () => this.NotifyOfPropertyChange(nameof(this.Text)));
        }
    }
}
