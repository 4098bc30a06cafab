/*
 * State parameter for the process value unit under customer adjustments, exposing its current
 * Unit.
 */
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.ProcessValue.CustomerAdjustments
{
    public interface ICsProcessValueUnitParameter : IStateParameter
    {
        Unit ActualUnit { get; }
}
}
