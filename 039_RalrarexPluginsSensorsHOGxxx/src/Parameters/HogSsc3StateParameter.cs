/*
 * Binds the HogSscStateParameter behaviour to the third SSC source variable, titled "Function
 * output". The unqualified States in its builder resolves through inheritance to the base class's
 * nested type.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

public class HogSsc3StateParameter(LongParameter parameter) : HogSscStateParameter(parameter)
{
    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<HogSsc3StateParameter>()
        .WithVariableId("SDL_DID_PARAM_SSC3_SOURCE")
        .WithTitle("Function output")
        .WithStates<States>();
}
