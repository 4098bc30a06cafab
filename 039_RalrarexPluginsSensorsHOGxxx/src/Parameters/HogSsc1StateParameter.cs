/*
 * Binds the HogSscStateParameter behaviour to the first SSC source variable, titled "Function
 * output". Its states come from the base class's nested States type, which the builder names with
 * full qualification.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

public class HogSsc1StateParameter(LongParameter parameter) : HogSscStateParameter(parameter)
{
    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<HogSsc1StateParameter>()
        .WithVariableId("SDL_DID_PARAM_SSC1_SOURCE")
        .WithTitle("Function output")
        .WithStates<HogSscStateParameter.States>();
}
