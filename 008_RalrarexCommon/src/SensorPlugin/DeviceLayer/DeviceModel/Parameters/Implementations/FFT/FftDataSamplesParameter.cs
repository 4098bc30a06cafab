using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.OctetString;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.FFT;

/// <summary>
/// The FFT samples as an octet string, one byte a sample, which the device model's
/// BytesToPointYValuesConversionFunc turns into the FFT chart's points. Its variable is chosen
/// here, named like the RR30's other variables.
/// </summary>
public class FftDataSamplesParameter(OctetStringParameter parameter) : OctetStringParameterDecoratorBase(parameter), IFftDataSamplesParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new OctetStringParameterBuilder<FftDataSamplesParameter>()
            .WithVariableId("V_FftDataSamples")
            .WithTitle("FFT data samples")
            .WithUpdateIntervalMs(1000);
    }
}
