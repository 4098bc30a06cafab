/*
 * Defines the first switch's overlay function with an explicit state table instead of a generated
 * one. Values 0, 2 and 3 map to NoOverlay, Low and Float, under the title "Overlay Function" and
 * variable "Sw1OverlayFunction".
 */
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Parameters;

public class Switch1OverlayFunctionNpnParameter : OverlayFunctionParameterBase, ISwitch1OverlayFunctionParameter
{
	#region Constructors

	public Switch1OverlayFunctionNpnParameter(Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameter parameter) : base(parameter)
	{ }

	#endregion

	public static Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.IDeviceParameterBuilder GetBuilder()
	{
		// Value 1 has no entry in this list, so a raw value of 1 matches none of these states;
		// each DeviceState receives null as its third argument.
		return new Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.LongParameterBuilder<Switch1OverlayFunctionNpnParameter>()
			.WithTitle("Overlay Function")
			.WithVariableId("Sw1OverlayFunction")
			.WithOverwritingStates(new List<DeviceState>
				{
					new(0, States.NoOverlay, null),
					new(2, States.Low, null),
					new(3, States.Float, null)
				});
	}
}
