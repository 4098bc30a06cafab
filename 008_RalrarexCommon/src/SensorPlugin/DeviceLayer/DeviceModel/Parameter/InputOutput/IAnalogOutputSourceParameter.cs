/*
 * State parameter selecting an analog output's source. Each method reports whether one particular
 * process-value choice, or the inactive choice, is the current state.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public interface IAnalogOutputSourceParameter : IStateParameter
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
