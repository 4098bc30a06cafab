/*
 * Builds the configuration for a read-only numeric parameter indicator whose source must offer
 * both parameter values and observation. When no saved configuration exists, signal metadata from
 * the source seeds the scale factor, offset, unit text and decimals, and one Common group edits
 * these values. Saving fills the base part and then the common group. Loading passes data to the
 * common group only when it is IoddParameterIndicatorConfigurationData.
 */
using System;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter
{
    public class NumericReadOnlyIoddParameterIndicatorConfigurationViewModel : IndicatorConfigurationViewModel, IDisposable
    {
        private readonly NumericReadOnlyIoddParameterIndicatorConfigurationData _data;

        public NumericReadOnlyIoddParameterIndicatorConfigurationViewModel(IndicatorConstructionParameters parameters) : base(parameters)
        {
            var valueSource = parameters.TileContentSource as IParameterContentSource;
            var observableSource = parameters.TileContentSource as IObservableContentSource;

            // Both casts apply to the same source object; if either interface is missing,
            // construction fails with ArgumentException.
            if (valueSource == null || observableSource == null)
            {
                throw new ArgumentException("Source has to implement " + nameof(IParameterContentSource) + " and " + nameof(IObservableContentSource));
            }

            var signalMetaData = SignalMetaDataFactory.Create(observableSource);
            // A saved configuration takes priority over the metadata defaults, so a saved scale
            // factor is kept even when the signal's metadata differs.
            this._data = (parameters.Data?.Configuration as NumericReadOnlyIoddParameterIndicatorConfigurationData) ?? CreateNewConfigurationData(signalMetaData);
            this.CommonConfiguration = new NumericReadOnlyIoddParameterIndicatorCommonConfigurationViewModel(this._data, valueSource, signalMetaData);
            HelpTipServiceAllocator.AssignService(this.CommonConfiguration);

            this.Items.Add(new GroupViewModel<IndicatorSubConfigurationItemBase>(this.CommonConfiguration, CommonConfiguration.Name));
        }

        public NumericReadOnlyIoddParameterIndicatorCommonConfigurationViewModel CommonConfiguration { get;}
  
        public void Dispose()
        {
            // The common group is disposable and is owned here.
            CommonConfiguration?.Dispose();
        }
        protected override PersistentData CreatePersistentData() => new NumericReadOnlyIoddParameterIndicatorConfigurationData();

        protected override void FillPersistentData(PersistentData data)
        {
            base.FillPersistentData(data);

            this.CommonConfiguration?.FillPersistentData(data);
        }

        protected override void ReadPersistentData(PersistentData data)
        {
            if(!(data is IoddParameterIndicatorConfigurationData persistentData))
            {
                return;
            }

            this.CommonConfiguration?.ReadPersistentData(persistentData);
        }

        private NumericReadOnlyIoddParameterIndicatorConfigurationData CreateNewConfigurationData(ISignalMetaData signalMetaData)
        {
            return new NumericReadOnlyIoddParameterIndicatorConfigurationData()
            {
                ScaleFactor = signalMetaData.ScaleFactor,
                Offset = signalMetaData.Offset,
                UnitText = signalMetaData.UnitText,
                Decimals = signalMetaData.SuggestedDecimals
            };
        }
    }
}
