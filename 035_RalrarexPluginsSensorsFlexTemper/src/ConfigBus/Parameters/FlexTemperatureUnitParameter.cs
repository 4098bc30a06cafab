/*
 * Wraps a device integer parameter that selects the temperature unit and also reports that choice
 * as its own Unit, as a unit providing parameter. The builder maps raw device values to the States
 * enum. Each value change converts the active state flag to a Unit. The handler is attached in the
 * constructor and detached in Dispose.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;

public class FlexTemperatureUnitParameter : LongParameterDecoratorBase, IFlexTemperatureUnitParameter, IUnitProvidingParameter
{
	public FlexTemperatureUnitParameter(LongParameter parameter) : base(parameter)
	{
		// Unit is only recomputed from this handler, so it follows the device value once a change
		// event has fired.
		ValueChanged += FlexTemperatureUnitParameter_ValueChanged;
	}

	private void FlexTemperatureUnitParameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
	{
		// Falls back to Unit.None when no state flag is active.
		Unit = ActualStateFlag?.ToUnit() ?? Unit.None;
	}

	public override void Dispose()
	{
		// The handler is detached before base disposal so that no event can reach a parameter that
		// is partly torn down.
		ValueChanged -= FlexTemperatureUnitParameter_ValueChanged;
		base.Dispose();
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		return new LongParameterBuilder<FlexTemperatureUnitParameter>()
			.WithVariableId("TemperatureUnit")
			.WithTitle("Temperature unit")
			.WithStates<States>();
	}

	/// <summary>
	/// Each member's number is the raw value matched against the device value, and its Description
	/// gives the symbol shown for that state.
	/// </summary>
	public enum States
	{
		[Description("°C")] Celsius = 13,
		[Description("°F")] Fahrenheit = 14,
		[Description("K")] Kelvin = 29
	}
}
