/*
 * Builds the temperature calibration group, shown only in the calibration document of IO-Link
 * sensors. The calibration parameters are read as consecutive measured/calibrated pairs, and each
 * pair becomes a numbered row in a three-column grid. A button resets the calibration points by
 * writing the default values, converted from Celsius into the unit of the first calibration
 * parameter.
 */
using Ralrarex.Visuals.SensorPlugin.Groups;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.PTxx.Docs;
using Caliburn.Micro;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using System;

namespace Ralrarex.Plugins.Sensors.PTxx.Groups.LeftPane
{
	public class CalibrationGroupViewModel : DeviceGroupBaseViewModel<PTxxDeviceModelBase>
	{
		public CalibrationGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
		{
		}

		public override string DisplayName => GroupTitles.TemperatureCalibration;

		public override int SortingIndex => 1;

		/// <summary>
		/// Six defaults, all 0 °C, keyed by parameter index 0 to 5. The reset loop uses this count,
		/// so exactly six calibration parameters are written.
		/// </summary>
		private readonly Dictionary<int, double> _defaultValuesInCelsiusByParameterIndex
			= new Dictionary<int, double>() { { 0, 0 }, { 1, 0 }, { 2, 0 }, { 3, 0 }, { 4, 0 }, { 5, 0 } };
		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
		{
			return doc is CalibrationDocViewModel && item.ItemModel is IIoLinkSensor;
		}

		protected override void InitializeDeviceGroupComponents()
		{
			ParameterCollection calibratePointParams = DeviceModel.CalibrationParameters;
			var floatGrid = AddComponentContainer(new DeviceGroupThreeColumnGridViewModel("", "Measured", "Calibrated"));

			// Integer division pairs the parameters. With 6 parameters there are 3 rows, and row i
			// (shown as i + 1) holds indices 2i (measured) and 2i + 1 (calibrated). An odd last
			// parameter gets no row.
			for (int i = 0; i < calibratePointParams.Parameters.Count() / 2; i++)
			{
				floatGrid.AddRow(new IScreen[]
				{
					new DeviceGroupTextViewModel((i + 1).ToString()),
					new DeviceGroupTextAndTextBoxViewModel(calibratePointParams.GetParameter<FloatParameter>(i * 2)),
					new DeviceGroupTextAndTextBoxViewModel(calibratePointParams.GetParameter<FloatParameter>(i * 2 + 1))
				});
			}
			AddComponent(new DeviceGroupButtonViewModel("Reset calibration points", ResetCalibrationParameters));
		}

		/// <summary>
		/// Runs on a thread pool thread through Task.Run, and the returned task lets the button
		/// await the reset.
		/// </summary>
		private Task ResetCalibrationParameters()
		{
			return Task.Run(() =>
			{
				// Already used for ScaledValue
				var unit = DeviceModel.CalibrationParameters.GetParameter<INumericParameter>(0).Unit;

				// Reset all value to default value
				for (int i = 0; i < _defaultValuesInCelsiusByParameterIndex.Count; ++i)
				{
					// Falls back to 0 if an index has no entry. With the indices 0 to 5 all
					// present, this is not reached.
					var defaultValue = _defaultValuesInCelsiusByParameterIndex.TryGetValue(i, out var value) ? value : 0;
					// One unit, read from parameter 0, is applied to every index, so 0 °C is
					// written as its equivalent in that unit to each parameter.
					defaultValue = UnitConverter.ConvertUnit(defaultValue, Unit.Celsius, unit);
					DeviceModel.CalibrationParameters.GetParameter<INumericParameter>(i).ScaledValue = defaultValue;
				}
			});
		}
	}
}
