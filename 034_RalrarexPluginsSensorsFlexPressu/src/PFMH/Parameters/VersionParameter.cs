using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ProvidingInterfaces;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

/// <summary>
/// The transmitter's version; the limits its description gives are the limits of the output
/// currents at 0% and 100% pressure.
/// </summary>
public class VersionParameter : LongParameterDecoratorBase, ILimiterProvidingParameter
{
    public VersionParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder() => new LongParameterBuilder<VersionParameter>()
        .WithVariableId("Version")
        .WithTitle("Version");
}
