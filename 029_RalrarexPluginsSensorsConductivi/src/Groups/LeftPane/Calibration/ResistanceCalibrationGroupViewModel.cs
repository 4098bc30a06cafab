/*
 * Builds the resistance calibration panel for the calibration document, adding each component only
 * when the device model offers it. A resistance value text box and a resistor-range combo box come
 * first, then three grids if the calibrate-resistance addition exists, then a command section if
 * the finalize command exists. Each grid sits in a section that shows only while the
 * resistor-range parameter is in the matching state, One, Two or Three. The reset button zeroes
 * the visible grid parameters, so it is added only when those grids exist.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Plugins.Sensors.Conductivity.Commands;
using Ralrarex.Plugins.Sensors.Conductivity.DeviceModelAdditions;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Calibration;
using Ralrarex.Plugins.Sensors.Conductivity.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.LeftPane.Calibration
{
	public class ResistanceCalibrationGroupViewModel : ConductivityGroupViewModelBase
	{
		public ResistanceCalibrationGroupViewModel(IDeviceModelManager deviceModelManager)
			: base(deviceModelManager)
		{
		}

		public override string DisplayName => GroupTitles.ResistanceCalibration;
		public override int SortingIndex => 20;

		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is CalibrationDocViewModel;

		protected override void InitializeDeviceGroupComponents()
		{
			if (DeviceModel.HasParameter<IResistanceValueParameter>())
			{
				AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IResistanceValueParameter>()));
			}

			if (DeviceModel.HasParameter<IResistorRangeParameter>())
			{
				AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IResistorRangeParameter>()));
			}

			if (DeviceModel.HasAddition<CalibrateResistanceAddition>())
			{
				AddGridComponents();
			}

			// Only the finalize command is checked. The three calibrate-resistor commands are then
			// fetched without their own HasCommand checks.
			if (DeviceModel.HasCommand<IFinalizeCalibrateResistorCommand>())
			{
				var section = AddComponentContainer(new DeviceGroupSectionViewModel("Calibration commands"));
				section.AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<ICalibrateResistor1Command>()));
				section.AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<ICalibrateResistor2Command>()));
				section.AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<ICalibrateResistor3Command>()));
				section.AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IFinalizeCalibrateResistorCommand>()));

				// Reset targets the calibration grids, so it is offered only when the grid
				// addition was present and grids were built.
				if (DeviceModel.HasAddition<CalibrateResistanceAddition>())
				{
					section.AddComponent(new DeviceGroupButtonViewModel("Reset calibration points", ResetCalibrationParameters));
				}
			}
		}

		/// <summary>
		/// Sets ScaledValue to 0 on each numeric grid parameter the base class reports as visible,
		/// on a thread-pool task. With range sections hidden by state, this normally covers the
		/// shown resistor range's grid.
		/// </summary>
		private Task ResetCalibrationParameters()
		{
			return Task.Run(() =>
			{
				this.GetVisibleNumericGridParameters().ForEach(x =>
				{
					x.ScaledValue = 0;
				});
			});
		}

		private void AddGridComponents()
		{
			// All three conditions watch the same resistor-range parameter, so at most one range
			// section is visible at a time.
			var resistorRange1VisibilityCondition = new StateVisibilityCondition(DeviceModel.GetParameter<IResistorRangeParameter>(), ResistorRangeParameter.States.One);
			var resistorRange2VisibilityCondition = new StateVisibilityCondition(DeviceModel.GetParameter<IResistorRangeParameter>(), ResistorRangeParameter.States.Two);
			var resistorRange3VisibilityCondition = new StateVisibilityCondition(DeviceModel.GetParameter<IResistorRangeParameter>(), ResistorRangeParameter.States.Three);
			var range1Section = AddComponentContainer(new DeviceGroupSectionViewModel("Resistor range 1 calibration"));
			range1Section.VisibilityCondition = resistorRange1VisibilityCondition;
			range1Section.AddComponent(AddResistorCalibrationGrid(1));

			var range2Section = AddComponentContainer(new DeviceGroupSectionViewModel("Resistor range 2 calibration"));
			range2Section.VisibilityCondition = resistorRange2VisibilityCondition;
			range2Section.AddComponent(AddResistorCalibrationGrid(2));

			var range3Section = AddComponentContainer(new DeviceGroupSectionViewModel("Resistor range 3 calibration"));
			range3Section.VisibilityCondition = resistorRange3VisibilityCondition;
			range3Section.AddComponent(AddResistorCalibrationGrid(3));
		}

		/// <summary>
		/// Takes a fixed block of six parameters per resistor from the flat resistance-calibration
		/// list. For resistorIndex 2 it skips 6 and takes parameters 6 to 11. The type filter runs
		/// after Take, so any non-numeric parameter in a block shortens that grid instead of
		/// pulling in the next block's items.
		/// </summary>
		private IScreen AddResistorCalibrationGrid(int resistorIndex)
		{
			var grid = new DeviceGroupThreeColumnGridViewModel(string.Empty, "Measured", "Calibrated");
			var parameters = this.DeviceModel.ResistanceCalibrationParameters.Parameters
				.Skip((resistorIndex - 1) * 6)
				.Take(6)
				.OfType<INumericParameter>();

			grid.AddNumericParameters(parameters, 2, x => x.ToString());
			return grid;
		}
	}
}
