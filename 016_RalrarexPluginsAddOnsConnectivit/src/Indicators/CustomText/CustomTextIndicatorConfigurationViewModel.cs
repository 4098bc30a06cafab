/*
 * Builds the configuration for a custom text indicator from saved data or a new data object and
 * shows its single Common group. Persistence is passed on to that group, and on save the base
 * class fills its own part first.
 */
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CustomText
{
    public class CustomTextIndicatorConfigurationViewModel : IndicatorConfigurationViewModel
    {
        public CustomTextIndicatorConfigurationViewModel(IndicatorConstructionParameters parameters) : base(parameters)
        {
            // If the saved configuration is of another type, or there is none, the text starts
            // empty.
            var customTextData = (parameters.Data?.Configuration as CustomTextIndicatorConfigurationData) ?? new CustomTextIndicatorConfigurationData();

            this.CommonConfiguration = new CustomTextIndicatorCommonConfigurationViewModel(customTextData, parameters.TileContentSource);

            this.Items.Add(new GroupViewModel<IndicatorSubConfigurationItemBase>(this.CommonConfiguration, this.CommonConfiguration.Name));
        }
        public CustomTextIndicatorCommonConfigurationViewModel CommonConfiguration { get; set; }

        /// <summary>
        /// Returns a CustomTextIndicatorConfigurationData so that the common group's type check in
        /// FillPersistentData succeeds.
        /// </summary>
        protected override PersistentData CreatePersistentData() => new CustomTextIndicatorConfigurationData();

        protected override void FillPersistentData(PersistentData data)
        {
            base.FillPersistentData(data);

            this.CommonConfiguration.FillPersistentData(data);
        }

        protected override void ReadPersistentData(PersistentData data)
        {
            this.CommonConfiguration.ReadPersistentData(data);
        }

    }
}
