/*
 * Wraps a long value shown as the FFT "Bin offset" and builds it without a unit, factor or format.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Fft;

public class FftBinOffsetParameter : LongParameterDecoratorBase
{
    public FftBinOffsetParameter(LongParameter parameter) : base(parameter)
    {
    }

    public new static IDeviceParameterBuilder GetBuilder()
    {
        // The variable id is "ALGO Distance Offset", so it uses the ALGO prefix rather than the
        // CAN one used by most of the FFT output settings.
        return DeviceParameterBuilders
            .Long<FftBinOffsetParameter>()
            .WithVariableId("ALGO Distance Offset")
            .WithTitle("Bin offset");
    }
}
