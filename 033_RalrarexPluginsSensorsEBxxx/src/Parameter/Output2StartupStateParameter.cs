/*
 * Output 2's startup state parameter, bound to sub-index 12 of the V_InputOutputStartupSettings
 * variable and using the shared Low/High states.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter
{
    public class Output2StartupStateParameter : StartupStateParameterBase
    {
        public Output2StartupStateParameter(StateParameter parameter) : base(parameter)
        {
        }
        
        public static IDeviceParameterBuilder GetBuilder()
        {
            // This parameter shares its variable id with output 1 (sub-index 2), so only the
            // sub-index selects output 2's value.
            return new StateParameterBuilder<Output2StartupStateParameter>()
                .WithVariableId("V_InputOutputStartupSettings")
                .WithSubIndex(12)
                .WithOverwritingStates(CreateStates());
        }
    }
}
