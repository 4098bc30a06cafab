/*
 * Wraps a long value shown as the FFT "Bin size" and builds it without a unit, factor or format.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Fft;

public class FftBinSizeParameter : LongParameterDecoratorBase
{
    public FftBinSizeParameter(LongParameter parameter) : base(parameter)
    {
    }

    public new static IDeviceParameterBuilder GetBuilder()
    {
        // Like the bin offset, its variable id carries the ALGO prefix, not the CAN prefix used by
        // the other FFT output settings.
        return DeviceParameterBuilders
            .Long<FftBinSizeParameter>()
            .WithVariableId("ALGO Bin Size")
            .WithTitle("Bin size");
    }
}
