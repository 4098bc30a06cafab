/*
 * Numbers parameter operations 1 to 3 after a reserved 0. These match the low digits of
 * HistogramEvent's InfoParamStore, InfoParamLoad and InfoParamReset.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.Enums
{
#pragma warning disable SA1602, SA1649
    public enum ParameterOperation
    {
        UnusedReserved = 0,
        ParameterStore = 1,
        ParameterLoad = 2,
        FactoryReset = 3,
    }
#pragma warning restore SA1602, SA1649
}
