/*
 * State parameter selecting a digital output's source, with one query per choice: Ssc1 to Ssc4,
 * alarm, quality or none.
 */
namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.InputOutput
{
    public interface IDigitalOutputSourceParameter : IStateParameter
    {
        bool IsSsc1Active();

        bool IsSsc2Active();

        bool IsSsc3Active();

        bool IsSsc4Active();

        bool IsAlarmActive();

        bool IsQualityActive();

        bool IsNoneActive();
}
}
