/*
 * Configuration view model for the range state indicator that builds a scale section and a range
 * section from saved or default data and keeps them linked. When the scale's StartValue or
 * EndValue changes, the range section gets new bounds through SetMinMax; when the range list
 * changes, a Ranges notification is raised on this object. Saving fills a
 * RangeStateIndicatorConfigurationData from both sections, and loading pushes stored data back
 * into them. Dispose releases the two listeners and both sections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using Autofac;
using Autofac.Core;
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.RangeStateIndicator
{
    public class RangeStateIndicatorConfigurationViewModel : IndicatorConfigurationViewModel, IDisposable
    {
        public RangeStateIndicatorConfigurationViewModel(IndicatorConstructionParameters parameters) : base(parameters)
        {
            // Saved configuration is reused only when it is the range-state type; a missing
            // configuration or one of a different type falls back to the defaults.
            var alreadyAvailableConfig = parameters.Data?.Configuration as RangeStateIndicatorConfigurationData;

            if (alreadyAvailableConfig == null)
            {
                // Defaults are an empty scale and a range section in "3-Ranges" mode with no
                // editor.
                _data = new RangeStateIndicatorConfigurationData()
                {
                    ScaleConfiguration = new ScaleConfigurationData(),
                    RangeConfiguration = new RangeConfigurationData()
                    {
                        RangeMode = "3-Ranges",
                        RangeEditor = null
                    }
                };
            }
            else
            {
                _data = alreadyAvailableConfig;
            }

            this.ScaleConfiguration = CreateScaleConfiguration(parameters.TileContentSource, _data.ScaleConfiguration, false, false);

            this._scaleUpdater = new PropertyChangedDistributor(ScaleConfiguration);
            this._scaleUpdater.Add(nameof(ScaleConfigurationViewModel.StartValue), OnMinMaxChanged);
            this._scaleUpdater.Add(nameof(ScaleConfigurationViewModel.EndValue), OnMinMaxChanged);

            // The range section is built after the scale because its initial bounds come from the
            // scale; a null start or end becomes 0.
            this.RangeConfiguration = CreateRangeConfiguration(_data.RangeConfiguration, this.ScaleConfiguration.StartValue.GetValueOrDefault(), this.ScaleConfiguration.EndValue.GetValueOrDefault());

            this._rangeUpdater = new PropertyChangedDistributor(this.RangeConfiguration);
            // Re-raises Ranges on this object so bindings to its Ranges pass-through see the new
            // array.
            this._rangeUpdater.Add(nameof(RangeConfigurationViewModel.Ranges), () => NotifyOfPropertyChange(nameof(Ranges)));


            Items.Add(new GroupViewModel<IndicatorSubConfigurationItemBase>(this.ScaleConfiguration, this.ScaleConfiguration.Name));
            Items.Add(new GroupViewModel<IndicatorSubConfigurationItemBase>(this.RangeConfiguration, this.RangeConfiguration.Name));

            AddMandatoryCyclicUpdateNoteIfNecessary(parameters.TileContentSource, parameters.DashboardColors);
        }

        private readonly RangeStateIndicatorConfigurationData _data;
        private readonly PropertyChangedDistributor? _rangeUpdater;
        private readonly PropertyChangedDistributor? _scaleUpdater;

        public ScaleConfigurationViewModel ScaleConfiguration { get; }
        public RangeConfigurationViewModel RangeConfiguration { get; }

        public RangeItemConfigurationViewModel[] Ranges => RangeConfiguration.Ranges;


        public void Dispose()
        {
            _rangeUpdater?.Dispose();
            _scaleUpdater?.Dispose();
            ScaleConfiguration?.Dispose();
            RangeConfiguration?.Dispose();
        }

        protected override PersistentData CreatePersistentData()
        {
            return new RangeStateIndicatorConfigurationData();
        }

        protected override void ReadPersistentData(PersistentData data)
        {
            // Any other type, including null, throws ArgumentNullException; the stored sections
            // are passed on with the null-forgiving operator, so they must be present.
            if (data is not RangeStateIndicatorConfigurationData source)
            {
                throw new ArgumentNullException(nameof(data));
            }

            ScaleConfiguration.ReadPersistentData(source.ScaleConfiguration!);
            RangeConfiguration.ReadPersistentData(source.RangeConfiguration!);
        }

        protected override void FillPersistentData(PersistentData data)
        {
            // The base fills the common fields first; the cast below throws if data is not a
            // RangeStateIndicatorConfigurationData.
            base.FillPersistentData(data);

            var target = (RangeStateIndicatorConfigurationData)data;

            target.ScaleConfiguration = (ScaleConfigurationData?)ScaleConfiguration.GetPersistentData();
            target.RangeConfiguration = (RangeConfigurationData?)RangeConfiguration.GetPersistentData();
        }

        private void OnMinMaxChanged()
        {
            // Bounds are read from the stored scale data object rather than the scale view model;
            // a null start or end becomes 0, so Start null and End 50 gives SetMinMax(0, 50).
            this.RangeConfiguration.SetMinMax(this._data.ScaleConfiguration!.StartValue.GetValueOrDefault(), this._data.ScaleConfiguration!.EndValue.GetValueOrDefault());
        }
    }
}
