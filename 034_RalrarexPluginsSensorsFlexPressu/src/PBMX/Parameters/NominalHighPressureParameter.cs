/*
 * Declares the stored nominal full-scale pressure as a long parameter without factor or format.
 * NominalHighPressureCalculatedParameter converts its value into the pressure unit for display.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class NominalHighPressureParameter: LongParameterDecoratorBase
{

    public NominalHighPressureParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<NominalHighPressureParameter>()
            .WithVariableId("Nominal FS pressure point")
            .WithTitle("Nominal high pressure");
    }
}
