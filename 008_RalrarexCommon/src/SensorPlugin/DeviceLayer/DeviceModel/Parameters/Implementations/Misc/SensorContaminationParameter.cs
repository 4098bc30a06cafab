using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;

/// <summary>
/// The sensor's contamination. Its variable id is named in no part; it follows the naming of the
/// other V_ variables.
/// </summary>
public class SensorContaminationParameter(LongParameter parameter) : LongParameterDecoratorBase(parameter), ISensorContaminationParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<SensorContaminationParameter>
        {
            Id = "V_SensorContamination", Title = "Sensor contamination"
        };
    }
}
