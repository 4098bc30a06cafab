/*
 * Wraps the PGN of the CAN Diff FFT message, keeps a copy of its variable id, and builds it for
 * hexadecimal display in the same way as the Abs message PGN.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Fft;

public class FftDiffMessagePgnParameter : LongParameterDecoratorBase
{
    public FftDiffMessagePgnParameter(LongParameter parameter) : base(parameter)
    {
        // The id is copied once, when the parameter is wrapped. Setting Id later leaves the
        // wrapped parameter unchanged, and a null parameter fails here at the latest.
        Id = parameter.VariableId;
    }

    public string Id { get; set; }

    public new static IDeviceParameterBuilder GetBuilder()
    {
        return DeviceParameterBuilders
            .Long<FftDiffMessagePgnParameter>()
            .WithVariableId("CAN Diff FFT Msg PGN")
            .WithTitle("Diff message PGN")
            .WithNumberFormat(NumberFormat.HexaDecimal);
    }
}
