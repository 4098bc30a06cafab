using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Plugins.Sensors.RR30.Parameters;

/// <summary>
/// The sensitivity level the signal processing group offers as a list. Its variable and sub-index are not in the tree: they are this build's choice, named like
/// the RR30's other variables.
/// </summary>
public class SensitivityLevelParameter : LongParameterDecoratorBase, ISensitivityLevelParameter
{
    public SensitivityLevelParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SensitivityLevelParameter>
        {
            Id = "V_Sensitivity",
            SubIndex = 0,
            Title = "Sensitivity level"
        };
    }
}
