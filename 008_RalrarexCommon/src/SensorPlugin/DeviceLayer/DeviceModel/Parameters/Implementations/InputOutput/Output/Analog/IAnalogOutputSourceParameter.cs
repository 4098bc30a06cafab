/*
 * Extends ILongParameter with argument-free boolean checks, one per process value kind (plain,
 * min, max, peak-peak, sample-and-hold, sample-and-hold delta), plus IsInactive.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog
{
    public interface IAnalogOutputSourceParameter : ILongParameter
    {
        bool IsProcessValueActive();
        bool IsMinProcessValueActive();
        bool IsMaxProcessValueActive();
        bool IsPeakPeakProcessValueActive();
        bool IsSampleAndHoldProcessValueActive();
        bool IsSampleAndHoldDeltaProcessValueActive();
        bool IsInactive();
    }
}
