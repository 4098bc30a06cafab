/*
 * Builds the sparkline configuration panel from a signal content source. It takes the stored
 * settings when present and otherwise seeds new ones from the signal's metadata. The result is one
 * "Common" group holding the shared sub-configuration. Persistence is delegated to that
 * sub-configuration, after the base class fills its own part.
 */
using System;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Sparkline {
    public class SparklineIndicatorConfigurationViewModel : IndicatorConfigurationViewModel {
        public SparklineIndicatorConfigurationViewModel(IndicatorConstructionParameters parameters) : base(parameters) {
            // Sources that are not observable are rejected with ArgumentException before any state
            // is built.
            var contentSource = (parameters.TileContentSource as IObservableContentSource) ?? throw new ArgumentException("Source has to be a signal");

            var signalMetaData = SignalMetaDataFactory.Create(contentSource);

            // Stored configuration of the wrong type, or none at all, falls back to metadata
            // defaults instead of failing.
            var data = (parameters.Data?.Configuration as SparklineIndicatorConfigurationData) ?? CreateNewConfigurationData(signalMetaData);

            CommonConfiguration = new SparklineIndicatorCommonConfigurationViewModel(data, signalMetaData);
            // Gives the sub-configuration its help-tip service so HelpTipButtonPressed can show
            // tips.
            HelpTipServiceAllocator.AssignService(CommonConfiguration);

            Items.Add(new GroupViewModel<IndicatorSubConfigurationItemBase>(CommonConfiguration, CommonConfiguration.Name));

            AddMandatoryCyclicUpdateNoteIfNecessary(parameters.TileContentSource, parameters.DashboardColors);
        }

        public SparklineIndicatorCommonConfigurationViewModel CommonConfiguration { get; set; }

        protected override PersistentData CreatePersistentData() => new SparklineIndicatorConfigurationData();
        protected override void ReadPersistentData(PersistentData data) {
            CommonConfiguration.ReadPersistentData(data);
        }

        protected override void FillPersistentData(PersistentData data) {
            // The base part is filled first; the common settings are then written into the same
            // data object.
            base.FillPersistentData(data);
            CommonConfiguration.FillPersistentData(data);
        }

        /// <summary>
        /// Seeds all four settings from the metadata, so a fresh indicator starts with CanReset
        /// false.
        /// </summary>
        private SparklineIndicatorConfigurationData CreateNewConfigurationData(ISignalMetaData signalMetaData) => new SparklineIndicatorConfigurationData {
            ScaleFactor = signalMetaData.ScaleFactor,
            Offset = signalMetaData.Offset,
            UnitText = signalMetaData.UnitText,
            Decimals = signalMetaData.SuggestedDecimals,
        };
    }
}
