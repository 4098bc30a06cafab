/*
 * Builds a calibration group for conductivity devices that carry a concentration-table addition,
 * and offers it only inside the calibration document. Initialization registers default values for
 * each table's parameters, adds a range-selection combo box, then adds one section per table: two,
 * or four when the addition reports four tables. Each section is visible only while its range is
 * the selected state, and holds a table-length text box, a grid whose row count follows that
 * length, and a reset button. Reset writes the stored defaults into the visible grid parameters,
 * so it relies on initialization having filled the default storage.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.Conductivity.Docs;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Calibration;
using Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.Utils;
using MoreLinq;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;

namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.LeftPane.Calibration
{
    public class ConcentrationCalibrationGroupViewModel : ConductivityGroupViewModelBase
    {
        /// <summary>
        /// One map is applied to every table: a parameter at index 2 resets to 1,000,000.0 and one
        /// at index 3 resets to 100.0.
        /// </summary>
        private static readonly Dictionary<int, double> DefaultValuesByParameterIndex = new Dictionary<int, double>
        {
              {2, 1_000_000.0},
              {3, 100.0}
        };

        /// <summary>
        /// Created only in InitializeDeviceGroupComponents. It stays null when the addition is
        /// missing, but then no reset button is built either.
        /// </summary>
        private NumericParameterValueStorage _defaultValueStorage;

        public ConcentrationCalibrationGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.ConcentrationCalibration;

        public override int SortingIndex => 10;

        /// <summary>
        /// Reads the addition on every access, so it is only used after the HasAddition check has
        /// passed.
        /// </summary>
        private bool HasFourTables => DeviceModel.GetAddition<ConcentrationTableAddition>().NumberOfTables == ConcentrationTableAddition.NumberOfTablesEnum.Four;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The item is ignored. Any calibration document gets this group.
            return doc is CalibrationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Without the concentration-table addition the group is left with no components at
            // all.
            if (!DeviceModel.HasAddition<ConcentrationTableAddition>())
            {
                return;
            }

            _defaultValueStorage = new NumericParameterValueStorage();
            // Tables 1 and 2 always get defaults. Tables 3 and 4 are registered further down, only
            // when their sections exist, so every grid that can be shown has defaults to reset to.
            _defaultValueStorage.AddValues(DefaultValuesByParameterIndex, DeviceModel.ConcentrationTable1Parameters);
            _defaultValueStorage.AddValues(DefaultValuesByParameterIndex, DeviceModel.ConcentrationTable2Parameters);

            AddComponentContainer(new DeviceGroupSectionViewModel("Range selection"))
                .AddComponent(new DeviceGroupTextAndComboBoxViewModel(
                    DeviceModel.GetParameter<IForceSelectionRangeParameter>()));

            // Each range section is shown only while the force-selection parameter is in the
            // matching state.
            AddCalibrationComponentsSection(
                    1,
                    DeviceModel.ConcentrationTable1Parameters.Parameters,
                    DeviceModel.GetParameter<IConcentrationTable1LengthParameter>())
                .WithVisibilityCondition(GetRangeVisCondition(ForceSelectionRangeParameter.States.Range1));

            AddCalibrationComponentsSection(
                    2,
                    DeviceModel.ConcentrationTable2Parameters.Parameters,
                    DeviceModel.GetParameter<IConcentrationTable2LengthParameter>())
                .WithVisibilityCondition(GetRangeVisCondition(ForceSelectionRangeParameter.States.Range2));

            // With fewer than four tables, sections 3 and 4 and their defaults are skipped
            // entirely.
            if (HasFourTables)
            {
                _defaultValueStorage.AddValues(DefaultValuesByParameterIndex, DeviceModel.ConcentrationTable3Parameters);
                _defaultValueStorage.AddValues(DefaultValuesByParameterIndex, DeviceModel.ConcentrationTable4Parameters);

                AddCalibrationComponentsSection(
                        3,
                        DeviceModel.ConcentrationTable3Parameters.Parameters,
                        DeviceModel.GetParameter<IConcentrationTable3LengthParameter>())
                    .WithVisibilityCondition(GetRangeVisCondition(ForceSelectionRangeParameter.States.Range3));
                AddCalibrationComponentsSection(
                        4,
                        DeviceModel.ConcentrationTable4Parameters.Parameters,
                        DeviceModel.GetParameter<IConcentrationTable4LengthParameter>())
                    .WithVisibilityCondition(GetRangeVisCondition(ForceSelectionRangeParameter.States.Range4));
            }
        }

        private async Task ResetCalibrationParameters()
        {
            // Runs on a thread-pool task. Only parameters in currently visible grids are reset, so
            // tables hidden by the range selection keep their values.
            await Task.Run(() => this.GetVisibleNumericGridParameters().ForEach(p => p.ScaledValue = _defaultValueStorage.GetValue(p)));
        }

        private DeviceGroupSectionViewModel AddCalibrationComponentsSection(
            int rangeIndex,
            IEnumerable<IDeviceParameter> parameters,
            ILongParameter tableLengthParameter)
        {
            // Wraps the table-length parameter so the grid's row count follows it as the length
            // changes.
            var table1RowCountObservable = new LongParameterObservable(tableLengthParameter);
            DeviceGroupSectionViewModel section = AddComponentContainer(new DeviceGroupSectionViewModel($"Range {rangeIndex}"));
            section.AddComponent(new DeviceGroupTextAndTextBoxViewModel(tableLengthParameter));
            section.AddComponent(CreateGrid(parameters, table1RowCountObservable));
            // The button awaits the whole reset, so the handler finishes only after every visible
            // parameter has been written.
            section.AddComponent(new DeviceGroupButtonViewModel("Reset calibration points", async () => await ResetCalibrationParameters()));

            return section;
        }

        private DeviceGroupThreeColumnGridViewModel CreateGrid(IEnumerable<IDeviceParameter> parameters, Common.Interfaces.IObservable<int> rowCountProvider)
        {
            var grid = new DeviceGroupThreeColumnGridViewModel(
                string.Empty,
                "Conductivity",
                "Concentration",
                rowCountProvider);
            // Only the parameters that implement INumericParameter reach the grid. Any other
            // parameter in the sequence is dropped here.
            grid.AddNumericParameters(parameters.OfType<INumericParameter>(), 2, x => x.ToString());

            return grid;
        }
    }
}
