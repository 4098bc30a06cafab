/*
 * Exposes the custom text indicator's text for editing. The text is stored directly in the shared
 * CustomTextIndicatorConfigurationData, and the content source's default text is shown when none
 * is stored. Persistence copies the text between that data object and others of the same type.
 */
using System.ComponentModel;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CustomText
{
    public class CustomTextIndicatorCommonConfigurationViewModel : IndicatorSubConfigurationItemBase
    {
        private readonly CustomTextIndicatorConfigurationData _data;
        private readonly string _defaultValue;

        public override string Name { get; } = "Common";

        public CustomTextIndicatorCommonConfigurationViewModel(CustomTextIndicatorConfigurationData data, ITileContentSource source)
        {
            this._data = data;
            // Null when the source has no custom default or its default is not a string.
            this._defaultValue = (source as ICustomContentSource)?.DefaultValue as string;
        }

        public string Text
        {
            // A null stored text shows the default, so FillPersistentData writes the default into
            // the target when nothing was entered.
            get => this._data.Text ?? this._defaultValue;
            // Writes the data object's field by reference and raises change notification for Text.
            set => this.Set(ref this._data.Text, value);
        }

        public override PersistentData GetPersistentData()
        {
            return this._data;
        }

        public override void FillPersistentData(PersistentData data)
        {
            if (!(data is CustomTextIndicatorConfigurationData trendPersistentData))
            {
                return;
            }

            trendPersistentData.Text = this.Text;
        }

        public override void ReadPersistentData(PersistentData data)
        {
            if (!(data is CustomTextIndicatorConfigurationData trendPersistentData))
            {
                return;
            }

            // Goes through the setter so that bound views and the indicator are notified.
            this.Text = trendPersistentData.Text;
        }

    }
}
