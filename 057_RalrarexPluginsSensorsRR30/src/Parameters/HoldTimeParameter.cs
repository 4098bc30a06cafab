using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Plugins.Sensors.RR30.Parameters;

/// <summary>
/// How long the extended signal processing holds a lost peak. Its variable and sub-index are chosen here, named like
/// the RR30's other variables.
/// </summary>
public class HoldTimeParameter : LongParameterDecoratorBase, IHoldTimeParameter
{
    public HoldTimeParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<HoldTimeParameter>
        {
            Id = "V_ObjectTracking",
            SubIndex = 3,
            Title = "Hold time"
        };
    }
}
