/*
 * State parameter for the Sio function, queried per choice: Ssc1, Ssc2, quality bit or alarm bit.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput.Sios
{
    public interface ISioFunctionSelectionParameter : IStateParameter
    {
        bool IsSsc1Active();

        bool IsSsc2Active();

        bool IsQualityBitActive();

        bool IsAlarmBitActive();
}
}
