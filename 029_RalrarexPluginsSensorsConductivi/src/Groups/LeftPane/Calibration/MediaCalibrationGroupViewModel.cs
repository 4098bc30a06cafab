/*
 * Builds the media calibration panel shown on the calibration document. It has a grid of the
 * device's media-calibration parameters (conductivity and temperature columns) and a command
 * section. That section holds buttons for the three measure-point commands, the finalize command
 * and a local reset. Unlike the concentration group, the reset here ignores visibility and zeroes
 * every numeric media-calibration parameter.
 */
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Plugins.Sensors.Conductivity.Commands;
using Ralrarex.Plugins.Sensors.Conductivity.Docs.Calibration;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.LeftPane.Calibration
{
	public class MediaCalibrationGroupViewModel : ConductivityGroupViewModelBase
	{
		public MediaCalibrationGroupViewModel(IDeviceModelManager deviceModelManager)
			: base(deviceModelManager)
		{
		}

		public override string DisplayName => GroupTitles.MediaCalibration;
		public override int SortingIndex => 30;

		/// <summary>
		/// Sorting index 30 places this group after the resistance calibration group (20) on the
		/// same calibration document.
		/// </summary>
		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is CalibrationDocViewModel;

		protected override void InitializeDeviceGroupComponents()
		{
			AddComponentContainer(new DeviceGroupSectionViewModel("Calibration table"))
				.AddComponent(AddMediaCalibrationGrid());

			var section = AddComponentContainer(new DeviceGroupSectionViewModel("Calibration commands"));

			// Command buttons are added in order: measure points 1 to 3, then finalize. None of
			// them is checked with HasCommand first.
			section.AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IMeasureMediaPoint1Command>()));
			section.AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IMeasureMediaPoint2Command>()));
			section.AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IMeasureMediaPoint3Command>()));
			section.AddComponent(new DeviceGroupButtonViewModel(DeviceModel.GetCommand<IFinalizeCalibrateMediaCommand>()));
			section.AddComponent(new DeviceGroupButtonViewModel("Reset calibration points", ResetCalibrationParameters));
		}

		/// <summary>
		/// Sets ScaledValue to 0 on every numeric media-calibration parameter on a thread-pool
		/// task, whether or not it is shown.
		/// </summary>
		private Task ResetCalibrationParameters()
		{
			return Task.Run(() =>
			{
				this.DeviceModel.MediaCalibrationParameters.Parameters.OfType<INumericParameter>().ForEach(x => x.ScaledValue = 0);
			});
		}

		/// <summary>
		/// Despite its name this only creates and returns the grid; the caller adds it to the table
		/// section.
		/// </summary>
		private IScreen AddMediaCalibrationGrid()
		{
			var grid = new DeviceGroupThreeColumnGridViewModel(string.Empty, "Conductivity", "Temperature");
			var parameters = this.DeviceModel.MediaCalibrationParameters.Parameters.OfType<INumericParameter>();
			grid.AddNumericParameters(parameters, 2, x => x.ToString());
			return grid;
		}
	}
}
