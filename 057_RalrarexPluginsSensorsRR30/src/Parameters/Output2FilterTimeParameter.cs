using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Plugins.Sensors.RR30.Parameters;

/// <summary>
/// The filter time of output 2, beside output 1's at sub-index 12. Its variable and sub-index are chosen here, named like
/// the RR30's other variables.
/// </summary>
public class Output2FilterTimeParameter : LongParameterDecoratorBase, IOutput2FilterTimeParameter
{
    public Output2FilterTimeParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<Output2FilterTimeParameter>
        {
            Id = "V_PV_OutputFilter",
            SubIndex = 13,
            Title = "Output 2 filter time"
        };
    }
}
