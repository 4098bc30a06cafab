/*
 * Editable "Common" section of the gauge configuration, exposing Decimals and EnableValueDisplay
 * as properties that write straight into a shared GaugeIndicatorConfigurationData object.
 */
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.GaugeIndicatorConfiguration
{
    public sealed class GaugeIndicatorCommonConfigurationViewModel : IndicatorSubConfigurationItemBase
    {
        public GaugeIndicatorCommonConfigurationViewModel(GaugeIndicatorConfigurationData data)
        {
            // A null argument is replaced by a fresh default instance, so the properties always
            // have a backing object.
            this._data = data ?? new GaugeIndicatorConfigurationData();
        }

        private readonly GaugeIndicatorConfigurationData _data;

        public override string Name => "Common";

        public int Decimals
        {
            get => _data.Decimals;
            // Set writes into the data object's field by reference, so an owner holding the same
            // instance sees the change at once.
            set => Set(ref _data.Decimals, value);
        }

        public bool EnableValueDisplay
        {
            get => _data.EnableValueDisplay;
            set => Set(ref _data.EnableValueDisplay, value);
        }

        public override PersistentData GetPersistentData()
        {
            // Returns the live backing object itself.
            return _data;
        }

        public override void FillPersistentData(PersistentData data)
        {
            // Data of another type is ignored without error; ReadPersistentData does the same.
            if (data is not GaugeIndicatorConfigurationData target)
            {
               return;
            }

            target.Decimals = this.Decimals;
            target.EnableValueDisplay = this.EnableValueDisplay;

        }

        public override void ReadPersistentData(PersistentData data)
        {
            if (data is not GaugeIndicatorConfigurationData source)
            {
                return;
            }

            Decimals = source.Decimals;
            EnableValueDisplay = source.EnableValueDisplay;
        }
    }
}
