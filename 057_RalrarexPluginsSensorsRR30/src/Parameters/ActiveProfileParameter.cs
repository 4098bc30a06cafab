using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Plugins.Sensors.RR30.Parameters;

/// <summary>
/// The application profile the device runs. Its variable and sub-index are chosen here, named like
/// the RR30's other variables.
/// </summary>
public class ActiveProfileParameter : LongParameterDecoratorBase, IActiveProfileParameter
{
    public ActiveProfileParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<ActiveProfileParameter>
        {
            Id = "V_ActiveProfile",
            SubIndex = 0,
            Title = "Active profile"
        };
    }
}
