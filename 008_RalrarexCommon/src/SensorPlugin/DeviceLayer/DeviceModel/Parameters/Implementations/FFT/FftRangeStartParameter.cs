using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.FFT;

/// <summary>
/// The distance where the FFT samples start; the FFT chart's movable slider. Its variable and sub-index are chosen here, named like
/// the RR30's other variables.
/// </summary>
public class FftRangeStartParameter : LongParameterDecoratorBase, IFftRangeStartParameter
{
    public FftRangeStartParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<FftRangeStartParameter>
        {
            Id = "V_FftData",
            SubIndex = 2,
            Title = "FFT range start"
        };
    }
}
