/*
 * Builds the settings panel model for the over-time chart indicator and moves its values to and
 * from stored ChartIndicatorConfigurationData. The constructor takes the stored configuration when
 * it has the right type, or else a fresh one with an empty scale section. From it, the constructor
 * builds a scale sub-view model and a boolean-signal sub-view model and adds them to Items as
 * groups. FillPersistentData writes the base values, the signal values and a scale snapshot into
 * the object from CreatePersistentData, and ReadPersistentData pushes stored values back into both
 * sub-view models. Only the scale sub-view model is disposed.
 */
using System;

using Ralrarex.Common.Communication.Commands;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.OverTimeChart.Configuration;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.OverTimeChart
{
    public class ChartIndicatorConfigurationViewModel : IndicatorConfigurationViewModel, IDisposable
    {
        private readonly ChartIndicatorConfigurationData _data;

        public ChartIndicatorConfigurationViewModel(
            IndicatorConstructionParameters parameters)
            : base(parameters)
        {
            // When Data is null, or its Configuration is null or of another type, the cast yields
            // null and a default object is used, so _data and its ScaleConfiguration are never
            // null below.
            _data = parameters.Data?.Configuration as ChartIndicatorConfigurationData ??
                    new ChartIndicatorConfigurationData
                    {
                        ScaleConfiguration = new ScaleConfigurationData()
                    };
            ScaleConfiguration = CreateScaleConfiguration(parameters.TileContentSource, _data.ScaleConfiguration, true, true);
            BoolSignalConfiguration = new ChartIndicatorBoolSignalConfigurationViewModel(
                parameters.DashboardColors, _data);

            Items.Add(new GroupViewModel<IndicatorSubConfigurationItemBase>(ScaleConfiguration, ScaleConfiguration.Name));

            // The boolean-signal group is always built but is only shown when the tile's source is
            // a signal source; the other group is shown for every source.
            if (parameters.TileContentSource is ISignalContentSource)
            {
                Items.Add(new GroupViewModel<IndicatorSubConfigurationItemBase>(BoolSignalConfiguration, BoolSignalConfiguration.Name));
            }

            AddMandatoryCyclicUpdateNoteIfNecessary(parameters.TileContentSource, parameters.DashboardColors);
        }

        public ScaleConfigurationViewModel ScaleConfiguration { get; }
        public ChartIndicatorBoolSignalConfigurationViewModel BoolSignalConfiguration { get; }

        public void Dispose()
        {
            ScaleConfiguration?.Dispose();
        }

        protected override PersistentData CreatePersistentData()
        {
            return new ChartIndicatorConfigurationData();
        }

        protected override void FillPersistentData(PersistentData data)
        {
            base.FillPersistentData(data);
            // The cast throws InvalidCastException if data is not a
            // ChartIndicatorConfigurationData; the base values are written before the sub-view
            // models add theirs.
            var chartIndicatorConfigurationData = (ChartIndicatorConfigurationData)data;
            BoolSignalConfiguration.FillPersistentData(chartIndicatorConfigurationData);
            // The scale section is stored as a separate ScaleConfigurationData taken from the
            // scale view model, not as fields on the chart data itself.
            chartIndicatorConfigurationData.ScaleConfiguration = (ScaleConfigurationData)ScaleConfiguration.GetPersistentData();
        }

        protected override void ReadPersistentData(PersistentData data)
        {
            // A null argument also fails this type test, so both null and a wrong type end in
            // ArgumentNullException.
            if (!(data is ChartIndicatorConfigurationData chartIndicatorConfigurationData))
            {
                throw new ArgumentNullException(nameof(data));
            }

            ScaleConfiguration.ReadPersistentData(chartIndicatorConfigurationData.ScaleConfiguration);
            BoolSignalConfiguration.ReadPersistentData(chartIndicatorConfigurationData);
        }
    }
}
