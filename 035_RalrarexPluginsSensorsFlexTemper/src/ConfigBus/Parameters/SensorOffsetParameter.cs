/*
 * Defines the sensor offset correction setting as a float parameter. The class wraps a
 * FloatParameter through the float decorator base and adds no behaviour of its own. Its static
 * builder sets the variable id, the title, a -500 to 2000 range and kelvin as the unit.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters
{
    public class SensorOffsetParameter : FloatParameterDecoratorBase, ISensorOffsetParameter
    {
        public SensorOffsetParameter(FloatParameter parameter) : base(parameter)
        {
        }
        
        /// <summary>
        /// Builds a FloatParameterBuilder typed to this class, so the parameter it produces is
        /// created as a SensorOffsetParameter around the underlying FloatParameter.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new FloatParameterBuilder<SensorOffsetParameter>()
                .WithVariableId("SensorOffsetCorrection")
                .WithTitle("Sensor offset")
                .WithMaxLimit(2000)
                .WithMinLimit(-500)
                .WithUnit(Unit.Kelvin);
        }
    }
}
