/*
 * State parameter for output 2's analog mode: current or voltage.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public interface IOutput2AnalogModeParameter : IStateParameter
    {
        bool IsCurrentActive();

        bool IsVoltageActive();
}
}
