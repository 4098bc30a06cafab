/*
 * Attaches eight FFT settings to a device model: output mode, averaging and transmit periods, and
 * bin count, offset and size.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Fft;
using DeviceModelAdditionBase = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.DeviceModelAdditionBase;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels.Addition;

public class FftAddition : DeviceModelAdditionBase
{
    public override void AttachParameters()
    {
        AttachParameter<FftOutputModeParameter>();
        AttachParameter<FftAveragingPeriodParameter>();
        AttachParameter<FftTransmitPeriodParameter>();
        AttachParameter<FftBinCountParameter>();
        // Separate PGN parameters hold the message numbers for absolute and difference FFT output.
        AttachParameter<FftAbsMessagePgnParameter>();
        AttachParameter<FftDiffMessagePgnParameter>();
        AttachParameter<FftBinOffsetParameter>();
        AttachParameter<FftBinSizeParameter>();
    }
}
