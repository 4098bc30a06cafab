/*
 * Turns live device signals into display strings for the right pane: flow speed, flow volume and
 * temperature, each followed by a unit. Flow speed and flow volume use fixed unit descriptions.
 * The temperature unit comes from a device parameter and can change at runtime. The last
 * temperature reading is cached so that a unit change redraws the text straight away. The
 * constructor subscribes to three signals and one parameter, and Dispose removes all four
 * handlers, so instances must be disposed to detach them from the device model.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Flow;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Temperature;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.PF20x.Groups.RightPane.MeasurementValue
{
	public class MeasurementValueViewModel : Screen, IDisposable
	{
		private readonly INumericSignal _flowSpeedSignal;
		private readonly INumericSignal _temperatureSignal;
		private readonly ITemperatureUnitParameter _temperatureUnitParameter;
		private readonly FlowVolumeSignal _flowVolumeSignal;

		private string _flowSpeedValueText;
		
		/// <summary>
		/// NaN means no reading has arrived yet. While it stays NaN, the temperature text shows the
		/// placeholder.
		/// </summary>
		private double _lastTemperatureValue = double.NaN;
		private string _temperatureUnitText;
		private string _temperatureValueText;
		private string _flowVolumeValueText;

		/// <summary>
		/// The static unit properties are read when these fields are initialized, before the
		/// constructor body runs.
		/// </summary>
		private readonly string _defaultText = "--- " + FlowSpeedUnitText;
		private readonly string _defaultFlowVolumeText = "--- " + FlowVolumeUnitText;

		public MeasurementValueViewModel(IDeviceModel deviceModel)
		{
			_flowSpeedSignal = deviceModel.GetSignal<IFlowSpeedSignal>();
			_flowSpeedSignal.Signaled += FlowSpeedSignalSignaled;
			_temperatureSignal = deviceModel.GetSignal<ITemperatureSignal>();
			_temperatureSignal.Signaled += TemperatureSignalSignaled;
			_temperatureUnitParameter = deviceModel.GetParameter<ITemperatureUnitParameter>();
			_temperatureUnitParameter.ValueChanged += TemperatureUnitParameter_ValueChanged;
			_flowVolumeSignal = deviceModel.GetSignal<FlowVolumeSignal>();
			_flowVolumeSignal.Signaled += FlowVolumeSignalSignaled;

			// Placeholders are set first. UpdateTemperatureUnitText then sets the unit and
			// reformats the temperature, which stays at the placeholder because the cached value
			// is still NaN.
			FlowSpeedValueText = _defaultText;
			TemperatureValueText = _defaultText;
			UpdateTemperatureUnitText();
			FlowVolumeValueText = _defaultFlowVolumeText;
		}

		private static string FlowSpeedUnitText => Unit.MeterPerSecond.GetDescription();
		private static string FlowVolumeUnitText => Unit.LitersPerMinute.GetDescription();
		
		private string TemperatureUnitText
		{
			get => _temperatureUnitText;
			set
			{
				_temperatureUnitText = value;
				// Setting the unit reformats the text at once. For example, a cached 21.5 is
				// redrawn with the new unit description without waiting for the next temperature
				// signal.
				UpdateTemperatureValueText();
			}
		}

		public string FlowSpeedValueText
		{
			get => _flowSpeedValueText;
			set => Set(ref _flowSpeedValueText, value);
		}
		
		public string TemperatureValueText
		{
			get => _temperatureValueText;
			set => Set(ref _temperatureValueText, value);
		}
		
		public string FlowVolumeValueText
		{
			get => _flowVolumeValueText;
			set => Set(ref _flowVolumeValueText, value);
		}
		
		/// <summary>
		/// Unsubscribes exactly the four handlers added in the constructor, so the device model's
		/// events no longer reference this view model.
		/// </summary>
		public void Dispose()
		{
			_flowSpeedSignal.Signaled -= FlowSpeedSignalSignaled;
			_temperatureSignal.Signaled -= TemperatureSignalSignaled;
			_temperatureUnitParameter.ValueChanged -= TemperatureUnitParameter_ValueChanged;
			_flowVolumeSignal.Signaled -= FlowVolumeSignalSignaled;
		}

		private void TemperatureUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
		{
			UpdateTemperatureUnitText();
		}

		private void FlowSpeedSignalSignaled(object sender, NumericSignaledEventArgs e)
		{
			// A NaN scaled value resets the text to the placeholder instead of showing "NaN" with
			// a unit.
			FlowSpeedValueText = double.IsNaN(e.ScaledValue) ? _defaultText : e.ScaledValue.ToNumberString() + " " + FlowSpeedUnitText;
		}
		
		private void TemperatureSignalSignaled(object sender, NumericSignaledEventArgs e)
		{
			// Caching the reading lets a later unit change reformat it without a new signal.
			_lastTemperatureValue = e.ScaledValue;
			UpdateTemperatureValueText();
		}
		
		private void FlowVolumeSignalSignaled(object sender, NumericSignaledEventArgs e)
		{
			FlowVolumeValueText = double.IsNaN(e.ScaledValue) ? _defaultFlowVolumeText : e.ScaledValue.ToNumberString() + " " + FlowVolumeUnitText;
		}
		
		private void UpdateTemperatureUnitText()
		{
			TemperatureUnitText = _temperatureUnitParameter.Unit.GetDescription();
		}
		
		private void UpdateTemperatureValueText()
		{
			// Reads whatever TemperatureUnitText currently holds, so it must be set before a real
			// reading appears.
			TemperatureValueText = double.IsNaN(_lastTemperatureValue) ? _defaultText : _lastTemperatureValue.ToNumberString() + " " + TemperatureUnitText;
		}
	}
}
