/*
 * Wraps the long-valued count of FFT bins sent over CAN and builds it with a fixed variable id and
 * the title "Bin count", without a unit or format.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Fft;

public class FftBinCountParameter : LongParameterDecoratorBase
{
    public FftBinCountParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Hides the base builder with one typed to this class, setting only the variable id and the
    /// title.
    /// </summary>
    public new static IDeviceParameterBuilder GetBuilder()
    {
        return DeviceParameterBuilders
            .Long<FftBinCountParameter>()
            .WithVariableId("CAN FFT Out Bin Count")
            .WithTitle("Bin count");
    }
}
