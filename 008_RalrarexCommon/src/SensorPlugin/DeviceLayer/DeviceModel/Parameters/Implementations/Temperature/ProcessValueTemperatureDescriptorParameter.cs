/*
 * Wraps a long-valued descriptor parameter and keeps its Factor and Unit in step with the device's
 * current state. The constructor subscribes a handler to ValueChanged, and Dispose removes it
 * again before base disposal. Each time the value changes, the handler copies ScaleFactor and Unit
 * from ActualDeviceState.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature
{
	public class ProcessValueTemperatureDescriptorParameter : LongParameterDecoratorBase, IProcessValueTemperatureDescriptorParameter
	{
		public ProcessValueTemperatureDescriptorParameter(LongParameter parameter)
			: base(parameter)
		{
			ValueChanged += ProcessValueTemperatureDescriptorParameter_ValueChanged;
		}

		public override void Dispose()
		{
			// Unsubscribing before base disposal keeps the handler from running on a disposed
			// parameter.
			ValueChanged -= ProcessValueTemperatureDescriptorParameter_ValueChanged;
			base.Dispose();
		}

		private void ProcessValueTemperatureDescriptorParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
		{
			// The current state must be a DeviceStateWithUnitAndScaleExponent; null or any other
			// state type throws InvalidCastException naming the property.
			var actualDeviceState = (ActualDeviceState as DeviceStateWithUnitAndScaleExponent)
				?? throw new InvalidCastException($"{nameof(ActualDeviceState)}");
			Factor = actualDeviceState.ScaleFactor;
			Unit = actualDeviceState.Unit;
		}

		/// <summary>
		/// Only the id and sub-index 3 are set here, because Factor and Unit come from the state at
		/// run time.
		/// </summary>
		public static IDeviceParameterBuilder GetBuilder()
		{
			return new LongParameterBuilder<ProcessValueTemperatureDescriptorParameter>()
			{
				Id = "V_DisplayControlValues",
				SubIndex = 3,
			};
		}
	}
}
