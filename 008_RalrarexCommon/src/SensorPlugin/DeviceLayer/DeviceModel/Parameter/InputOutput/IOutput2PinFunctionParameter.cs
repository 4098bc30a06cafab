/*
 * Extends the output pin function states with analog temperature, analog flow, switching remote
 * and analog remote choices.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public interface IOutput2PinFunctionParameter : IOutputPinFunctionParameter
    {
        bool IsAnalogTemperatureActive();

        bool IsAnalogFlowActive();

        bool IsSwitchingRemoteActive();

        bool IsAnalogRemoteActive();
}
}
