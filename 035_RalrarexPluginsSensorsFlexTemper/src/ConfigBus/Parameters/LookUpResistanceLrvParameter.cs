/*
 * Wraps a device float parameter as the resistance lower range value used by a lookup table. The
 * builder sets the variable id, an ohm unit and limits, and the constructor forwards the wrapped
 * FloatParameter to the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;

public class LookUpResistanceLrvParameter : FloatParameterDecoratorBase, ILookUpResistanceLrvParameter
{
	public LookUpResistanceLrvParameter(FloatParameter parameter) : base(parameter)
	{
	}

	public static IDeviceParameterBuilder GetBuilder()
	{
		return new FloatParameterBuilder<LookUpResistanceLrvParameter>()
			.WithVariableId("LookupTableInputValLrv (Ohm)")
			.WithUnit(Unit.Ohm)
			.WithMaxLimit(7000)
			.WithMinLimit(0);
	}
}
