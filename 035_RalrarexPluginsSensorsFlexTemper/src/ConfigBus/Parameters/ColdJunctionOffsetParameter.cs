/*
 * Wraps a device float parameter as the cold junction offset and supplies the builder that
 * describes it. The builder creates instances of this class, whose constructor hands the
 * underlying FloatParameter to the decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters;

public class ColdJunctionOffsetParameter : FloatParameterDecoratorBase, IColdJunctionOffsetParameter
{
	public ColdJunctionOffsetParameter(FloatParameter parameter) : base(parameter)
	{
	}

	/// <summary>
	/// Declares the device variable id, the display title and a symmetric range of -500 to 500. No
	/// unit is set, so the offset carries none here.
	/// </summary>
	public static IDeviceParameterBuilder GetBuilder()
	{
		return new FloatParameterBuilder<ColdJunctionOffsetParameter>()
			.WithVariableId("CjcTempOffsetCalib")
			.WithTitle("Cold junction offset")
			.WithMaxLimit(500.0)
			.WithMinLimit(-500.0);
	}
}
