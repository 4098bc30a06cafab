/*
 * Configuration for indicators that have no settings of their own. It persists only the base
 * IndicatorConfigurationData, has nothing to read back, and still adds the cyclic-update note for
 * sources that need one.
 */
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared {
    public sealed class EmptyIndicatorConfigurationViewModel : IndicatorConfigurationViewModel {
        public EmptyIndicatorConfigurationViewModel(IndicatorConstructionParameters parameters) : base(parameters) {
            AddMandatoryCyclicUpdateNoteIfNecessary(parameters.TileContentSource, parameters.DashboardColors);
        }
        protected override PersistentData CreatePersistentData() => new IndicatorConfigurationData();
        /// <summary>
        /// Nothing to restore, since this configuration holds no fields beyond the base data.
        /// </summary>
        protected override void ReadPersistentData(PersistentData data) {
        }
    }
}
