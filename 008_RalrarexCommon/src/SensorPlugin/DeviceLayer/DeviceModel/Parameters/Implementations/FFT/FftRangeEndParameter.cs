using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.FFT;

/// <summary>
/// The distance where the FFT samples end; the FFT chart's fixed slider. Its variable and sub-index are chosen here, named like
/// the RR30's other variables.
/// </summary>
public class FftRangeEndParameter : LongParameterDecoratorBase, IFftRangeEndParameter
{
    public FftRangeEndParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<FftRangeEndParameter>
        {
            Id = "V_FftData",
            SubIndex = 3,
            Title = "FFT range end"
        };
    }
}
