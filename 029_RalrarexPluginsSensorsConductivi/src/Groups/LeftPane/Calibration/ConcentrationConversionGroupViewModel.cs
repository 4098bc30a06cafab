/*
 * Builds the concentration-conversion panel for the input/output parametrization and monitoring
 * documents, and only when the device model has a concentration-table addition. Initialization
 * first stores per-table default values, then adds a range-selection combo box and one section per
 * concentration table: two tables, or four when the addition reports four. Each table section
 * shows only while the force-selection range parameter is in its matching state. The shared reset
 * handler later reads the stored defaults back, so the storage has to be filled before any reset
 * runs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.Utils;
using MoreLinq;
using Ralrarex.Common.SensorPlugin.DeviceLayer;

namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.LeftPane.Calibration
{
	public class ConcentrationConversionGroupViewModel : ConductivityGroupViewModelBase
	{
		/// <summary>
		/// Defaults keyed by a parameter's position within a table: index 2 resets to 1000 and
		/// index 3 to 100. Every table gets the same pair.
		/// </summary>
		private static readonly Dictionary<int, double> DefaultValuesByParameterIndex = new()
		{
			{ 2, 1000 },
			{ 3, 100 },
		};

		/// <summary>
		/// Created only inside InitializeDeviceGroupComponents after the addition check, so it
		/// stays null on devices without concentration tables.
		/// </summary>
		private NumericParameterValueStorage _defaultValueStorage;

		public ConcentrationConversionGroupViewModel(IDeviceModelManager deviceModelManager)
			: base(deviceModelManager)
		{
		}

		public override string DisplayName => GroupTitles.ConcentrationConversion;
		public override int SortingIndex => 4;

		/// <summary>
		/// GetAddition is called without a HasAddition check, so this is read only after
		/// InitializeDeviceGroupComponents has confirmed the addition exists.
		/// </summary>
		private bool HasFourTables => DeviceModel.GetAddition<ConcentrationTableAddition>().NumberOfTables == ConcentrationTableAddition.NumberOfTablesEnum.Four;

		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
		{
			return doc is InputOutputParametrizationDocViewModel or InputOutputMonitoringDocViewModel;
		}

		protected override void InitializeDeviceGroupComponents()
		{
			// Without the addition no component is added at all, and the default storage is never
			// created.
			if (!DeviceModel.HasAddition<ConcentrationTableAddition>())
			{
				return;
			}

			// Each table's parameters are registered with the defaults before its section is
			// built, so a reset can find a default for the grid parameters it touches.
			_defaultValueStorage = new NumericParameterValueStorage();
			_defaultValueStorage.AddValues(DefaultValuesByParameterIndex, this.DeviceModel.ConcentrationTable1Parameters);
			_defaultValueStorage.AddValues(DefaultValuesByParameterIndex, this.DeviceModel.ConcentrationTable2Parameters);

			AddComponentContainer(new DeviceGroupSectionViewModel("Range selection"))
				.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IForceSelectionRangeParameter>()));

			AddCalibrationComponentsSection(1, DeviceModel.ConcentrationTable1Parameters.Parameters, DeviceModel.GetParameter<IConcentrationTable1LengthParameter>())
				.WithVisibilityCondition(GetRangeVisCondition(ForceSelectionRangeParameter.States.Range1));

			AddCalibrationComponentsSection(2, DeviceModel.ConcentrationTable2Parameters.Parameters, DeviceModel.GetParameter<IConcentrationTable2LengthParameter>())
				.WithVisibilityCondition(GetRangeVisCondition(ForceSelectionRangeParameter.States.Range2));

			// Tables 3 and 4 get defaults, sections and range states Range3/Range4 only when the
			// addition reports four tables.
			if (this.HasFourTables)
			{
				_defaultValueStorage.AddValues(DefaultValuesByParameterIndex, this.DeviceModel.ConcentrationTable3Parameters);
				_defaultValueStorage.AddValues(DefaultValuesByParameterIndex, this.DeviceModel.ConcentrationTable4Parameters);

				AddCalibrationComponentsSection(3, DeviceModel.ConcentrationTable3Parameters.Parameters, DeviceModel.GetParameter<IConcentrationTable3LengthParameter>())
					.WithVisibilityCondition(GetRangeVisCondition(ForceSelectionRangeParameter.States.Range3));

				AddCalibrationComponentsSection(4, DeviceModel.ConcentrationTable4Parameters.Parameters, DeviceModel.GetParameter<IConcentrationTable4LengthParameter>())
					.WithVisibilityCondition(GetRangeVisCondition(ForceSelectionRangeParameter.States.Range4));
			}
		}

		/// <summary>
		/// Runs on a thread-pool task and writes the stored default into each numeric grid
		/// parameter the base class reports as visible. The handler takes no table index, so one
		/// method serves every section's button.
		/// </summary>
		private Task ResetCalibrationParameters()
		{
			return Task.Run(() =>
			{
				this.GetVisibleNumericGridParameters().ForEach(p =>
				{
					p.ScaledValue = _defaultValueStorage.GetValue(p);
				});
			});
		}

		private DeviceGroupSectionViewModel AddCalibrationComponentsSection(int rangeIndex, IEnumerable<IDeviceParameter> parameters, ILongParameter tableLengthParameter)
		{
			// Wraps the table-length parameter in an observable that the grid below uses as its
			// row-count provider.
			var tableIndexMutator = new LongParameterObservable(tableLengthParameter);
			var section = AddComponentContainer(new DeviceGroupSectionViewModel($"Range {rangeIndex}"));
			section.AddComponent(new DeviceGroupTextAndTextBoxViewModel(tableLengthParameter));
			section.AddComponent(CreateGrid(parameters, tableIndexMutator));
			// Each section gets its own reset button, but all of them call the same handler.
			section.AddComponent(new DeviceGroupButtonViewModel("Reset calibration points", ResetCalibrationParameters));
			return section;
		}

		/// <summary>
		/// Builds a three-column grid with an empty first header and Conductivity and Concentration
		/// columns. Only the numeric parameters from the given sequence are added; other parameter
		/// types are dropped.
		/// </summary>
		private DeviceGroupThreeColumnGridViewModel CreateGrid(IEnumerable<IDeviceParameter> parameters, Ralrarex.Common.Interfaces.IObservable<int> rowCountProvider)
		{
			var grid = new DeviceGroupThreeColumnGridViewModel(string.Empty, "Conductivity", "Concentration", rowCountProvider);
			grid.AddNumericParameters(parameters.OfType<INumericParameter>(), 2, x => x.ToString());
			return grid;
		}
	}
}
