/*
 * Configuration view model for gauge indicators that combines three sections, Common, Scale and
 * Range, built from saved or default GaugeIndicatorConfigurationData. The scale drives the other
 * two: changes to its StartValue or EndValue reset the range bounds, and applying signal metadata
 * resets Common's decimals to the scale's suggestion. The Common section shares this class's data
 * object, so its edits land there directly. Saving and loading walk the three sections in turn,
 * and a load ends by syncing the range bounds again.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.GaugeIndicatorConfiguration
{
    public class GaugeIndicatorConfigurationViewModel : IndicatorConfigurationViewModel, IDisposable
    {
        public GaugeIndicatorConfigurationViewModel(IndicatorConstructionParameters parameters) : base(parameters)
        {
            // Saved data is reused only if it is the gauge type; newlyCreated records whether
            // defaults were built, which later decides the decimals.
            var alreadyAvailableConfig = parameters.Data?.Configuration as GaugeIndicatorConfigurationData;
            var newlyCreated = alreadyAvailableConfig == null;

            if (alreadyAvailableConfig == null)
            {
                // Defaults are an empty scale and a range section in "None" mode with no editor.
                _data = new GaugeIndicatorConfigurationData()
                {
                    ScaleConfiguration = new ScaleConfigurationData(),
                    RangeConfiguration = new RangeConfigurationData()
                    {
                        RangeMode = "None",
                        RangeEditor = null
                    }
                };
            }
            else
            {
                _data = alreadyAvailableConfig;
            }

            CommonConfiguration = new GaugeIndicatorCommonConfigurationViewModel(_data);

            this.ScaleConfiguration = CreateScaleConfiguration(parameters.TileContentSource, _data.ScaleConfiguration, true, false);

            // Unsubscribed in Dispose; the handler overwrites Decimals whenever signal metadata is
            // applied.
            this.ScaleConfiguration.SignalMetaDataApplied += this.ScaleConfiguration_SignalMetaDataApplied;

            this._scaleUpdater = new PropertyChangedDistributor(ScaleConfiguration);
            this._scaleUpdater.Add(nameof(ScaleConfigurationViewModel.StartValue), OnMinMaxChanged);
            this._scaleUpdater.Add(nameof(ScaleConfigurationViewModel.EndValue), OnMinMaxChanged);

            // Only a new configuration takes the scale's suggested decimals here, so a saved
            // Decimals value survives construction.
            if (newlyCreated)
            {
                this.CommonConfiguration.Decimals = this.ScaleConfiguration.SuggestedDecimals;
            }

            // Needs the scale to exist already, since the range starts from its bounds.
            this.RangeConfiguration = CreateRangeConfiguration(_data.RangeConfiguration, this.ScaleConfiguration.StartValue.GetValueOrDefault(), this.ScaleConfiguration.EndValue.GetValueOrDefault());

            this._rangeUpdater = new PropertyChangedDistributor(this.RangeConfiguration);
            this._rangeUpdater.Add(nameof(RangeConfiguration.Ranges), () => NotifyOfPropertyChange(nameof(Ranges)));

            // Syncs the range bounds once now, since the listeners above react only to later
            // changes.
            OnMinMaxChanged();

            this.Items.Add(new GroupViewModel<IndicatorSubConfigurationItemBase>(this.CommonConfiguration, this.CommonConfiguration.Name));
            this.Items.Add(new GroupViewModel<IndicatorSubConfigurationItemBase>(this.ScaleConfiguration, this.ScaleConfiguration.Name));
            this.Items.Add(new GroupViewModel<IndicatorSubConfigurationItemBase>(this.RangeConfiguration, this.RangeConfiguration.Name));

            AddMandatoryCyclicUpdateNoteIfNecessary(parameters.TileContentSource, parameters.DashboardColors);
        }

        private readonly GaugeIndicatorConfigurationData _data;
        private readonly PropertyChangedDistributor? _rangeUpdater;
        private readonly PropertyChangedDistributor? _scaleUpdater;

        public GaugeIndicatorCommonConfigurationViewModel CommonConfiguration { get; }

        public ScaleConfigurationViewModel ScaleConfiguration { get; }
        public RangeConfigurationViewModel RangeConfiguration { get; }

        public RangeItemConfigurationViewModel[] Ranges => RangeConfiguration.Ranges;

        public void Dispose()
        {
            _scaleUpdater?.Dispose();

            _rangeUpdater?.Dispose();

            if (ScaleConfiguration != null)
            {
                ScaleConfiguration.SignalMetaDataApplied -= this.ScaleConfiguration_SignalMetaDataApplied;
                ScaleConfiguration.Dispose();
            }
        }

        protected override PersistentData CreatePersistentData()
        {
            return new GaugeIndicatorConfigurationData();
        }

        protected override void FillPersistentData(PersistentData data)
        {
            base.FillPersistentData(data);

            // Other data types are skipped after the base has filled its part.
            if (data is not GaugeIndicatorConfigurationData target)
            {
                return;
            }

            // Common copies its two fields into target, while scale and range supply whole data
            // objects that are assigned here.
            CommonConfiguration.FillPersistentData(target);
            target.ScaleConfiguration = (ScaleConfigurationData?)this.ScaleConfiguration.GetPersistentData();
            target.RangeConfiguration = (RangeConfigurationData?)this.RangeConfiguration.GetPersistentData();
        }

        protected override void ReadPersistentData(PersistentData data)
        {
            if (data is not GaugeIndicatorConfigurationData source)
            {
                return;
            }

            CommonConfiguration.ReadPersistentData(source);
            // The stored scale and range sections are passed on with the null-forgiving operator,
            // so they must be present.
            ScaleConfiguration.ReadPersistentData(source.ScaleConfiguration!);
            RangeConfiguration.ReadPersistentData(source.RangeConfiguration!);

            // Syncs the range bounds with the scale that was just read.
            OnMinMaxChanged();
        }

        private void OnMinMaxChanged()
        {
            // A null start or end is read as 0, so Start null and End 100 gives SetMinMax(0, 100).
            this.RangeConfiguration.SetMinMax(this.ScaleConfiguration.StartValue.GetValueOrDefault(), this.ScaleConfiguration.EndValue.GetValueOrDefault());
        }

        private void ScaleConfiguration_SignalMetaDataApplied(object? sender, EventArgs e)
        {
            // Takes effect even on a saved configuration, replacing its stored Decimals.
            this.CommonConfiguration.Decimals = ScaleConfiguration.SuggestedDecimals;
        }
    }
}
