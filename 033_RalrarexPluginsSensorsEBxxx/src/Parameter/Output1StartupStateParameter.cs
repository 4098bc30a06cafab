/*
 * Output 1's startup state parameter, read from sub-index 2 of V_InputOutputStartupSettings, with
 * the Low/High states from the base class.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.EBxxx.Parameter
{
    public class Output1StartupStateParameter : StartupStateParameterBase
    {
        public Output1StartupStateParameter(StateParameter parameter) : base(parameter)
        {
        }
        
        public static IDeviceParameterBuilder GetBuilder()
        {
            // Output 2 uses sub-index 12 of the same variable, so the sub-index alone tells the
            // two apart.
            return new StateParameterBuilder<Output1StartupStateParameter>()
                .WithVariableId("V_InputOutputStartupSettings")
                .WithSubIndex(2)
                .WithOverwritingStates(CreateStates());
        }
    }
}
