using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.Safety.Communication;

/// <summary>
/// Whether the device holds its safety configuration as valid (0xA5 when it is, object 13FEh of
/// CiA 304); the safety setup writes 0xA5 to validate it.
/// </summary>
public class SafetyConfigurationValidParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISafetyConfigurationValidParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SafetyConfigurationValidParameter>
        {
            Id = "13FE_Configuration valid", Title = "Configuration valid"
        };
    }
}
