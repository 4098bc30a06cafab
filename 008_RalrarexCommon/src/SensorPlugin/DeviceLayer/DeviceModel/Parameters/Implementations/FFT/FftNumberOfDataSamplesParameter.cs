using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.FFT;

/// <summary>
/// How many FFT samples the device delivers. Its variable and sub-index are chosen here, named like
/// the RR30's other variables.
/// </summary>
public class FftNumberOfDataSamplesParameter : LongParameterDecoratorBase, IFftNumberOfDataSamplesParameter
{
    public FftNumberOfDataSamplesParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<FftNumberOfDataSamplesParameter>
        {
            Id = "V_FftData",
            SubIndex = 1,
            Title = "Number of data samples"
        };
    }
}
