/*
 * Wraps the PGN of the CAN Abs FFT message, keeps a copy of its variable id, and builds it for
 * hexadecimal display.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.R600V.Parameters.Fft;

public class FftAbsMessagePgnParameter : LongParameterDecoratorBase
{
    public FftAbsMessagePgnParameter(LongParameter parameter) : base(parameter)
    {
        // The id is copied once, when the parameter is wrapped. Setting Id later changes neither
        // the wrapped parameter nor what the builder registered, and a null parameter fails here
        // at the latest.
        Id = parameter.VariableId;
    }

    public string Id { get; set; }

    public new static IDeviceParameterBuilder GetBuilder()
    {
        return DeviceParameterBuilders
            .Long<FftAbsMessagePgnParameter>()
            .WithVariableId("CAN Abs FFT Msg PGN")
            .WithTitle("Abs message PGN")
            .WithNumberFormat(NumberFormat.HexaDecimal);
    }
}
