/*
 * Builds the toggle switch configuration from the persisted configuration, or from defaults, and
 * shows its common settings as one group. The data object is shared with the common configuration
 * view model, which also handles reading and filling persistent data.
 */
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.ToggleSwitchIndicator
{
    public class ToggleSwitchIndicatorConfigurationViewModel : IndicatorConfigurationViewModel
    {
        private readonly ToggleSwitchIndicatorConfigurationData _data;

        public ToggleSwitchIndicatorConfigurationViewModel(IndicatorConstructionParameters parameters)
            : base(parameters)
        {
            // The as cast gives null for a missing configuration or one of another type, and
            // either case starts from fresh defaults.
            _data = parameters.Data?.Configuration as ToggleSwitchIndicatorConfigurationData ??
                    new ToggleSwitchIndicatorConfigurationData();
            CommonConfiguration = new ToggleSwitchIndicatorCommonConfigurationViewModel(_data);

            Items.Add(new GroupViewModel<IndicatorSubConfigurationItemBase>(CommonConfiguration, CommonConfiguration.Name));

            AddMandatoryCyclicUpdateNoteIfNecessary(parameters.TileContentSource, parameters.DashboardColors);
        }

        public ToggleSwitchIndicatorCommonConfigurationViewModel CommonConfiguration { get; set; }

        public void OverrideOnOffTexts(string textOn, string textOff)
        {
            // Both texts are required; if either is missing, the labels derived from the display
            // mode and the settings group stay as they are.
            if (textOn == null || textOff == null)
            {
                return;
            }

            CommonConfiguration.OverrideOnOffTexts(textOn, textOff);
            // Once the source supplies both labels, all items are removed, including the common
            // settings group.
            Items.Clear();
        }

        protected override PersistentData CreatePersistentData()
        {
            return new ToggleSwitchIndicatorConfigurationData();
        }

        protected override void ReadPersistentData(PersistentData data)
        {
            CommonConfiguration.ReadPersistentData(data);
        }

        protected override void FillPersistentData(PersistentData data)
        {
            // The base fills its own part first, and the common configuration then adds the
            // display mode and invert flag.
            base.FillPersistentData(data);

            CommonConfiguration.FillPersistentData(data);
        }
    }
}
