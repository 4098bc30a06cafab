/*
 * State parameter for the operating-time unit, exposing the selected Unit.
 */
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc
{
    public interface IOperationTimeUnitParameter : IStateParameter
    {
        Unit ActualUnit { get; }
}
}
