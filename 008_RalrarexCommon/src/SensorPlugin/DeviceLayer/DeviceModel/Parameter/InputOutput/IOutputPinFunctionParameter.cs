/*
 * State parameter for an output pin's function: switching temperature or switching flow.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public interface IOutputPinFunctionParameter : IStateParameter
    {
        bool IsSwitchingTemperatureActive();

        bool IsSwitchingFlowActive();
}
}
