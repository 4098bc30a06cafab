/*
 * Describes the temperature unit as a long parameter whose states carry a unit and a scale
 * exponent, and keeps the parameter's Unit in step with its value. The constructor subscribes to
 * ValueChanged, the handler copies the unit from the actual device state, and Dispose removes that
 * handler.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer;

namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

public class TemperatureUnitDescriptorParameter : LongParameterDecoratorBase, ITemperatureUnitDescriptorParameter
{
	public TemperatureUnitDescriptorParameter(LongParameter parameter) : base(parameter)
	{
		this.ValueChanged += TemperatureUnitDescriptorParameter_ValueChanged;
	}

	public override void Dispose()
	{
		// Removes the handler added in the constructor before the base class is disposed.
		this.ValueChanged -= TemperatureUnitDescriptorParameter_ValueChanged;

		base.Dispose();
	}

	private void TemperatureUnitDescriptorParameter_ValueChanged(object? sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
	{
		// A null state or any other state type throws rather than assigning a unit.
		if (ActualDeviceState is not DeviceStateWithUnitAndScaleExponent state)
			throw new InvalidCastException($"{nameof(ActualDeviceState)} is either null or not of type {typeof(DeviceStateWithUnitAndScaleExponent)}");

		// For example, when the actual state is the one built for raw 14, Unit becomes Fahrenheit.
		Unit = state.Unit;
	}	

	public static IDeviceParameterBuilder GetBuilder()
	{
		// Reads the same variable and sub-index as TemperatureUnitParameter; both states use scale
		// exponent 0.
		return new LongParameterBuilder<TemperatureUnitDescriptorParameter>()
			.WithVariableId("V_Temp_Unit").WithSubIndex(1)
			.WithState(new DeviceStateWithUnitAndScaleExponent(13, Common.Utils.Unit.Celsius, 0))
			.WithState(new DeviceStateWithUnitAndScaleExponent(14, Common.Utils.Unit.Fahrenheit, 0))
			;
	}
}
