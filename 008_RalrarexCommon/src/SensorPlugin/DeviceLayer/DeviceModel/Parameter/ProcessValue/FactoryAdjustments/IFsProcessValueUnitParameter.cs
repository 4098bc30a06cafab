/*
 * State parameter for the process value unit under factory adjustments, exposing its current Unit.
 */
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.ProcessValue.FactoryAdjustments
{
    public interface IFsProcessValueUnitParameter : IStateParameter
    {
        Unit ActualUnit { get; }
}
}
