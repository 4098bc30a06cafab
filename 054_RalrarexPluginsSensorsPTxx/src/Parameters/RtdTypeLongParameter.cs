/*
 * Long-valued counterpart of RtdTypeFloatParameter: it also implements IAdditionalTypeParameter
 * and shows the title "RTD type", but GetBuilder gives it the variable id "RTD Base Value", so the
 * two differ by id.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.PTxx.Parameters
{
	public class RtdTypeLongParameter : LongParameterDecoratorBase, IAdditionalTypeParameter
	{
		public RtdTypeLongParameter(LongParameter parameter) : base(parameter) { }

		public static IDeviceParameterBuilder GetBuilder()
		{
			return new LongParameterBuilder<RtdTypeLongParameter>()
				.WithVariableId("RTD Base Value")
				.WithTitle("RTD type");
		}
	}
}
